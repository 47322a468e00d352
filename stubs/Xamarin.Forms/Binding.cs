// Stand-in for Xamarin.Forms bindings: a path on the BindingContext (or Source), followed through INotifyPropertyChanged,
// with OneWay/TwoWay/OneWayToSource/OneTime, Converter, ConverterParameter, StringFormat, FallbackValue and TargetNullValue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Xamarin.Forms
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
        public object FallbackValue { get; set; }
        public object TargetNullValue { get; set; }

        internal abstract BindingBase CloneForTarget();
        internal abstract void Apply(BindableObject target, BindableProperty property, object context);
        internal abstract void Unapply();

        internal BindingMode EffectiveMode(BindableProperty property) => Mode == BindingMode.Default ? property.DefaultBindingMode : Mode;
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";

        public Binding() { }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null,
            object converterParameter = null, string stringFormat = null, object source = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }

        public string Path { get; set; } = SelfPath;
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }
        public string UpdateSourceEventName { get; set; }

        BindableObject target;
        BindableProperty targetProperty;
        object context;
        readonly List<(INotifyPropertyChanged owner, PropertyChangedEventHandler handler)> listeners = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        bool updating;

        internal override BindingBase CloneForTarget() => new Binding(Path, Mode, Converter, ConverterParameter, StringFormat, Source)
        {
            FallbackValue = FallbackValue, TargetNullValue = TargetNullValue, UpdateSourceEventName = UpdateSourceEventName
        };

        string[] Parts => string.IsNullOrWhiteSpace(Path) || Path.Trim() == SelfPath ? new string[0] : Path.Trim().Split('.');

        internal override void Apply(BindableObject target, BindableProperty property, object context)
        {
            Unlisten();
            this.target = target;
            targetProperty = property;
            this.context = Source ?? context;
            var mode = EffectiveMode(property);
            if (mode == BindingMode.OneWayToSource)
            {
                PushBack(target, property, target.GetValue(property));
                return;
            }
            Refresh(mode != BindingMode.OneTime);
        }

        internal override void Unapply()
        {
            Unlisten();
            target = null;
        }

        void Unlisten()
        {
            foreach (var (owner, handler) in listeners)
                owner.PropertyChanged -= handler;
            listeners.Clear();
        }

        void Refresh(bool listen)
        {
            if (target == null)
                return;
            Unlisten();
            object current = context;
            bool resolved = current != null;
            foreach (var part in Parts)
            {
                if (current == null) { resolved = false; break; }
                if (listen && current is INotifyPropertyChanged npc)
                {
                    var name = part;
                    PropertyChangedEventHandler handler = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == IndexerName(name) || e.PropertyName == name)
                            Refresh(true);
                    };
                    npc.PropertyChanged += handler;
                    listeners.Add((npc, handler));
                }
                if (!TryGetMember(current, part, out current)) { resolved = false; break; }
            }
            object value;
            if (!resolved)
                value = FallbackValue ?? targetProperty.DefaultValue;
            else
            {
                value = current;
                if (Converter != null)
                    value = Converter.Convert(value, targetProperty.ReturnType, ConverterParameter, CultureInfo.CurrentUICulture);
                if (value == null && TargetNullValue != null)
                    value = TargetNullValue;
                else if (StringFormat != null && value != null && value != Binding.DoNothing)
                    value = string.Format(StringFormat, value);
            }
            if (value == Binding.DoNothing)
                return;
            updating = true;
            try { target.SetValueCore(targetProperty, value, BindableObject.Source.Binding); }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is ArgumentException)
            {
                // a value the target can't hold is skipped, as Xamarin.Forms does
            }
            finally { updating = false; }
        }

        public static readonly object DoNothing = new object();

        static string IndexerName(string part) => part.Contains("[") ? part.Substring(0, part.IndexOf('[')) : part;

        internal void PushBack(BindableObject target, BindableProperty property, object value)
        {
            if (updating || context == null)
                return;
            var parts = Parts;
            if (parts.Length == 0)
                return;
            object owner = context;
            for (int i = 0; i < parts.Length - 1; i++)
                if (!TryGetMember(owner, parts[i], out owner) || owner == null)
                    return;
            var last = parts[parts.Length - 1];
            var info = owner.GetType().GetProperty(last, BindingFlags.Public | BindingFlags.Instance);
            if (info == null || !info.CanWrite)
                return;
            if (Converter != null)
                value = Converter.ConvertBack(value, info.PropertyType, ConverterParameter, CultureInfo.CurrentUICulture);
            try
            {
                info.SetValue(owner, TypeConversion.ConvertTo(value, info.PropertyType, last));
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                // a value the source can't hold (e.g. half-typed number) is not pushed, as in Xamarin.Forms
            }
        }

        internal static bool TryGetMember(object owner, string part, out object value)
        {
            value = null;
            if (owner == null)
                return false;
            string index = null;
            var bracket = part.IndexOf('[');
            if (bracket >= 0)
            {
                index = part.Substring(bracket + 1, part.IndexOf(']') - bracket - 1);
                part = part.Substring(0, bracket);
            }
            object current = owner;
            if (part.Length > 0)
            {
                var type = owner.GetType();
                var info = type.GetProperty(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
                if (info != null && info.GetIndexParameters().Length == 0)
                    current = info.GetValue(owner);
                else
                {
                    // Public fields are read here too, whereas Xamarin.Forms bindings resolve only
                    // public properties and give the fallback for a field.
                    var field = type.GetField(part, BindingFlags.Public | BindingFlags.Instance);
                    if (field == null)
                        return false;
                    current = field.GetValue(owner);
                }
            }
            if (index != null)
            {
                if (current is IList list && int.TryParse(index, out var i))
                    current = i >= 0 && i < list.Count ? list[i] : null;
                else if (current is IDictionary dictionary)
                    current = dictionary.Contains(index) ? dictionary[index] : null;
                else if (current != null)
                {
                    var indexer = current.GetType().GetProperty("Item");
                    if (indexer == null)
                        return false;
                    var parameterType = indexer.GetIndexParameters()[0].ParameterType;
                    current = indexer.GetValue(current, new[] { TypeConversion.ConvertTo(index, parameterType, null) });
                }
            }
            value = current;
            return true;
        }
    }
}
