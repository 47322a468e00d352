// Stand-in for Xamarin.Forms.BindableObject / BindableProperty: a property store with change notification,
// bindings on the inherited BindingContext, dynamic resources and style values (local values win over style values).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

    public sealed class BindableProperty
    {
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate object CoerceValueDelegate(BindableObject bindable, object value);
        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        public string PropertyName { get; }
        public Type ReturnType { get; }
        public Type DeclaringType { get; }
        public object DefaultValue { get; }
        public BindingMode DefaultBindingMode { get; }
        public bool IsReadOnly { get; }
        internal ValidateValueDelegate Validate;
        internal BindingPropertyChangedDelegate Changed;
        internal BindingPropertyChangingDelegate Changing;
        internal CoerceValueDelegate Coerce;
        internal CreateDefaultValueDelegate DefaultValueCreator;

        BindableProperty(string name, Type returnType, Type declaringType, object defaultValue, BindingMode mode, bool readOnly)
        {
            PropertyName = name;
            ReturnType = returnType;
            DeclaringType = declaringType;
            if (defaultValue == null && returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
                defaultValue = Activator.CreateInstance(returnType);
            // This stub does not check that a non-null default value fits the return type, and
            // does not reject a null name; Xamarin.Forms throws in both cases.
            DefaultValue = defaultValue;
            DefaultBindingMode = mode == BindingMode.Default ? BindingMode.OneWay : mode;
            IsReadOnly = readOnly;
        }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, false)
            {
                Validate = validateValue, Changed = propertyChanged, Changing = propertyChanging, Coerce = coerceValue,
                DefaultValueCreator = defaultValueCreator
            };
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue,
                propertyChanged, propertyChanging, coerceValue, defaultValueCreator);
        }

        public static BindablePropertyKey CreateReadOnly(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWayToSource, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            var property = new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, true)
            {
                Validate = validateValue, Changed = propertyChanged, Changing = propertyChanging, Coerce = coerceValue,
                DefaultValueCreator = defaultValueCreator
            };
            return new BindablePropertyKey(property);
        }

        public override string ToString() => DeclaringType?.Name + "." + PropertyName;
    }

    public sealed class BindablePropertyKey
    {
        internal BindablePropertyKey(BindableProperty property) { BindableProperty = property; }
        public BindableProperty BindableProperty { get; private set; }
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object), typeof(BindableObject), null,
            propertyChanged: (b, o, n) => b.BindingContextPropertyChanged());

        internal enum Source { Local, Style, Binding, Default }

        internal sealed class Slot
        {
            public object Value;
            public bool IsSet;
            public Source Source;
            public BindingBase Binding;
        }

        readonly Dictionary<BindableProperty, Slot> slots = new Dictionary<BindableProperty, Slot>();
        bool inheritedContext = true;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get => GetValue(BindingContextProperty);
            set => SetValue(BindingContextProperty, value);
        }

        Slot GetSlot(BindableProperty property, bool create)
        {
            if (!slots.TryGetValue(property, out var slot) && create)
                slots[property] = slot = new Slot();
            return slot;
        }

        public object GetValue(BindableProperty property)
        {
            if (property == null)
                throw new ArgumentNullException(nameof(property));
            var slot = GetSlot(property, false);
            if (slot != null && slot.IsSet)
                return slot.Value;
            if (property.DefaultValueCreator != null)
            {
                slot = GetSlot(property, true);
                slot.Value = property.DefaultValueCreator(this);
                slot.IsSet = true;
                slot.Source = Source.Default;
                return slot.Value;
            }
            return property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            // A null property fails here with a NullReferenceException in this stub, unlike
            // Xamarin.Forms, which throws ArgumentNullException before it checks read-only access.
            if (property.IsReadOnly)
                throw new InvalidOperationException(property.PropertyName + " is read-only");
            SetValueCore(property, value, Source.Local);
        }

        public void SetValue(BindablePropertyKey propertyKey, object value) => SetValueCore(propertyKey.BindableProperty, value, Source.Local);

        public void ClearValue(BindableProperty property)
        {
            // This stub clears read-only properties too, while Xamarin.Forms throws
            // InvalidOperationException when ClearValue gets a read-only property without its key.
            var slot = GetSlot(property, false);
            if (slot == null || !slot.IsSet)
                return;
            var old = slot.Value;
            slot.IsSet = false;
            slot.Value = null;
            Notify(property, old, GetValue(property));
        }

        internal void SetValueCore(BindableProperty property, object value, Source source)
        {
            if (property == null)
                throw new ArgumentNullException(nameof(property));
            var slot = GetSlot(property, true);
            if (source == Source.Style && slot.IsSet && (slot.Source == Source.Local || slot.Source == Source.Binding))
                return;
            if (source == Source.Local && slot.Binding != null && !(slot.Binding is Binding b && (b.EffectiveMode(property) == BindingMode.TwoWay || b.EffectiveMode(property) == BindingMode.OneWayToSource)))
                RemoveBinding(property);
            if (source == Source.Local && property == BindingContextProperty)
                inheritedContext = false;
            value = TypeConversion.ConvertTo(value, property.ReturnType, property.PropertyName);
            // This stub coerces before it validates, so a Validate delegate sees the coerced
            // value; Xamarin.Forms validates the converted value first and coerces afterwards.
            if (property.Coerce != null)
                value = property.Coerce(this, value);
            if (property.Validate != null && !property.Validate(this, value))
                throw new ArgumentException("Value is an invalid value for " + property.PropertyName, nameof(value));
            var old = GetValue(property);
            bool same = Equals(old, value);
            if (!same)
                property.Changing?.Invoke(this, old, value);
            slot.Value = value;
            slot.IsSet = true;
            slot.Source = source;
            if (same)
                return;
            Notify(property, old, value);
        }

        // as Xamarin.Forms does: the source gets the value before the property's change handlers run
        void Notify(BindableProperty property, object old, object value)
        {
            var slot = GetSlot(property, false);
            if (slot?.Binding is Binding binding && (binding.EffectiveMode(property) == BindingMode.TwoWay || binding.EffectiveMode(property) == BindingMode.OneWayToSource))
                binding.PushBack(this, property, value);
            OnPropertyChanged(property.PropertyName);
            property.Changed?.Invoke(this, old, value);
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            if (targetProperty == null)
                throw new ArgumentNullException(nameof(targetProperty));
            RemoveBinding(targetProperty);
            var slot = GetSlot(targetProperty, true);
            // A null binding fails here with a NullReferenceException, after the old binding is
            // already removed; Xamarin.Forms throws ArgumentNullException before changing
            // anything.
            var applied = binding.CloneForTarget();
            slot.Binding = applied;
            if (targetProperty == BindingContextProperty)
                inheritedContext = false;
            applied.Apply(this, targetProperty, targetProperty == BindingContextProperty ? ParentBindingContext : BindingContext);
        }

        public void RemoveBinding(BindableProperty property)
        {
            var slot = GetSlot(property, false);
            if (slot?.Binding == null)
                return;
            slot.Binding.Unapply();
            slot.Binding = null;
        }

        internal virtual object ParentBindingContext => null;

        /// <summary>Called by a parent: the inherited BindingContext changed.</summary>
        internal void SetInheritedBindingContext(object context)
        {
            if (!inheritedContext)
            {
                // an explicit context bound to the parent's context follows it
                var binding = GetSlot(BindingContextProperty, false)?.Binding;
                binding?.Apply(this, BindingContextProperty, context);
                return;
            }
            var slot = GetSlot(BindingContextProperty, true);
            var old = slot.Value;
            if (ReferenceEquals(old, context) && slot.IsSet)
                return;
            slot.Value = context;
            slot.IsSet = true;
            slot.Source = Source.Default;
            Notify(BindingContextProperty, old, context);
        }

        void BindingContextPropertyChanged()
        {
            var context = BindingContext;
            foreach (var pair in new List<KeyValuePair<BindableProperty, Slot>>(slots))
                if (pair.Value.Binding != null && pair.Key != BindingContextProperty)
                    pair.Value.Binding.Apply(this, pair.Key, context);
            OnBindingContextChanged();
        }

        protected virtual void OnBindingContextChanged()
        {
            BindingContextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
