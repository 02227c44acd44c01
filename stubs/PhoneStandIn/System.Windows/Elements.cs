// Stand-in for Silverlight's element base types (DependencyObject, UIElement, FrameworkElement) and
// the plain value types of System.Windows. No layout and no pixels: an element holds the values the
// code sets and its children, so the host can find, show and tap it.
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Stretch
    }

    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom,
        Stretch
    }

    public enum TextAlignment
    {
        Center,
        Left,
        Right,
        Justify
    }

    public enum TextWrapping
    {
        NoWrap,
        Wrap
    }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public class Style
    {
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class DependencyObject
    {
        public Dispatcher Dispatcher
        {
            get { return Dispatcher.Main; }
        }
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }

        public double Opacity { get; set; } = 1.0;

        /// <summary>The children the host walks to show and tap elements.</summary>
        internal virtual IEnumerable<UIElement> LogicalChildren
        {
            get { yield break; }
        }
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>Names registered by the XAML loader for FindName (set on the loaded component).</summary>
        internal Dictionary<string, object> NameScope;

        public string Name { get; set; }
        public object Tag { get; set; }
        public object DataContext { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public double MaxWidth { get; set; } = double.PositiveInfinity;
        public double ActualWidth { get; internal set; }
        public double ActualHeight { get; internal set; }
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public Style Style { get; set; }
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
        public DependencyObject Parent { get; internal set; }

        public event RoutedEventHandler Loaded;

        public event EventHandler LayoutUpdated;

        /// <summary>Raised by a control when the user changes a bindable value (two-way bindings).</summary>
        internal event Action<string> ValueChanged;

        internal void OnValueChanged(string property)
        {
            var handler = ValueChanged;
            if (handler != null) handler(property);
        }

        public object FindName(string name)
        {
            for (DependencyObject element = this; element != null; element = (element as FrameworkElement)?.Parent)
            {
                var scope = (element as FrameworkElement)?.NameScope;
                object found;
                if (scope != null && scope.TryGetValue(name, out found)) return found;
            }
            return null;
        }

        /// <summary>Makes this element the parent of a child element, so FindName walks up through it.</summary>
        internal void Adopt(object child)
        {
            var element = child as FrameworkElement;
            if (element != null) element.Parent = this;
        }

        internal void RaiseLoaded()
        {
            var handler = Loaded;
            if (handler != null) handler(this, new RoutedEventArgs { OriginalSource = this });
            var layout = LayoutUpdated;
            if (layout != null) layout(this, EventArgs.Empty);
        }
    }
}
