// Stand-in for the Xamarin.Forms XAML runtime: the loader that the generated InitializeComponent() calls. It builds the
// element tree from the XAML text: types through the xmlns, attributes converted to the property type, attached
// properties, property elements, content properties and collections, resources and styles, markup extensions
// (Binding, StaticResource, DynamicResource, x:Static, x:Reference, x:Type, x:Null, OnPlatform, OnIdiom), templates kept
// as factories, event handlers wired to the code-behind, and x:Name registered. Anything it does not know is an error
// that names the file and line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace Xamarin.Forms.Xaml
{
    /// <summary>
    /// Only Compile is defined here, with the value 2; Xamarin.Forms also defines Skip, with the
    /// value 1.
    /// </summary>
    public enum XamlCompilationOptions { Compile = 2 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        /// <summary>
        /// The option is dropped in this stub, whereas Xamarin.Forms keeps it in the attribute's
        /// XamlCompilationOptions property.
        /// </summary>
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        /// <summary>
        /// The path is dropped here, whereas Xamarin.Forms exposes it through a FilePath property.
        /// </summary>
        public XamlFilePathAttribute(string filePath = "") { }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message, Exception innerException = null) : base(message, innerException) { }
    }

    /// <summary>
    /// LoadFromXaml in this stub throws for every type, whereas Xamarin.Forms finds the XAML for
    /// callingType and loads it onto the view.
    /// </summary>
    public static class Extensions
    {
        /// <summary>XamlG output calls it only when a XamlFileProvider gives the type's XAML, and none is set here (the
        /// generator's InitializeComponent hands the XAML to XamlLoader.Load).</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType) => throw new XamlParseException("No XAML for " + callingType.FullName);
    }
}

namespace Xamarin.Forms.Xaml.Diagnostics
{
    public class VisualDiagnostics
    {
        /// <summary>
        /// The body is empty here, so nothing is recorded; Xamarin.Forms records the target's
        /// source file and position for its XAML diagnostics.
        /// </summary>
        public static void RegisterSourceInfo(object target, Uri uri, int lineNumber, int linePosition) { }
    }
}

namespace Xamarin.Forms.Internals
{
    public static class ResourceLoader
    {
        public class ResourceLoadingQuery
        {
            public AssemblyName AssemblyName { get; set; }
            public string ResourcePath { get; set; }
            public object Instance { get; set; }
        }

        /// <summary>
        /// This always returns false here; Xamarin.Forms returns true when a resource provider has
        /// been set and it gives content for the query.
        /// </summary>
        public static bool CanProvideContentFor(ResourceLoadingQuery query) => false;
    }
}

namespace Xamarin.Forms.Xaml.Internals
{
    public static class XamlLoader
    {
        public const string FormsNs = "http://xamarin.com/schemas/2014/forms";
        public const string XNs = "http://schemas.microsoft.com/winfx/2009/xaml";
        const string McNs = "http://schemas.openxmlformats.org/markup-compatibility/2006";

        /// <summary>
        /// There is only a getter and no initializer, so this stays null in this stub;
        /// Xamarin.Forms gives the property a setter, so a provider can be installed.
        /// </summary>
        public static Func<Type, string> XamlFileProvider { get; }

        public static INameScope Load(object root, string xaml, string sourcePath)
        {
            XDocument document;
            try { document = XDocument.Parse(xaml, LoadOptions.SetLineInfo); }
            catch (XmlException e) { throw new XamlParseException($"{sourcePath}: {e.Message}", e); }
            var scope = new NameScope();
            if (root is BindableObject bindable)
                NameScope.SetNameScope(bindable, scope);
            var loader = new Loader(root, sourcePath, scope, null, new List<object>());
            loader.Fill(root, document.Root, null);
            loader.RunDeferred();
            return scope;
        }

        /// <summary>One load: a XAML file, or one instance of a template inside it.</summary>
        sealed class Loader
        {
            readonly object root;
            readonly string source;
            readonly NameScope scope;
            readonly Loader outer;
            readonly List<object> ancestors;
            readonly List<Action> deferred = new List<Action>();

            public Loader(object root, string source, NameScope scope, Loader outer, List<object> ancestors)
            {
                this.root = root;
                this.source = source;
                this.scope = scope;
                this.outer = outer;
                this.ancestors = ancestors;
            }

            Exception Error(XObject node, string message, Exception inner = null)
            {
                var line = node is IXmlLineInfo info && info.HasLineInfo() ? $"({info.LineNumber},{info.LinePosition})" : "";
                return inner is XamlParseException ? inner : new XamlParseException($"{source}{line}: {message}", inner);
            }

