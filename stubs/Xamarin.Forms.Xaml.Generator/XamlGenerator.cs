// Stand-in for the Xamarin.Forms XAML build task (XamlG): turns each .xaml given as AdditionalFiles into a partial class.
// Per XAML with x:Class it emits the base class (the root element's type), one field per x:Name (outside templates)
// and InitializeComponent(), which hands the XAML text to the stand-in's runtime loader (XamlLoader.Load) and fills the
// fields from the returned name scope. Only the root and the x:Name'd elements are resolved; the loader does the rest.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;

namespace Xamarin.Forms.Xaml.Generator
{
    [Generator(LanguageNames.CSharp)]
    public sealed class XamlGenerator : IIncrementalGenerator
    {
        const string XamlNs = "http://schemas.microsoft.com/winfx/2009/xaml";
        const string FormsNs = "http://xamarin.com/schemas/2014/forms";
        static readonly XName ClassAttr = XName.Get("Class", XamlNs);
        static readonly XName NameAttr = XName.Get("Name", XamlNs);
        static readonly XName FieldModifierAttr = XName.Get("FieldModifier", XamlNs);
        static readonly XName TypeArgumentsAttr = XName.Get("TypeArguments", XamlNs);

        // x:String, x:Double … name the System types of the same name.
        static readonly HashSet<string> XamlSystemTypes = new HashSet<string>
        {
            "Object", "String", "Boolean", "Char", "Byte", "Int16", "Int32", "Int64", "Single", "Double", "Decimal", "TimeSpan", "Uri",
        };

        static readonly DiagnosticDescriptor TypeNotFound = new DiagnosticDescriptor(
            "XFG001", "XAML element type not found", "{0}: type of element {1} not found (xmlns \"{2}\")",
            "XamlG", DiagnosticSeverity.Error, isEnabledByDefault: true);

        static readonly DiagnosticDescriptor MalformedXaml = new DiagnosticDescriptor(
            "XFG002", "Malformed XAML", "{0}: malformed XAML: {1}",
            "XamlG", DiagnosticSeverity.Error, isEnabledByDefault: true);

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider
                .Where(t => t.Path.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                .Select((t, ct) => (t.Path, Text: t.GetText(ct)))
                .Collect();
            var projectDir = context.AnalyzerConfigOptionsProvider.Select((o, _) =>
                o.GlobalOptions.TryGetValue("build_property.MSBuildProjectDirectory", out var dir) && dir.Length > 0 ? dir : null);
            context.RegisterSourceOutput(files.Combine(projectDir).Combine(context.CompilationProvider),
                (spc, input) => Execute(spc, input.Left.Left, input.Left.Right, input.Right));
        }

        static void Execute(SourceProductionContext spc, ImmutableArray<(string Path, SourceText Text)> files,
            string projectDir, Compilation compilation)
        {
            var hintNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (path, text) in files)
            {
                spc.CancellationToken.ThrowIfCancellationRequested();
                if (text == null)
                    continue;
                var relPath = RelativePath(projectDir, path);
                var xaml = text.ToString();
                XDocument doc;
                try
                {
                    doc = XDocument.Parse(xaml, LoadOptions.SetLineInfo);
                }
                catch (XmlException e)
                {
                    spc.ReportDiagnostic(Diagnostic.Create(MalformedXaml, At(path, e.LineNumber, e.LinePosition), relPath, e.Message));
                    continue;
                }
                var root = doc.Root;
                var fullName = (string)root.Attribute(ClassAttr);
                if (string.IsNullOrWhiteSpace(fullName))
                    continue;
                fullName = fullName.Trim();
                var source = Generate(spc, compilation, path, relPath, xaml, root, fullName);
                var hint = fullName + ".xaml.g.cs";
                for (int i = 2; !hintNames.Add(hint); i++)
                    hint = fullName + "_" + i + ".xaml.g.cs";
                spc.AddSource(hint, source);
            }
        }

        static string Generate(SourceProductionContext spc, Compilation compilation, string path, string relPath,
            string xaml, XElement root, string fullName)
        {
            int dot = fullName.LastIndexOf('.');
            string ns = dot < 0 ? null : fullName.Substring(0, dot);
            string className = fullName.Substring(dot + 1);
            var classSymbol = compilation.GetTypeByMetadataName(fullName);

            var baseType = ResolveElement(spc, compilation, path, relPath, root);

            var fields = new List<(string Modifier, string Name, ITypeSymbol Type)>();
            foreach (var e in NamedElements(root))
            {
                var name = ((string)e.Attribute(NameAttr)).Trim();
                if (classSymbol != null && classSymbol.GetMembers(name).Length > 0)
                    continue; // declared by hand in the code-behind
                var type = e == root ? baseType : ResolveElement(spc, compilation, path, relPath, e);
                if (type != null)
                    fields.Add((FieldModifier((string)e.Attribute(FieldModifierAttr)), name, type));
            }

            var sb = new StringBuilder();
            sb.AppendLine("// <auto-generated/>");
            sb.AppendLine("// Generated by the XamlG stand-in from " + relPath);
            string indent = "";
            if (ns != null)
            {
                sb.AppendLine("namespace " + ns).AppendLine("{");
                indent = "    ";
            }
            sb.Append(indent).Append("partial class ").Append(className);
            if (baseType != null)
                sb.Append(" : ").Append(TypeName(baseType));
            sb.AppendLine().Append(indent).AppendLine("{");
            foreach (var f in fields)
                sb.Append(indent).Append("    ").Append(f.Modifier).Append(' ').Append(TypeName(f.Type)).Append(' ').Append(f.Name).AppendLine(";");
            if (fields.Count > 0)
                sb.AppendLine();
            sb.Append(indent).AppendLine("    private void InitializeComponent()");
            sb.Append(indent).AppendLine("    {");
            sb.Append(indent).Append("        var __names = global::Xamarin.Forms.Xaml.Internals.XamlLoader.Load(this, ")
                .Append(Verbatim(xaml)).Append(", ").Append(Verbatim(relPath)).AppendLine(");");
            foreach (var f in fields)
                sb.Append(indent).Append("        this.").Append(f.Name).Append(" = (").Append(TypeName(f.Type))
                    .Append(")__names.FindByName(").Append(Verbatim(f.Name)).AppendLine(");");
            sb.Append(indent).AppendLine("    }");
            sb.Append(indent).AppendLine("}");
            if (ns != null)
                sb.AppendLine("}");
            return sb.ToString();
        }

