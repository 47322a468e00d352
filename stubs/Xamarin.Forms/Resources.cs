// Stand-in for Xamarin.Forms resources, styles, behaviors and triggers: ResourceDictionary (merged dictionaries,
// implicit styles by type), Style/Setter (bindings, dynamic values), Behavior<T>, Trigger and DataTrigger; and the name scopes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class ResourceDictionary : IDictionary<string, object>
    {
        readonly Dictionary<string, object> inner = new Dictionary<string, object>();
        readonly ObservableCollection<ResourceDictionary> merged = new ObservableCollection<ResourceDictionary>();

        public ICollection<ResourceDictionary> MergedDictionaries => merged;

        public void Add(string key, object value) => inner.Add(key, value);
        public void Add(Style style) => inner[style.TargetType.FullName] = style;

        public bool TryGetValue(string key, out object value)
        {
            if (inner.TryGetValue(key, out value))
                return true;
            for (int i = merged.Count - 1; i >= 0; i--)
                if (merged[i].TryGetValue(key, out value))
                    return true;
            return false;
        }

        public object this[string index]
        {
            get
            {
                if (TryGetValue(index, out var value))
                    return value;
                throw new KeyNotFoundException($"The resource '{index}' is not present in the dictionary.");
            }
            set => inner[index] = value;
        }

        public bool ContainsKey(string key) => TryGetValue(key, out _);
        public bool Remove(string key) => inner.Remove(key);
        public ICollection<string> Keys => inner.Keys;
        public ICollection<object> Values => inner.Values;
        public int Count => inner.Count;
        public bool IsReadOnly => false;
        public void Clear() => inner.Clear();
        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);
        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)inner).Contains(item);
        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, object>>)inner).CopyTo(array, arrayIndex);
        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) => inner.Remove(item.Key);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => inner.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }

        internal void Apply(BindableObject target)
        {
            if (Value is BindingBase binding)
                target.SetBinding(Property, binding);
            else if (Value is DynamicResource dynamic && target is Element element)
                element.SetDynamicResource(Property, dynamic.Key);
            else
                target.SetValueCore(Property, Value, BindableObject.Source.Style);
        }

        /// <summary>
        /// Unlike in Xamarin.Forms, this applies only this style's own setters: a BasedOn style's
        /// setters and any style triggers or behaviors are not applied here.
        /// </summary>
        internal void Unapply(BindableObject target)
        {
            if (Value is BindingBase)
                target.RemoveBinding(Property);
            else
                target.ClearValue(Property);
        }
    }

    [ContentProperty("Setters")]
    public sealed class Style
    {
        public Style(Type targetType) { TargetType = targetType; }

        public Type TargetType { get; }
        public IList<Setter> Setters { get; } = new List<Setter>();

        internal void Apply(BindableObject target)
        {
            foreach (var setter in Setters)
                setter.Apply(target);
        }

        /// <summary>
        /// Each setter is undone through Setter.Unapply, so a local value set after the style was
        /// applied is lost here too, which would not happen in Xamarin.Forms.
        /// </summary>
        internal void Unapply(BindableObject target)
        {
            foreach (var setter in Setters)
                setter.Unapply(target);
        }
    }

    public abstract class Behavior : BindableObject
    {
        internal void AttachTo(BindableObject bindable) => OnAttachedTo(bindable);
        internal void DetachFrom(BindableObject bindable) => OnDetachingFrom(bindable);

        protected virtual void OnAttachedTo(BindableObject bindable) { }
        protected virtual void OnDetachingFrom(BindableObject bindable) { }
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected override void OnAttachedTo(BindableObject bindable)
        {
            base.OnAttachedTo(bindable);
            OnAttachedTo((T)bindable);
        }

        protected virtual void OnAttachedTo(T bindable) { }

        protected override void OnDetachingFrom(BindableObject bindable)
        {
            OnDetachingFrom((T)bindable);
            base.OnDetachingFrom(bindable);
        }

        protected virtual void OnDetachingFrom(T bindable) { }
    }

    [ContentProperty("Setters")]
    public abstract class TriggerBase : BindableObject
    {
        internal TriggerBase(Type targetType) { TargetType = targetType; }

        public Type TargetType { get; }
        public IList<Setter> Setters { get; } = new List<Setter>();

        internal abstract void AttachTo(BindableObject target);
        internal abstract void DetachFrom(BindableObject target);

        /// <summary>Applies the setters while the condition holds, and takes them back when it stops holding.</summary>
        internal void Evaluate(BindableObject target, bool holds, ref bool active)
        {
            if (holds == active)
                return;
            active = holds;
            foreach (var setter in Setters)
                if (holds) setter.Apply(target);
                else setter.Unapply(target);
        }

        internal static bool Matches(object actual, object expected, Type type)
        {
            if (expected is string text && actual != null && !(actual is string))
            {
                try { expected = TypeConversion.ConvertTo(text, type ?? actual.GetType(), null); }
                catch (FormatException) { return false; }
            }
            return Equals(actual, expected);
        }
    }

    public sealed class Trigger : TriggerBase
    {
        public Trigger(Type targetType) : base(targetType) { }

        public BindableProperty Property { get; set; }
        public object Value { get; set; }

        readonly Dictionary<BindableObject, bool> active = new Dictionary<BindableObject, bool>();

        internal override void AttachTo(BindableObject target)
        {
            active[target] = false;
            target.PropertyChanged += OnChanged;
            Update(target);
        }

        internal override void DetachFrom(BindableObject target)
        {
            target.PropertyChanged -= OnChanged;
            active.Remove(target);
        }

        void OnChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Property?.PropertyName)
                Update((BindableObject)sender);
        }

        void Update(BindableObject target)
        {
            var state = active[target];
            Evaluate(target, Matches(target.GetValue(Property), Value, Property.ReturnType), ref state);
            active[target] = state;
        }
    }

    public sealed class DataTrigger : TriggerBase
    {
        public DataTrigger(Type targetType) : base(targetType) { }

        public BindingBase Binding { get; set; }
        public object Value { get; set; }

        // each target gets a hidden property that the trigger's binding feeds
        readonly Dictionary<BindableObject, (BindableProperty probe, bool active)> targets = new Dictionary<BindableObject, (BindableProperty, bool)>();

        internal override void AttachTo(BindableObject target)
        {
            BindableProperty probe = null;
            probe = BindableProperty.Create("DataTriggerValue", typeof(object), typeof(DataTrigger), null,
                propertyChanged: (b, o, n) => Update(b));
            targets[target] = (probe, false);
            target.SetBinding(probe, Binding);
            Update(target);
        }

        internal override void DetachFrom(BindableObject target)
        {
            if (targets.TryGetValue(target, out var entry))
                target.RemoveBinding(entry.probe);
            targets.Remove(target);
        }

        void Update(BindableObject target)
        {
            if (!targets.TryGetValue(target, out var entry))
                return;
            var state = entry.active;
            Evaluate(target, Matches(target.GetValue(entry.probe), Value, null), ref state);
            targets[target] = (entry.probe, state);
        }
    }
}

namespace Xamarin.Forms.Internals
{
    public interface IDynamicResourceHandler
    {
        void SetDynamicResource(BindableProperty property, string key);
    }

    public class DynamicResource
    {
        public DynamicResource(string key) { Key = key; }
        public string Key { get; }
    }

    public interface INameScope
    {
        object FindByName(string name);
        void RegisterName(string name, object scopedElement);
    }

    public class NameScope : INameScope
    {
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<BindableObject, INameScope> scopes = new System.Runtime.CompilerServices.ConditionalWeakTable<BindableObject, INameScope>();
        readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public object FindByName(string name) => names.TryGetValue(name, out var value) ? value : null;

        public void RegisterName(string name, object scopedElement)
        {
            if (names.ContainsKey(name))
                throw new ArgumentException($"An element with the name \"{name}\" already exists in this NameScope");
            names[name] = scopedElement;
        }

        public static INameScope GetNameScope(BindableObject bindable) => scopes.TryGetValue(bindable, out var scope) ? scope : null;

        public static void SetNameScope(BindableObject bindable, INameScope value)
        {
            scopes.Remove(bindable);
            if (value != null)
                scopes.Add(bindable, value);
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
    }
}
