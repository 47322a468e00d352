// Stand-in for Xamarin.Forms templates: a DataTemplate keeps a factory (a type, a function, or the XAML loader's closure
// over the template's markup); DataTemplateSelector chooses one per item.
using System;

namespace Xamarin.Forms
{
    public class ElementTemplate
    {
        readonly Func<object> loadTemplate;

        internal ElementTemplate() { }

        internal ElementTemplate(Type type) : this(() => Activator.CreateInstance(type)) { }

        internal ElementTemplate(Func<object> loadTemplate)
        {
            this.loadTemplate = loadTemplate ?? throw new ArgumentNullException(nameof(loadTemplate));
        }

        public object CreateContent()
        {
            if (loadTemplate == null)
                throw new InvalidOperationException("A template needs a type or a factory");
            return loadTemplate();
        }
    }

    public class DataTemplate : ElementTemplate
    {
        public DataTemplate() { }
        public DataTemplate(Type type) : base(type) { }
        public DataTemplate(Func<object> loadTemplate) : base(loadTemplate) { }
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            var template = OnSelectTemplate(item, container);
            // A selector that returns another selector has that one asked in turn here;
            // Xamarin.Forms throws NotSupportedException instead.
            return template is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : template;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }
}