            public void RunDeferred()
            {
                foreach (var action in deferred.ToList())
                    action();
            }

            // ---- types ----

            static readonly Dictionary<string, Type> XTypes = new Dictionary<string, Type>
            {
                ["String"] = typeof(string), ["Double"] = typeof(double), ["Int32"] = typeof(int), ["Boolean"] = typeof(bool),
                ["Object"] = typeof(object), ["Single"] = typeof(float), ["Int64"] = typeof(long), ["Char"] = typeof(char),
                ["Byte"] = typeof(byte), ["Decimal"] = typeof(decimal), ["TimeSpan"] = typeof(TimeSpan), ["Uri"] = typeof(Uri),
                ["DateTime"] = typeof(DateTime), ["Int16"] = typeof(short)
            };

            static readonly Dictionary<string, Type> TypeCache = new Dictionary<string, Type>();
            static List<Assembly> assemblies;

            static IEnumerable<Assembly> Assemblies()
            {
                if (assemblies != null)
                    return assemblies;
                var seen = new Dictionary<string, Assembly>();
                var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
                while (queue.Count > 0)
                {
                    var a = queue.Dequeue();
                    if (a.IsDynamic || seen.ContainsKey(a.FullName))
                        continue;
                    seen[a.FullName] = a;
                    foreach (var reference in a.GetReferencedAssemblies())
                    {
                        if (seen.ContainsKey(reference.FullName))
                            continue;
                        try { queue.Enqueue(Assembly.Load(reference)); }
                        catch (Exception) { /* a reference that is not shipped is not looked in */ }
                    }
                }
                return assemblies = seen.Values.ToList();
            }

            static Type FindType(string fullName)
            {
                lock (TypeCache)
                {
                    if (TypeCache.TryGetValue(fullName, out var cached))
                        return cached;
                    var found = Assemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
                    if (found == null)
                    {
                        assemblies = null;
                        found = Assemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
                    }
                    return TypeCache[fullName] = found;
                }
            }

            static IEnumerable<string> ClrNamespaces(string xmlns)
            {
                if (xmlns == FormsNs)
                    return new[] { "Xamarin.Forms", "Xamarin.Forms.Xaml" };
                if (xmlns.StartsWith("clr-namespace:"))
                    return new[] { xmlns.Substring("clr-namespace:".Length).Split(';')[0] };
                if (xmlns.StartsWith("using:"))
                    return new[] { xmlns.Substring("using:".Length) };
                return new string[0];
            }

            Type ResolveType(XObject node, string xmlns, string name, Type[] typeArguments = null)
            {
                if (xmlns == XNs && XTypes.TryGetValue(name, out var xType))
                    return xType;
                var suffix = typeArguments == null ? "" : "`" + typeArguments.Length;
                foreach (var ns in ClrNamespaces(xmlns))
                {
                    var type = FindType(ns + "." + name + suffix) ?? FindType(ns + "." + name + "Extension" + suffix);
                    if (type != null)
                        return typeArguments == null ? type : type.MakeGenericType(typeArguments);
                }
                throw Error(node, $"type {name} not found in xmlns {xmlns}");
            }

            /// <summary>A type named in an attribute value: "Button", "local:Tile", "x:String".</summary>
            internal Type ResolveTypeName(XElement context, string qualified)
            {
                qualified = qualified.Trim();
                var colon = qualified.IndexOf(':');
                var prefix = colon < 0 ? "" : qualified.Substring(0, colon);
                var name = colon < 0 ? qualified : qualified.Substring(colon + 1);
                var ns = (prefix == "" ? context.GetDefaultNamespace() : context.GetNamespaceOfPrefix(prefix))?.NamespaceName;
                if (ns == null)
                    throw Error(context, $"unknown xmlns prefix {prefix}");
                return ResolveType(context, ns, name);
            }

            Type[] TypeArguments(XElement element)
            {
                var attribute = element.Attribute(XName.Get("TypeArguments", XNs));
                return attribute?.Value.Split(',').Select(t => ResolveTypeName(element, t)).ToArray();
            }

            // ---- members ----

            static PropertyInfo FindProperty(Type type, string name) =>
                type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.Name == name && p.GetIndexParameters().Length == 0)
                    .OrderByDescending(p => Depth(p.DeclaringType)).FirstOrDefault();

            static int Depth(Type type)
            {
                int depth = 0;
                for (; type != null; type = type.BaseType) depth++;
                return depth;
            }

