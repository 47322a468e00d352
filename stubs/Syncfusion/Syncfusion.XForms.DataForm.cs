// Stand-in for Syncfusion.XForms.DataForm (SfDataForm, Syncfusion Essential Studio, paid, not served): a form over
// DataObject, no editors drawn. With AutoGenerateItems it makes one item per public read-write property of DataObject
// (honouring [Display] Name/GroupName/Prompt/Order/AutoGenerateField, [DataType] and RegisterEditor), when the items are
// first read, raising AutoGeneratingDataFormItem for each. The host edits a field through DataFormItem.Value (written to
// DataObject at once, or on Commit() when CommitMode is Explicit); Validate() checks the DataAnnotations attributes and
// raises Validating per field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Syncfusion.XForms.DataForm
{
    public enum ContainerType { None, Filled, Outlined }
    public enum LayoutType { Default, TextInputLayout }
    /// <summary>
    /// Only Left is defined in this stub, while the Syncfusion form's label position also offers
    /// Top.
    /// </summary>
    public enum LabelPosition { Left }
    /// <summary>
    /// The stub lacks PropertyChanged, which the Syncfusion form also offers for committing each
    /// change as it is made.
    /// </summary>
    public enum CommitMode { LostFocus, Explicit }
    public enum ValidationMode { LostFocus, PropertyChanged, Explicit }
    public enum ViewPosition { Inside, Outside }

    public class TextInputLayoutSettings
    {
        public View LeadingView { get; set; }
        public View TrailingView { get; set; }
        public ViewPosition LeadingViewPosition { get; set; }
        public ViewPosition TrailingViewPosition { get; set; }
        public bool ReserveSpaceForAssistiveLabels { get; set; } = true;
    }

    public abstract class DataFormItemBase
    {
        internal SfDataForm Owner { get; set; }
    }

    /// <summary>One field of the form: the DataObject property Name, shown as LabelText with the Editor named.</summary>
    public class DataFormItem : DataFormItemBase
    {
        object pending;
        bool hasPending;

        public string Name { get; set; }
        public string LabelText { get; set; }
        public string Editor { get; set; }
        public string GroupName { get; set; }
        public string PlaceHolderText { get; set; }
        public bool IsVisible { get; set; } = true;
        public Color ErrorMessageColor { get; set; } = Color.Default;
        public TextInputLayoutSettings TextInputLayoutSettings { get; set; }

        /// <summary>The field's value: the DataObject property's (or the edit not yet committed). The host sets what the user
        /// entered (text is converted to the property's type, empty text to null); it is validated unless ValidationMode is
        /// Explicit, and written to DataObject unless CommitMode is Explicit.</summary>
        public object Value
        {
            get => hasPending ? pending : Property?.GetValue(Owner.DataObject);
            set
            {
                var property = Property;
                var converted = property == null ? value : Convert(value, property.PropertyType);
                // With LostFocus the value is written at once here, as no editor holds focus; the
                // Syncfusion form writes a LostFocus edit only when its editor loses focus.
                if (property == null || !property.CanWrite || Owner.CommitMode == CommitMode.Explicit)
                {
                    pending = converted;
                    hasPending = true;
                }
                else
                {
                    property.SetValue(Owner.DataObject, converted);
                    hasPending = false;
                }
                // Validation runs on every set under both LostFocus and PropertyChanged here,
                // whereas the Syncfusion form validates a LostFocus field only when its editor
                // loses focus.
                if (Owner != null && Owner.ValidationMode != ValidationMode.Explicit)
                    Owner.ValidateItem(this);
            }
        }

        /// <summary>The outcome of the last validation of this field.</summary>
        public bool IsValid { get; internal set; } = true;

        internal PropertyInfo Property =>
            Name == null || Owner?.DataObject == null ? null : Owner.DataObject.GetType().GetProperty(Name, BindingFlags.Public | BindingFlags.Instance);

        internal void Commit()
        {
            if (hasPending && Property is PropertyInfo property && property.CanWrite)
                property.SetValue(Owner.DataObject, pending);
            hasPending = false;
        }

        internal void Reset() => hasPending = false;

        static object Convert(object value, Type type)
        {
            if (value is string text && string.IsNullOrWhiteSpace(text) && type != typeof(string))
                value = null;
            return TypeConversion.ConvertTo(value, type, type.Name);
        }
    }

    public class DataFormTextItem : DataFormItem { }

    public class DataFormDropDownItem : DataFormItem
    {
        public IEnumerable ItemsSource { get; set; }
    }

    public class DataFormNumericItem : DataFormItem
    {
        public bool AllowNull { get; set; }
        public int MaximumNumberDecimalDigits { get; set; } = 2;
    }

    public class DataFormDateItem : DataFormItem
    {
        public string Format { get; set; }
    }

    public class DataFormTimeItem : DataFormItem { }

    /// <summary>The handler may change DataFormItem (null or Cancel leaves the field out).</summary>
    public class AutoGeneratingDataFormItemEventArgs : CancelEventArgs
    {
        public AutoGeneratingDataFormItemEventArgs(DataFormItem dataFormItem) { DataFormItem = dataFormItem; }
        public DataFormItem DataFormItem { get; set; }
    }

    /// <summary>Comes with the attributes' verdict in IsValid/ErrorMessage; the handler may change it.</summary>
    public class ValidatingEventArgs : EventArgs
    {
        public ValidatingEventArgs(string propertyName, object value, bool isValid, string errorMessage)
        {
            PropertyName = propertyName;
            Value = value;
            IsValid = isValid;
            ErrorMessage = errorMessage;
        }

        public string PropertyName { get; }
        public object Value { get; }
        public bool IsValid { get; set; }
        public string ErrorMessage { get; set; }
        public string ValidMessage { get; set; }
    }

    public class SfDataForm : View
    {
        public static readonly BindableProperty DataObjectProperty = BindableProperty.Create(nameof(DataObject), typeof(object), typeof(SfDataForm), null,
            propertyChanged: (b, o, n) => ((SfDataForm)b).Invalidate());
        public static readonly BindableProperty AutoGenerateItemsProperty = BindableProperty.Create(nameof(AutoGenerateItems), typeof(bool), typeof(SfDataForm), true,
            propertyChanged: (b, o, n) => ((SfDataForm)b).Invalidate());
        public static readonly BindableProperty CommitModeProperty = BindableProperty.Create(nameof(CommitMode), typeof(CommitMode), typeof(SfDataForm), CommitMode.LostFocus);
        public static readonly BindableProperty ValidationModeProperty = BindableProperty.Create(nameof(ValidationMode), typeof(ValidationMode), typeof(SfDataForm), ValidationMode.LostFocus);
        /// <summary>
        /// ContainerType, LayoutOptions and LabelPosition are only stored and change nothing here,
        /// whereas the Syncfusion form arranges and styles its editors by them.
        /// </summary>
        public static readonly BindableProperty ContainerTypeProperty = BindableProperty.Create(nameof(ContainerType), typeof(ContainerType), typeof(SfDataForm), ContainerType.Filled);
        public static readonly BindableProperty LayoutOptionsProperty = BindableProperty.Create(nameof(LayoutOptions), typeof(LayoutType), typeof(SfDataForm), LayoutType.Default);
        public static readonly BindableProperty LabelPositionProperty = BindableProperty.Create(nameof(LabelPosition), typeof(LabelPosition), typeof(SfDataForm), LabelPosition.Left);

        readonly Dictionary<string, string> editors = new Dictionary<string, string>();
        ObservableCollection<DataFormItemBase> items = new ObservableCollection<DataFormItemBase>();
        bool stale;

        public object DataObject { get => GetValue(DataObjectProperty); set => SetValue(DataObjectProperty, value); }
        public bool AutoGenerateItems { get => (bool)GetValue(AutoGenerateItemsProperty); set => SetValue(AutoGenerateItemsProperty, value); }
        public CommitMode CommitMode { get => (CommitMode)GetValue(CommitModeProperty); set => SetValue(CommitModeProperty, value); }
        public ValidationMode ValidationMode { get => (ValidationMode)GetValue(ValidationModeProperty); set => SetValue(ValidationModeProperty, value); }
        public ContainerType ContainerType { get => (ContainerType)GetValue(ContainerTypeProperty); set => SetValue(ContainerTypeProperty, value); }
        public LayoutType LayoutOptions { get => (LayoutType)GetValue(LayoutOptionsProperty); set => SetValue(LayoutOptionsProperty, value); }
        public LabelPosition LabelPosition { get => (LabelPosition)GetValue(LabelPositionProperty); set => SetValue(LabelPositionProperty, value); }

        public event EventHandler<AutoGeneratingDataFormItemEventArgs> AutoGeneratingDataFormItem;
        public event EventHandler<ValidatingEventArgs> Validating;

        /// <summary>The fields: those given, or (AutoGenerateItems) those made from DataObject when first read after a change.</summary>
        public ObservableCollection<DataFormItemBase> Items
        {
            get
            {
                if (stale && AutoGenerateItems && DataObject != null)
                    Adopt(Generate());
                return items;
            }
            set => Adopt(value ?? new ObservableCollection<DataFormItemBase>());
        }

        /// <summary>The editor (item kind) of a property when items are generated: "Text", "DropDown", "Numeric", "Date", "Time" ….</summary>
        public void RegisterEditor(string propertyName, string editor)
        {
            editors[propertyName] = editor;
            Invalidate();
        }

        /// <summary>The field shows the DataObject's value again (an uncommitted edit is dropped).</summary>
        public void UpdateEditor(string propertyName)
        {
            foreach (var item in Fields.Where(f => f.Name == propertyName))
                item.Reset();
        }

        /// <summary>Validates every visible field; true when all are valid.</summary>
        public bool Validate()
        {
            bool valid = true;
            foreach (var item in Fields.Where(f => f.IsVisible && f.Name != null))
                valid &= ValidateItem(item);
            return valid;
        }

        /// <summary>Writes the fields' uncommitted edits to DataObject.</summary>
        public void Commit()
        {
            foreach (var item in Fields)
                item.Commit();
        }

        IEnumerable<DataFormItem> Fields => Items.OfType<DataFormItem>().ToList();

        internal bool ValidateItem(DataFormItem item)
        {
            var value = item.Value;
            var property = item.Property;
            var valid = true;
            string message = null;
            if (property != null)
            {
                var results = new List<ValidationResult>();
                var context = new ValidationContext(DataObject) { MemberName = property.Name, DisplayName = item.LabelText ?? property.Name };
                valid = Validator.TryValidateProperty(value, context, results);
                message = results.FirstOrDefault()?.ErrorMessage;
            }
            var args = new ValidatingEventArgs(item.Name, value, valid, message);
            Validating?.Invoke(this, args);
            item.IsValid = args.IsValid;
            return args.IsValid;
        }

        void Invalidate()
        {
            stale = true;
            foreach (var item in items.OfType<DataFormItem>())
                item.Reset();
        }

        void Adopt(ObservableCollection<DataFormItemBase> given)
        {
            stale = false;
            items = given;
            foreach (var item in items)
                item.Owner = this;
        }

        ObservableCollection<DataFormItemBase> Generate()
        {
            var generated = new ObservableCollection<DataFormItemBase>();
            var formsAssembly = typeof(BindableObject).Assembly;
            var properties = DataObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null && p.GetSetMethod() != null && p.DeclaringType.Assembly != formsAssembly)
                .OrderBy(p => Depth(p.DeclaringType)).ThenBy(p => p.MetadataToken)
                .OrderBy(p => p.GetCustomAttribute<DisplayAttribute>()?.GetOrder() ?? 0)
                .ToList();
            foreach (var property in properties)
            {
                var display = property.GetCustomAttribute<DisplayAttribute>();
                if (display?.GetAutoGenerateField() == false)
                    continue;
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                var editor = editors.TryGetValue(property.Name, out var registered) ? registered : DefaultEditor(property, type);
                var item = CreateItem(editor);
                item.Owner = this;
                item.Name = property.Name;
                item.Editor = editor;
                item.LabelText = display?.GetName() ?? property.Name;
                item.GroupName = display?.GetGroupName();
                item.PlaceHolderText = display?.GetPrompt();
                if (item is DataFormDropDownItem dropDown && type.IsEnum)
                    dropDown.ItemsSource = Enum.GetValues(type);
                if (item is DataFormNumericItem numeric)
                    numeric.AllowNull = !property.PropertyType.IsValueType || Nullable.GetUnderlyingType(property.PropertyType) != null;
                var args = new AutoGeneratingDataFormItemEventArgs(item);
                AutoGeneratingDataFormItem?.Invoke(this, args);
                if (!args.Cancel && args.DataFormItem != null)
                    generated.Add(args.DataFormItem);
            }
            return generated;
        }

        static int Depth(Type type)
        {
            int depth = 0;
            for (; type != null; type = type.BaseType)
                depth++;
            return depth;
        }

        static string DefaultEditor(PropertyInfo property, Type type)
        {
            switch (property.GetCustomAttribute<DataTypeAttribute>()?.DataType)
            {
                case DataType.Date: return "Date";
                case DataType.Time: return "Time";
                case DataType.MultilineText: return "MultilineText";
                case DataType.Password: return "Password";
            }
            if (type == typeof(DateTime) || type == typeof(DateTimeOffset))
                return "Date";
            if (type == typeof(TimeSpan))
                return "Time";
            if (type == typeof(bool))
                return "Switch";
            if (type.IsEnum)
                return "DropDown";
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte: case TypeCode.Int16: case TypeCode.Int32: case TypeCode.Int64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return "Numeric";
            }
            return "Text";
        }

        static DataFormItem CreateItem(string editor)
        {
            switch (editor)
            {
                case "Text": case "MultilineText": case "Password": return new DataFormTextItem();
                case "DropDown": case "Picker": return new DataFormDropDownItem();
                case "Numeric": case "NumericUpDown": return new DataFormNumericItem();
                case "Date": return new DataFormDateItem();
                case "Time": return new DataFormTimeItem();
                default: return new DataFormItem();
            }
        }
    }
}
