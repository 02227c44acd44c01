// Stand-in for Silverlight's XAML parser behind Application.LoadComponent: reads the embedded XAML
// with System.Xml.Linq and builds the elements. Element -> instance (default xmlns ->
// System.Windows.Controls, Application -> System.Windows, clr-namespace:N -> N); x:Name -> FindName;
// an attribute naming an event -> the component's handler; an attribute naming a property the type
// has -> set, converted; {StaticResource k}; {Binding Source={StaticResource k}, Path=P, Mode=TwoWay};
// {Binding P} in an item template. Layout, styles and attached properties are ignored.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        private const string PresentationNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>Loads the XAML at the address onto the component (InitializeComponent's call).</summary>
        public static void Load(object component, Uri resourceLocator)
        {
            XElement root = ReadXaml(resourceLocator);
            if (root == null) throw new IOException("No XAML resource at " + resourceLocator.OriginalString);
            var element = component as FrameworkElement;
            if (element != null) element.NameScope = new Dictionary<string, object>();
            Apply(component, root, component, null);
        }

        /// <summary>The x:Class type of the XAML at a navigation address, or null when there is none.</summary>
        public static Type FindComponentType(Uri uri)
        {
            Assembly assembly;
            XElement root = ReadXaml(uri, out assembly);
            if (root == null) return null;
            string className = (string)root.Attribute(X + "Class");
            return className == null ? null : assembly.GetType(className);
        }

        /// <summary>One copy of an item template, its DataContext the item, its events wired to the page.</summary>
        public static UIElement CreateFromTemplate(DataTemplate template, object item)
        {
            var element = (UIElement)Create(template.Xaml, template.Component, item);
            var frameworkElement = element as FrameworkElement;
            if (frameworkElement != null) frameworkElement.DataContext = item;
            return element;
        }

        private static XElement ReadXaml(Uri uri)
        {
            Assembly assembly;
            return ReadXaml(uri, out assembly);
        }

        /// <summary>"/Assembly;component/Path.xaml" or "/Path.xaml?query" (the app's own assembly).</summary>
        private static XElement ReadXaml(Uri uri, out Assembly assembly)
        {
            string path = uri.OriginalString;
            int query = path.IndexOf('?');
            if (query >= 0) path = path.Substring(0, query);
            if (!path.StartsWith("/")) path = "/" + path;

            assembly = Application.Current == null ? Assembly.GetEntryAssembly() : Application.Current.GetType().Assembly;
            int component = path.IndexOf(";component/", StringComparison.Ordinal);
            if (component >= 0)
            {
                string assemblyName = path.Substring(1, component - 1);
                path = path.Substring(component + ";component".Length);
                assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
                if (assembly == null)
                {
                    try { assembly = Assembly.Load(assemblyName); }
                    catch (IOException) { return null; }
                }
            }

            using (Stream stream = assembly.GetManifestResourceStream(path))
            {
                return stream == null ? null : XDocument.Load(stream).Root;
            }
        }

        private static object Create(XElement xaml, object component, object dataContext)
        {
            Type type = ResolveType(xaml.Name, component);
            if (type == null) throw new InvalidOperationException("Unknown XAML element " + xaml.Name);
            object instance = Activator.CreateInstance(type);
            Apply(instance, xaml, component, dataContext);
            return instance;
        }

        private static Type ResolveType(XName name, object component)
        {
            string ns = name.NamespaceName;
            string clrNamespace;
            if (ns == PresentationNamespace)
            {
                clrNamespace = name.LocalName == "Application" ? "System.Windows" : "System.Windows.Controls";
            }
            else if (ns.StartsWith("clr-namespace:"))
            {
                clrNamespace = ns.Substring("clr-namespace:".Length).Split(';')[0];
            }
            else
            {
                return null;
            }

            string fullName = clrNamespace + "." + name.LocalName;
            var assemblies = new[] { typeof(XamlLoader).Assembly, component.GetType().Assembly }
                .Concat(AppDomain.CurrentDomain.GetAssemblies());
            return assemblies.Select(assembly => assembly.GetType(fullName)).FirstOrDefault(type => type != null);
        }

        private static void Apply(object instance, XElement xaml, object component, object dataContext)
        {
            foreach (XAttribute attribute in xaml.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || attribute.Name == X + "Class" || attribute.Name == X + "Key") continue;
                if (attribute.Name == X + "Name")
                {
                    var named = instance as FrameworkElement;
                    if (named != null) named.Name = attribute.Value;
                    var scope = (component as FrameworkElement)?.NameScope;
                    if (scope != null) scope[attribute.Value] = instance;
                    continue;
                }
                if (attribute.Name.LocalName.Contains(".")) continue;
                SetMember(instance, attribute.Name.LocalName, attribute.Value, component, dataContext);
            }

            foreach (XElement child in xaml.Elements())
            {
                string localName = child.Name.LocalName;
                int dot = localName.IndexOf('.');
                if (dot >= 0)
                {
                    ApplyPropertyElement(instance, localName.Substring(dot + 1), child, component, dataContext);
                    continue;
                }
                AddChild(instance, Create(child, component, dataContext));
            }
        }

        private static void ApplyPropertyElement(object instance, string property, XElement xaml, object component, object dataContext)
        {
            switch (property)
            {
                case "Resources":
                    var resources = instance is Application ? ((Application)instance).Resources : (instance as FrameworkElement)?.Resources;
                    if (resources == null) return;
                    foreach (XElement child in xaml.Elements())
                    {
                        string key = (string)child.Attribute(X + "Key");
                        if (key != null) resources[key] = Create(child, component, dataContext);
                    }
                    break;
                case "ApplicationLifetimeObjects":
                    foreach (XElement child in xaml.Elements())
                    {
                        ((Application)instance).ApplicationLifetimeObjects.Add(Create(child, component, dataContext));
                    }
                    break;
                case "ItemTemplate":
                    var itemsControl = instance as ItemsControl;
                    XElement template = xaml.Elements().FirstOrDefault();
                    if (itemsControl != null && template != null)
                    {
                        itemsControl.ItemTemplate = new DataTemplate { Xaml = template.Elements().FirstOrDefault(), Component = component };
                    }
                    break;
            }
        }

        private static void AddChild(object parent, object child)
        {
            if (parent is Panel) ((Panel)parent).Children.Add((UIElement)child);
            else if (parent is ItemsControl) ((ItemsControl)parent).Items.Add(child);
            else if (parent is ContentControl) ((ContentControl)parent).Content = child;
            else if (parent is UserControl) ((UserControl)parent).Content = (UIElement)child;
        }

        private static void SetMember(object instance, string name, string value, object component, object dataContext)
        {
            Type type = instance.GetType();
            EventInfo eventInfo = type.GetEvent(name);
            if (eventInfo != null)
            {
                MethodInfo handler = component.GetType().GetMethod(value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A handler name with no matching method is skipped silently, whereas
                // Silverlight's parser fails the load.
                if (handler != null) eventInfo.AddEventHandler(instance, Delegate.CreateDelegate(eventInfo.EventHandlerType, component, handler));
                return;
            }

            PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            // Unknown or read-only attributes are ignored, and so are a missing resource and a
            // value that fails to convert below; in each case Silverlight's parser throws a
            // XamlParseException.
            if (property == null || property.SetMethod == null || !property.SetMethod.IsPublic) return;

            object converted;
            string trimmed = value.Trim();
            if (trimmed.StartsWith("{StaticResource"))
            {
                converted = FindResource(trimmed, component);
                if (converted == null || !property.PropertyType.IsInstanceOfType(converted)) return;
            }
            else if (trimmed.StartsWith("{Binding"))
            {
                Bind(instance, property, trimmed, component, dataContext);
                return;
            }
            else if (!TryConvert(value, property.PropertyType, out converted))
            {
                return;
            }
            property.SetValue(instance, converted);
        }

        /// <summary>The resource that "{StaticResource k}" names, on the component or the application.</summary>
        private static object FindResource(string staticResource, object component)
        {
            string key = staticResource.Substring("{StaticResource".Length).TrimEnd('}').Trim();
            object found = (component as FrameworkElement)?.Resources[key];
            if (found == null && Application.Current != null) found = Application.Current.Resources[key];
            return found;
        }

        /// <summary>{Binding P} reads P from the item; {Binding Source={StaticResource k}, Path=P, Mode=TwoWay}
        /// reads P from the resource and writes the control's changes back.</summary>
        private static void Bind(object instance, PropertyInfo property, string binding, object component, object dataContext)
        {
            string body = binding.Substring("{Binding".Length, binding.Length - "{Binding".Length - 1).Trim();
            object source = dataContext;
            string path = null;
            bool twoWay = false;
            foreach (string part in SplitBinding(body))
            {
                int equals = part.IndexOf('=');
                if (equals < 0) { path = part.Trim(); continue; }
                string key = part.Substring(0, equals).Trim();
                string setting = part.Substring(equals + 1).Trim();
                if (key == "Path") path = setting;
                else if (key == "Mode") twoWay = setting == "TwoWay";
                else if (key == "Source" && setting.StartsWith("{StaticResource"))
                    source = FindResource(setting, component);
            }
            // {Binding} with no path binds to nothing here, while Silverlight binds to the
            // DataContext itself; dataContext is null outside an item template, so a binding
            // without Source is dropped instead of using an inherited DataContext.
            if (source == null || string.IsNullOrEmpty(path)) return;

            PropertyInfo sourceProperty = source.GetType().GetProperty(path);
            if (sourceProperty == null) return;
            object converted;
            // The source is read once, so changes it reports through INotifyPropertyChanged never
            // reach the control, unlike a Silverlight binding.
            object value = sourceProperty.GetValue(source);
            if (TryConvert(value, property.PropertyType, out converted)) property.SetValue(instance, converted);

            var element = instance as FrameworkElement;
            if (twoWay && element != null && sourceProperty.SetMethod != null)
            {
                // The source is written back on every ValueChanged, so a TextBox pushes each
                // keystroke, whereas Silverlight's TwoWay TextBox.Text updates its source when the
                // box loses focus.
                element.ValueChanged += changed =>
                {
                    object back;
                    if (changed == property.Name && TryConvert(property.GetValue(instance), sourceProperty.PropertyType, out back))
                        sourceProperty.SetValue(source, back);
                };
            }
        }

        private static IEnumerable<string> SplitBinding(string body)
        {
            int depth = 0, start = 0;
            for (int i = 0; i < body.Length; i++)
            {
                if (body[i] == '{') depth++;
                else if (body[i] == '}') depth--;
                else if (body[i] == ',' && depth == 0)
                {
                    yield return body.Substring(start, i - start);
                    start = i + 1;
                }
            }
            if (start < body.Length) yield return body.Substring(start);
        }

        private static bool TryConvert(object value, Type target, out object converted)
        {
            converted = null;
            Type underlying = Nullable.GetUnderlyingType(target) ?? target;
            if (value == null) return !underlying.IsValueType || underlying != target;
            if (target.IsInstanceOfType(value)) { converted = value; return true; }

            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            try
            {
                // There is no brush conversion, so a colour name on Background fails here and the
                // attribute is dropped, whereas Silverlight makes a SolidColorBrush from it.
                if (underlying.IsEnum) converted = Enum.Parse(underlying, text, true);
                else if (underlying == typeof(Thickness)) converted = ParseThickness(text);
                else if (underlying == typeof(Uri)) converted = new Uri(text, UriKind.RelativeOrAbsolute);
                else if (typeof(ImageSource).IsAssignableFrom(underlying)) converted = new BitmapImage(new Uri(text, UriKind.RelativeOrAbsolute));
                else if (underlying == typeof(object) || underlying == typeof(string)) converted = text;
                else if (typeof(IConvertible).IsAssignableFrom(underlying)) converted = Convert.ChangeType(text, underlying, CultureInfo.InvariantCulture);
                else return false;
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private static Thickness ParseThickness(string text)
        {
            double[] parts = text.Split(',').Select(part => double.Parse(part, CultureInfo.InvariantCulture)).ToArray();
            return parts.Length == 4 ? new Thickness(parts[0], parts[1], parts[2], parts[3])
                : parts.Length == 2 ? new Thickness(parts[0], parts[1], parts[0], parts[1])
                : new Thickness(parts[0]);
        }
    }
}