            internal static BindableProperty FindBindable(Type type, string name)
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    var field = t.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                    if (field != null && field.FieldType == typeof(BindableProperty))
                        return (BindableProperty)field.GetValue(null);
                }
                return null;
            }

            /// <summary>"TextColor" on the target type, or an attached "Grid.Row".</summary>
            BindableProperty ResolveBindable(XElement context, Type targetType, string name)
            {
                var dot = name.LastIndexOf('.');
                var owner = dot < 0 ? targetType : ResolveTypeName(context, name.Substring(0, dot));
                var property = FindBindable(owner, dot < 0 ? name : name.Substring(dot + 1));
                if (property == null)
                    throw Error(context, $"no bindable property {name} on {owner?.Name}");
                return property;
            }

            static Type ContentPropertyOwner(Type type, out string name)
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    var attribute = t.GetCustomAttributes(typeof(ContentPropertyAttribute), false).FirstOrDefault() as ContentPropertyAttribute;
                    if (attribute != null)
                    {
                        name = attribute.Name;
                        return t;
                    }
                }
                name = null;
                return null;
            }

            // ---- elements ----

            static bool IsIgnorable(XElement element, XNamespace ns)
            {
                if (ns == XNamespace.Xmlns || ns.NamespaceName == McNs)
                    return true;
                for (var e = element; e != null; e = e.Parent)
                {
                    var ignorable = e.Attribute(XName.Get("Ignorable", McNs));
                    if (ignorable != null && ignorable.Value.Split(' ').Any(p => e.GetNamespaceOfPrefix(p) == ns))
                        return true;
                }
                return false;
            }

            public object Create(XElement element, Type setterTarget)
            {
                var ns = element.Name.NamespaceName;
                var name = element.Name.LocalName;
                if (ns == XNs)
                {
                    switch (name)
                    {
                        case "Null": return null;
                        case "Static": return StaticMember(element, element.Attribute("Member")?.Value);
                        case "Type": return ResolveTypeName(element, element.Attribute("TypeName")?.Value ?? element.Value);
                        case "Reference": return Reference(element, element.Attribute("Name")?.Value);
                        case "Array":
                            var itemType = ResolveTypeName(element, element.Attribute("Type").Value.Trim('{', '}').Replace("x:Type ", ""));
                            var items = element.Elements().Select(e => TypeConversion.ConvertTo(Create(e, setterTarget), itemType, "Array")).ToArray();
                            var array = Array.CreateInstance(itemType, items.Length);
                            Array.Copy(items, array, items.Length);
                            return array;
                    }
                    if (XTypes.TryGetValue(name, out var primitive))
                        return TypeConversion.Parse(element.Value, primitive, name);
                }
                if (ns == FormsNs && (name == "OnPlatform" || name == "OnIdiom"))
                    return OnValue(element, TypeArguments(element)?[0] ?? typeof(object), setterTarget);
                if (ns == FormsNs && name == "DataTemplate")
                    return Template(element);
                if (ns == FormsNs && name == "Binding")
                {
                    var binding = new Binding();
                    Fill(binding, element, setterTarget);
                    return binding;
                }

                var type = ResolveType(element, ns, name, TypeArguments(element));
                object instance;
                try
                {
                    var arguments = element.Element(XName.Get("Arguments", XNs));
                    var targetTypeAttribute = element.Attribute("TargetType");
                    if (arguments != null)
                        instance = Activator.CreateInstance(type, arguments.Elements().Select(e => Create(e, setterTarget)).ToArray());
                    else if (type.GetConstructor(Type.EmptyTypes) == null && targetTypeAttribute != null)
                        instance = Activator.CreateInstance(type, ResolveTypeName(element, targetTypeAttribute.Value));
                    else if (!type.IsValueType && type.GetConstructor(Type.EmptyTypes) == null && !element.HasElements)
                        return TypeConversion.Parse(element.Value, type, name);
                    else if (type.IsValueType && !element.HasElements && !element.Attributes().Any(a => !a.IsNamespaceDeclaration && a.Name.Namespace != XNs))
                        return TypeConversion.Parse(element.Value, type, name);
                    else
                        instance = Activator.CreateInstance(type);
                }
                catch (TargetInvocationException e)
                {
                    throw Error(element, $"creating {type.Name} failed: {e.InnerException?.Message}", e.InnerException);
                }
                var innerTarget = instance is Style style ? style.TargetType : instance is TriggerBase trigger ? trigger.TargetType : setterTarget;
                Fill(instance, element, innerTarget);
                return instance;
            }

            /// <summary>Sets the attributes and children of an element on an existing instance.</summary>
            public void Fill(object instance, XElement element, Type setterTarget)
            {
                var nameAttribute = element.Attribute(XName.Get("Name", XNs));
                if (nameAttribute != null)
                {
                    scope.RegisterName(nameAttribute.Value, instance);
                    if (instance is Element named && named.StyleId == null)
                        named.StyleId = nameAttribute.Value;
                }
                ancestors.Add(instance);
                try
                {
                    // Setter and Trigger resolve Property before Value
                    foreach (var attribute in element.Attributes().OrderBy(a => a.Name.LocalName == "Value" ? 1 : 0))
                    {
                        if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace == XNs || IsIgnorable(element, attribute.Name.Namespace))
                            continue;
                        var target = instance;
                        var attr = attribute;
                        void Apply() => SetMember(target, element, attr.Name.LocalName, attr.Value, attr, setterTarget);
                        try { Apply(); }
                        catch (ForwardReference) { deferred.Add(Apply); }
                    }
                    var content = new List<XNode>();
                    foreach (var node in element.Nodes())
                    {
                        if (node is XElement child)
                        {
                            if (child.Name.Namespace == XNs && child.Name.LocalName == "Arguments" || IsIgnorable(element, child.Name.Namespace))
                                continue;
                            var local = child.Name.LocalName;
                            var dot = local.IndexOf('.');
                            if (dot > 0 && !child.Name.LocalName.StartsWith("x:"))
                            {
                                var property = local.Substring(dot + 1);
                                // as in Xamarin.Forms, a behavior attaches once the names of the whole file are known
                                if (property == "Behaviors" && instance is VisualElement)
                                {
                                    var target = instance;
                                    var behaviors = child;
                                    deferred.Add(() => PropertyElement(target, element, behaviors, property, setterTarget));
                                    continue;
                                }
                                PropertyElement(instance, element, child, property, setterTarget);
                                continue;
                            }
                            content.Add(child);
                        }
                        else if (node is XText text && !string.IsNullOrWhiteSpace(text.Value))
                            content.Add(text);
                    }
                    if (content.Count > 0)
                        Content(instance, element, content, setterTarget);
                }
                finally
                {
                    ancestors.RemoveAt(ancestors.Count - 1);
                }
            }

            void Content(object instance, XElement element, List<XNode> content, Type setterTarget)
            {
                if (instance is ResourceDictionary || instance is IList && !(instance is Array))
                {
                    foreach (var child in content.OfType<XElement>())
                        AddToCollection(instance, child, Create(child, setterTarget));
                    return;
                }
                var owner = ContentPropertyOwner(instance.GetType(), out var propertyName);
                if (owner == null)
                    throw Error(element, $"{instance.GetType().Name} has no content property for its child elements");
                SetFromElements(instance, element, propertyName, content, setterTarget);
            }

            void PropertyElement(object instance, XElement element, XElement propertyElement, string propertyName, Type setterTarget)
            {
                var ownerName = propertyElement.Name.LocalName.Substring(0, propertyElement.Name.LocalName.IndexOf('.'));
                var ownerType = ResolveType(propertyElement, propertyElement.Name.NamespaceName, ownerName);
                if (!ownerType.IsInstanceOfType(instance))
                {
                    // an attached property written as an element
                    var attached = FindBindable(ownerType, propertyName) ?? throw Error(propertyElement, $"no attached property {ownerName}.{propertyName}");
                    var value = Create(propertyElement.Elements().Single(), setterTarget);
                    ((BindableObject)instance).SetValue(attached, value);
                    return;
                }
                SetFromElements(instance, propertyElement, propertyName, propertyElement.Nodes().Where(n => n is XElement || n is XText t && !string.IsNullOrWhiteSpace(t.Value)).ToList(), setterTarget);
            }

            /// <summary>A property given by child elements: one value, or items added to the property's collection.</summary>
            void SetFromElements(object instance, XElement element, string propertyName, List<XNode> nodes, Type setterTarget)
            {
                var info = FindProperty(instance.GetType(), propertyName) ?? throw Error(element, $"no property {propertyName} on {instance.GetType().Name}");
                var elements = nodes.OfType<XElement>().ToList();
                if (elements.Count == 0)
                {
                    SetMember(instance, element, propertyName, string.Concat(nodes.OfType<XText>().Select(t => t.Value)).Trim(), element, setterTarget);
                    return;
                }
                var existing = info.CanRead ? info.GetValue(instance) : null;
                bool isCollection = existing != null && !(existing is string) && (existing is IEnumerable) && (existing is ResourceDictionary || HasAdd(existing));
                if (isCollection && !(elements.Count == 1 && info.CanWrite && info.PropertyType.IsAssignableFrom(ElementType(elements[0]))))
                {
                    foreach (var child in elements)
                        AddToCollection(existing, child, Create(child, setterTarget));
                    return;
                }
                if (elements.Count != 1)
                    throw Error(element, $"{propertyName} takes one element, got {elements.Count}");
                var value = Create(elements[0], setterTarget);
                if (existing is ResourceDictionary dictionary && value is ResourceDictionary given && !info.CanWrite)
                {
                    foreach (var pair in given) dictionary[pair.Key] = pair.Value;
                    foreach (var m in given.MergedDictionaries) dictionary.MergedDictionaries.Add(m);
                    return;
                }
                Assign(instance, elements[0], propertyName, value, setterTarget);
            }

            Type ElementType(XElement element)
            {
                try
                {
                    if (element.Name.NamespaceName == XNs)
                        return XTypes.TryGetValue(element.Name.LocalName, out var t) ? t : typeof(object);
                    var name = element.Name.LocalName;
                    if (element.Name.NamespaceName == FormsNs && (name == "OnPlatform" || name == "OnIdiom"))
                        return TypeArguments(element)?[0] ?? typeof(object);
                    return ResolveType(element, element.Name.NamespaceName, name, TypeArguments(element));
                }
                catch (XamlParseException) { return typeof(object); }
            }

            static bool HasAdd(object collection) => collection is IList || collection.GetType().GetMethods().Any(m => m.Name == "Add" && m.GetParameters().Length == 1);

            void AddToCollection(object collection, XElement child, object item)
            {
                if (collection is ResourceDictionary dictionary)
                {
                    var key = child.Attribute(XName.Get("Key", XNs))?.Value;
                    if (key != null)
                        dictionary[key] = item;
                    else if (item is Style style)
                        dictionary.Add(style);
                    else if (item is ResourceDictionary merged)
                        dictionary.MergedDictionaries.Add(merged);
                    else
                        throw Error(child, "a resource needs an x:Key");
                    return;
                }
                if (collection is IList list)
                {
                    list.Add(item);
                    return;
                }
                var add = collection.GetType().GetMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1 && (item == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(item)));
                if (add == null)
                    throw Error(child, $"cannot add {item?.GetType().Name} to {collection.GetType().Name}");
                add.Invoke(collection, new[] { item });
            }

            // ---- attributes ----

            void SetMember(object instance, XElement element, string name, string text, XObject node, Type setterTarget)
            {
                try
                {
                    var type = instance.GetType();
                    if (name.Contains('.'))
                    {
                        var attached = ResolveBindable(element, type, name);
                        SetBindable((BindableObject)instance, attached, ProvideValue(text, element, attached.ReturnType, setterTarget, attached.PropertyName, keepMarkers: true), element);
                        return;
                    }
                    var eventInfo = type.GetEvent(name, BindingFlags.Public | BindingFlags.Instance);
                    if (eventInfo != null)
                    {
                        WireEvent(instance, eventInfo, text, node);
                        return;
                    }
                    if (instance is Setter setter && name == "Property" || instance is Trigger trigger && name == "Property")
                    {
                        var target = setterTarget ?? throw Error(node, "a Setter needs a TargetType on its Style or Trigger");
                        var property = ResolveBindable(element, target, text);
                        if (instance is Setter s) s.Property = property; else ((Trigger)instance).Property = property;
                        return;
                    }
                    if (instance is Setter valueSetter && name == "Value" && valueSetter.Property != null)
                    {
                        valueSetter.Value = ProvideValue(text, element, valueSetter.Property.ReturnType, setterTarget, "Value", keepMarkers: true);
                        return;
                    }
                    if (instance is Trigger valueTrigger && name == "Value" && valueTrigger.Property != null)
                    {
                        valueTrigger.Value = ProvideValue(text, element, valueTrigger.Property.ReturnType, setterTarget, "Value");
                        return;
                    }
                    var info = FindProperty(type, name);
                    var bindable = instance is BindableObject ? FindBindable(type, name) : null;
                    if (info == null && bindable == null)
                        throw Error(node, $"{type.Name} has no property or event {name}");
                    var propertyType = bindable?.ReturnType ?? info.PropertyType;
                    var value = ProvideValue(text, element, propertyType, setterTarget, name, keepMarkers: bindable != null || typeof(BindingBase).IsAssignableFrom(propertyType));
                    if (bindable != null)
                        SetBindable((BindableObject)instance, bindable, value, node);
                    else
                        Assign(instance, node, name, value, setterTarget);
                }
                catch (ForwardReference) { throw; }
                catch (XamlParseException) { throw; }
                catch (Exception e)
                {
                    throw Error(node, $"{name}=\"{text}\" on {instance.GetType().Name}: {e.Message}", e);
                }
            }

            void SetBindable(BindableObject target, BindableProperty property, object value, XObject node)
            {
                if (value is BindingBase binding)
                    target.SetBinding(property, binding);
                else if (value is DynamicResource dynamic)
                {
                    if (target is Element element)
                        element.SetDynamicResource(property, dynamic.Key);
                    else if (TryResource(dynamic.Key, out var found))
                        target.SetValue(property, found);
                }
                else
                    target.SetValue(property, TypeConversion.ConvertTo(value, property.ReturnType, property.PropertyName));
            }

            void Assign(object instance, XObject node, string name, object value, Type setterTarget)
            {
                if (instance is BindableObject bindableObject && FindBindable(instance.GetType(), name) is BindableProperty bindable)
                {
                    SetBindable(bindableObject, bindable, value, node);
                    return;
                }
                var info = FindProperty(instance.GetType(), name) ?? throw Error(node, $"no property {name} on {instance.GetType().Name}");
                var converted = TypeConversion.ConvertTo(value is DynamicResource d ? Resource(node, d.Key) : value, info.PropertyType, name);
                if (info.CanWrite)
                    info.SetValue(instance, converted);
                else if (!Equals(info.GetValue(instance), converted)) // TargetType given to the constructor
                    throw Error(node, $"{instance.GetType().Name}.{name} is read-only");
            }

            void WireEvent(object instance, EventInfo eventInfo, string methodName, XObject node)
            {
                var method = FindMethod(root.GetType(), methodName) ?? throw Error(node, $"no method {methodName} on {root.GetType().Name} for {eventInfo.Name}");
                var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, method.IsStatic ? null : root, method, false)
                    ?? throw Error(node, $"{methodName} does not fit the {eventInfo.Name} event");
                eventInfo.AddEventHandler(instance, handler);
            }

            static MethodInfo FindMethod(Type type, string name)
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    var method = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                    if (method != null)
                        return method;
                }
                return null;
            }

            // ---- values and markup extensions ----

            object ProvideValue(string text, XElement element, Type targetType, Type setterTarget, string propertyName, bool keepMarkers = false)
            {
                if (text.StartsWith("{}"))
                    return text.Substring(2);
                if (!text.TrimStart().StartsWith("{"))
                {
                    if (targetType == typeof(Type))
                        return ResolveTypeName(element, text);
                    if (targetType == typeof(BindableProperty))
                        return ResolveBindable(element, setterTarget, text);
                    return TypeConversion.Parse(text, targetType, propertyName);
                }
                var markup = new MarkupParser(text.Trim(), element, this).Parse();
                var value = markup.Evaluate(targetType, propertyName);
                if (value is BindingBase || value is DynamicResource)
                    return keepMarkers ? value : value is DynamicResource d ? Resource(element, d.Key) : throw Error(element, $"{propertyName} can't be bound");
                return TypeConversion.ConvertTo(value, targetType, propertyName);
            }

            internal bool TryResource(string key, out object value)
            {
                for (int i = ancestors.Count - 1; i >= 0; i--)
                {
                    var a = ancestors[i];
                    if (a is ResourceDictionary dictionary && dictionary.TryGetValue(key, out value))
                        return true;
                    if (a is IResourcesProvider provider && provider.IsResourcesCreated && provider.Resources.TryGetValue(key, out value))
                        return true;
                }
                if (outer != null && outer.TryResource(key, out value))
                    return true;
                if (root is Element element && element.TryFindResource(key, out value))
                    return true;
                var app = Application.Current;
                if (app != null && app.Resources.TryGetValue(key, out value))
                    return true;
                value = null;
                return false;
            }

            internal object Resource(XObject node, string key)
            {
                if (TryResource(key, out var value))
                    return value;
                throw Error(node, $"StaticResource not found for key {key}");
            }

            internal object Reference(XObject node, string name)
            {
                for (var loader = this; loader != null; loader = loader.outer)
                {
                    var found = loader.scope.FindByName(name);
                    if (found != null)
                        return found;
                }
                if (isTemplate)
                    throw Error(node, $"x:Reference {name} not found");
                throw new ForwardReference();
            }

            internal object StaticMember(XElement element, string member)
            {
                var dot = member.LastIndexOf('.');
                var type = ResolveTypeName(element, member.Substring(0, dot));
                var name = member.Substring(dot + 1);
                var field = type.GetField(name, BindingFlags.Public | BindingFlags.Static);
                if (field != null)
                    return field.GetValue(null);
                var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Static);
                if (property != null)
                    return property.GetValue(null);
                throw Error(element, $"x:Static {member} not found");
            }

            /// <summary>OnPlatform / OnIdiom written as elements: the Android (phone) value, else Default.</summary>
            object OnValue(XElement element, Type type, Type setterTarget)
            {
                // The chosen value is returned directly, whereas Xamarin.Forms builds an
                // OnPlatform<T> or OnIdiom<T> object from the element and converts it to T when it
                // is assigned.
                var isPlatform = element.Name.LocalName == "OnPlatform";
                var wanted = isPlatform ? Device.RuntimePlatform : Device.Idiom.ToString();
                foreach (var on in element.Elements(XName.Get("On", FormsNs)))
                {
                    var keys = (on.Attribute("Platform") ?? on.Attribute("Idiom"))?.Value.Split(',').Select(p => p.Trim());
                    if (keys != null && keys.Contains(wanted))
                        return on.Attribute("Value") != null ? ProvideValue(on.Attribute("Value").Value, on, type, setterTarget, "Value") : Create(on.Elements().Single(), setterTarget);
                }
                var attribute = element.Attribute(wanted) ?? element.Attribute("Default");
                if (attribute != null)
                    return ProvideValue(attribute.Value, element, type, setterTarget, wanted);
                var propertyElement = element.Element(XName.Get(element.Name.LocalName + "." + wanted, FormsNs)) ?? element.Element(XName.Get(element.Name.LocalName + ".Default", FormsNs));
                if (propertyElement != null)
                    return TypeConversion.ConvertTo(Create(propertyElement.Elements().Single(), setterTarget), type, wanted);
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }

            bool isTemplate;

            object Template(XElement element)
            {
                var body = element.Elements().Where(e => !IsIgnorable(element, e.Name.Namespace)).ToList();
                if (body.Count != 1)
                    throw Error(element, "a template holds exactly one element");
                var snapshot = ancestors.ToList();
                Func<object> factory = () =>
                {
                    var templateScope = new NameScope();
                    var loader = new Loader(root, source, templateScope, this, snapshot.ToList()) { isTemplate = true };
                    var content = loader.Create(body[0], null);
                    if (content is BindableObject bindable && NameScope.GetNameScope(bindable) == null)
                        NameScope.SetNameScope(bindable, templateScope);
                    return content;
                };
                return new DataTemplate(factory);
            }
        }

        sealed class ForwardReference : Exception { }

        /// <summary>Parses "{Ext arg, Key=Value, Key={Nested}}" into an extension call.</summary>
        sealed class MarkupParser
        {
            readonly string text;
            readonly XElement element;
            readonly Loader loader;
            int pos;

            public MarkupParser(string text, XElement element, Loader loader)
            {
                this.text = text;
                this.element = element;
                this.loader = loader;
            }

            public Markup Parse()
            {
                Expect('{');
                SkipSpace();
                var name = ReadWhile(c => !char.IsWhiteSpace(c) && c != '}' && c != ',');
                var markup = new Markup(name, element, loader);
                SkipSpace();
                while (Peek() != '}')
                {
                    var value = ReadValue(out var isNested, out var key);
                    if (key != null)
                        markup.Named[key] = value;
                    else
                        markup.Positional.Add(value);
                    SkipSpace();
                    if (Peek() == ',') { pos++; SkipSpace(); }
                }
                Expect('}');
                return markup;
            }

            object ReadValue(out bool nested, out string key)
            {
                key = null;
                nested = false;
                SkipSpace();
                if (Peek() == '{')
                {
                    nested = true;
                    return Nested();
                }
                var start = pos;
                var token = ReadToken();
                SkipSpace();
                if (Peek() == '=')
                {
                    pos++;
                    key = token;
                    SkipSpace();
                    if (Peek() == '{')
                    {
                        nested = true;
                        return Nested();
                    }
                    return ReadToken();
                }
                return token;
            }

            Markup Nested()
            {
                var start = pos;
                int depth = 0;
                do
                {
                    if (text[pos] == '{') depth++;
                    else if (text[pos] == '}') depth--;
                    pos++;
                } while (depth > 0);
                return new MarkupParser(text.Substring(start, pos - start), element, loader).Parse();
            }

            string ReadToken()
            {
                SkipSpace();
                if (Peek() == '\'' || Peek() == '"')
                {
                    var quote = text[pos++];
                    var end = text.IndexOf(quote, pos);
                    var quoted = text.Substring(pos, end - pos);
                    pos = end + 1;
                    return quoted;
                }
                var sb = new System.Text.StringBuilder();
                while (pos < text.Length && text[pos] != ',' && text[pos] != '}' && text[pos] != '=')
                {
                    if (text[pos] == '\\' && pos + 1 < text.Length) pos++;
                    sb.Append(text[pos++]);
                }
                return sb.ToString().Trim();
            }

            char Peek() => pos < text.Length ? text[pos] : '\0';
            void SkipSpace() { while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++; }
            string ReadWhile(Func<char, bool> predicate) { var start = pos; while (pos < text.Length && predicate(text[pos])) pos++; return text.Substring(start, pos - start); }

            void Expect(char c)
            {
                if (Peek() != c)
                    throw new XamlParseException($"markup \"{text}\": expected '{c}' at {pos}");
                pos++;
            }
        }

        sealed class Markup
        {
            public readonly string Name;
            public readonly List<object> Positional = new List<object>();
            public readonly Dictionary<string, object> Named = new Dictionary<string, object>();
            readonly XElement element;
            readonly Loader loader;

            public Markup(string name, XElement element, Loader loader)
            {
                Name = name;
                this.element = element;
                this.loader = loader;
            }

            string Text(string key, int position = -1)
            {
                if (Named.TryGetValue(key, out var value))
                    return value as string;
                return position >= 0 && position < Positional.Count ? Positional[position] as string : null;
            }

            object Value(object raw, Type type, string name) => raw is Markup m ? m.Evaluate(type, name) : raw == null ? null : TypeConversion.Parse((string)raw, type, name);

            public object Evaluate(Type targetType, string propertyName)
            {
                var local = Name.Contains(':') ? Name.Substring(Name.IndexOf(':') + 1) : Name;
                var isX = Name.StartsWith("x:");
                switch (local)
                {
                    case "Binding":
                        var binding = new Binding(Text("Path", 0) ?? Binding.SelfPath);
                        foreach (var pair in Named)
                        {
                            switch (pair.Key)
                            {
                                case "Path": break;
                                case "Mode": binding.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), (string)pair.Value); break;
                                case "Converter": binding.Converter = (IValueConverter)Value(pair.Value, typeof(IValueConverter), pair.Key); break;
                                case "ConverterParameter": binding.ConverterParameter = pair.Value is Markup p ? p.Evaluate(typeof(object), pair.Key) : pair.Value; break;
                                case "StringFormat": binding.StringFormat = (string)pair.Value; break;
                                case "Source": binding.Source = pair.Value is Markup s ? s.Evaluate(typeof(object), pair.Key) : pair.Value; break;
                                case "FallbackValue": binding.FallbackValue = Value(pair.Value, targetType, pair.Key); break;
                                case "TargetNullValue": binding.TargetNullValue = Value(pair.Value, targetType, pair.Key); break;
                                case "UpdateSourceEventName": binding.UpdateSourceEventName = (string)pair.Value; break;
                                default: throw new XamlParseException($"Binding has no {pair.Key}");
                            }
                        }
                        return binding;
                    case "StaticResource":
                        return loader.Resource(element, Text("Key", 0));
                    case "DynamicResource":
                        return new DynamicResource(Text("Key", 0));
                    case "Static" when isX:
                        return loader.StaticMember(element, Text("Member", 0));
                    case "Reference" when isX:
                        return loader.Reference(element, Text("Name", 0));
                    case "Type" when isX:
                        return loader.ResolveTypeName(element, Text("TypeName", 0));
                    case "Null" when isX:
                        return null;
                    // Named keys are matched against the text of Device.RuntimePlatform or
                    // Device.Idiom exactly as written, and Converter and ConverterParameter are
                    // never read; Xamarin.Forms's OnPlatformExtension has fixed platform
                    // properties and applies its Converter to the chosen value.
                    case "OnPlatform":
                    case "OnIdiom":
                        var wanted = local == "OnPlatform" ? Device.RuntimePlatform : Device.Idiom.ToString();
                        var raw = Named.TryGetValue(wanted, out var found) ? found : Named.TryGetValue("Default", out var fallback) ? fallback : null;
                        if (raw == null)
                            return targetType.IsValueType ? Activator.CreateInstance(targetType) : null;
                        return raw is Markup nested ? nested.Evaluate(targetType, propertyName) : TypeConversion.Parse((string)raw, targetType, propertyName);
                    default:
                        // Any other extension name throws here. Xamarin.Forms instead resolves the
                        // name to a markup extension type through its xmlns prefix and calls that
                        // type's ProvideValue, so custom IMarkupExtension classes work there but
                        // not in this stub.
                        throw new XamlParseException($"unknown markup extension {Name}");
                }
            }
        }
    }
}

namespace Xamarin.Forms.Internals
{
    public static class IntrospectionExtensions
    {
        public static TypeInfo GetTypeInfo(Type type) => System.Reflection.IntrospectionExtensions.GetTypeInfo(type);
    }
}