        // Elements with x:Name in the page's own name scope: DataTemplate and ControlTemplate start their own.
        static IEnumerable<XElement> NamedElements(XElement e)
        {
            if (e.Attribute(NameAttr) != null && !string.IsNullOrWhiteSpace((string)e.Attribute(NameAttr)))
                yield return e;
            if (e.Name.LocalName == "DataTemplate" || e.Name.LocalName == "ControlTemplate")
                yield break;
            foreach (var child in e.Elements())
                foreach (var named in NamedElements(child))
                    yield return named;
        }

        static ITypeSymbol ResolveElement(SourceProductionContext spc, Compilation compilation, string path, string relPath, XElement e)
        {
            var type = ResolveType(compilation, e, e.Name, (string)e.Attribute(TypeArgumentsAttr));
            if (type == null)
            {
                var prefix = e.GetPrefixOfNamespace(e.Name.Namespace);
                var shown = "<" + (string.IsNullOrEmpty(prefix) ? "" : prefix + ":") + e.Name.LocalName
                    + (e.Attribute(NameAttr) != null ? " x:Name=\"" + (string)e.Attribute(NameAttr) + "\"" : "") + ">";
                var info = (IXmlLineInfo)e;
                spc.ReportDiagnostic(Diagnostic.Create(TypeNotFound, At(path, info.LineNumber, info.LinePosition),
                    relPath, shown, e.Name.NamespaceName));
            }
            return type;
        }

        // The type an element name stands for; typeArguments is the x:TypeArguments text (null when not generic).
        static ITypeSymbol ResolveType(Compilation compilation, XElement scope, XName name, string typeArguments)
        {
            if (name.LocalName.IndexOf('.') >= 0)
                return null; // a property element, not a type
            ITypeSymbol[] args = null;
            if (typeArguments != null)
            {
                args = typeArguments.Split(',').Select(a => ResolveTypeReference(compilation, scope, a.Trim())).ToArray();
                if (args.Any(a => a == null))
                    return null;
            }
            var metadataName = name.LocalName + (args == null ? "" : "`" + args.Length);
            foreach (var clrNs in ClrNamespaces(name))
            {
                var qualified = clrNs + "." + metadataName;
                var type = compilation.GetTypeByMetadataName(qualified)
                    ?? compilation.GetTypesByMetadataName(qualified).FirstOrDefault();
                if (type != null)
                    return args == null ? type : type.Construct(args);
            }
            return null;
        }

        // "x:String", "local:MyType" or "Label" as written in x:TypeArguments.
        static ITypeSymbol ResolveTypeReference(Compilation compilation, XElement scope, string qualifiedName)
        {
            int colon = qualifiedName.IndexOf(':');
            var xmlns = colon < 0 ? scope.GetDefaultNamespace() : scope.GetNamespaceOfPrefix(qualifiedName.Substring(0, colon));
            if (xmlns == null)
                return null;
            return ResolveType(compilation, scope, xmlns + qualifiedName.Substring(colon + 1), null);
        }

        static IEnumerable<string> ClrNamespaces(XName name)
        {
            var xmlns = name.NamespaceName;
            if (xmlns == FormsNs)
                return new[] { "Xamarin.Forms", "Xamarin.Forms.Xaml" };
            if (xmlns == XamlNs)
                return XamlSystemTypes.Contains(name.LocalName) ? new[] { "System" } : new string[0];
            if (xmlns.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                var clrNs = xmlns.Substring("clr-namespace:".Length);
                int semi = clrNs.IndexOf(';');
                return new[] { (semi < 0 ? clrNs : clrNs.Substring(0, semi)).Trim() };
            }
            return new string[0];
        }

        static string FieldModifier(string value)
        {
            switch ((value ?? "").Trim().ToLowerInvariant())
            {
                case "public": return "public";
                case "internal":
                case "notpublic": return "internal";
                case "protected": return "protected";
                default: return "private";
            }
        }

        static string TypeName(ITypeSymbol type) => type.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat);

        static string Verbatim(string s) => "@\"" + s.Replace("\"", "\"\"") + "\"";

        // The XAML's path relative to the project directory, with forward slashes ("../" when outside it).
        static string RelativePath(string projectDir, string path)
        {
            if (projectDir == null)
                return System.IO.Path.GetFileName(path);
            var seps = new[] { '/', '\\' };
            var dir = projectDir.Split(seps, StringSplitOptions.RemoveEmptyEntries);
            var file = path.Split(seps, StringSplitOptions.RemoveEmptyEntries);
            int common = 0;
            while (common < dir.Length && common < file.Length - 1 && dir[common] == file[common])
                common++;
            return string.Join("/", Enumerable.Repeat("..", dir.Length - common).Concat(file.Skip(common)));
        }

        static Location At(string path, int line, int column)
        {
            var pos = new LinePosition(Math.Max(line - 1, 0), Math.Max(column - 1, 0));
            return Location.Create(path, default(TextSpan), new LinePositionSpan(pos, pos));
        }
    }
}
