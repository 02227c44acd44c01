// Stand-in for Silverlight's System.Windows.Controls: the controls the pages use, holding their
// values and children. A button's click, a check box's toggle and a text box's text are what the
// host's tap and type commands reach; a tapped hyperlink with an address prints that the phone's
// browser opened at it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Xml.Linq;
using PhoneStandIn;

namespace System.Windows.Controls
{
    public enum Orientation
    {
        Vertical,
        Horizontal
    }

    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
        public Brush Background { get; set; }
        public Brush Foreground { get; set; }
        public Thickness BorderThickness { get; set; }
        public double FontSize { get; set; }
        public HorizontalAlignment HorizontalContentAlignment { get; set; }
    }

    public class ContentControl : Control
    {
        private object _content;

        public object Content
        {
            get { return _content; }
            set
            {
                _content = value;
                Adopt(value);
            }
        }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get
            {
                var element = Content as UIElement;
                if (element != null) yield return element;
            }
        }
    }

    public abstract class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        /// <summary>The host's tap.</summary>
        internal virtual void OnClick()
        {
            var handler = Click;
            if (handler != null) handler(this, new RoutedEventArgs { OriginalSource = this });
        }
    }

    public class Button : ButtonBase
    {
    }

    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }
        public string TargetName { get; set; }

        internal override void OnClick()
        {
            base.OnClick();
            // TargetName is ignored, and every address, relative ones too, is reported as a
            // browser launch; on the phone a relative NavigateUri navigates the app's frame
            // instead.
            if (NavigateUri != null) StandInPhone.Print("browser: " + NavigateUri.OriginalString);
        }
    }

    public class ToggleButton : ButtonBase
    {
        private bool? _isChecked = false;

        public bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Checked or Unchecked is raised on every assignment, even an unchanged value, and
                // null raises Unchecked; Silverlight raises them only on a change and raises
                // Indeterminate for null.
                _isChecked = value;
                OnValueChanged("IsChecked");
                var handler = value == true ? Checked : Unchecked;
                if (handler != null) handler(this, new RoutedEventArgs { OriginalSource = this });
            }
        }

        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        internal override void OnClick()
        {
            // A null state becomes true here, while Silverlight's toggle takes null to false.
            IsChecked = IsChecked != true;
            base.OnClick();
        }
    }

    public class CheckBox : ToggleButton
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = string.Empty;
        public TextWrapping TextWrapping { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public double FontSize { get; set; }
    }

    public class TextBox : Control
    {
        private string _text = string.Empty;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnValueChanged("Text");
            }
        }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
        public Stretch Stretch { get; set; }
    }

    public class UIElementCollection : Collection<UIElement>
    {
        private readonly FrameworkElement _owner;

        internal UIElementCollection(FrameworkElement owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            _owner.Adopt(item);
            base.InsertItem(index, item);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; private set; }

        public Brush Background { get; set; }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return Children; }
        }
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class Grid : Panel
    {
    }

    public class Canvas : Panel
    {
    }

    public class ScrollViewer : ContentControl
    {
    }

    public class UserControl : Control
    {
        private UIElement _content;

        public UIElement Content
        {
            get { return _content; }
            set
            {
                _content = value;
                Adopt(value);
            }
        }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get
            {
                if (Content != null) yield return Content;
            }
        }
    }

    /// <summary>Keeps its XAML; ItemsControl makes one copy per item.</summary>
    public class DataTemplate
    {
        internal XElement Xaml;
        internal object Component;
    }

    public class ItemsControl : Control
    {
        private IEnumerable _itemsSource;
        private readonly List<UIElement> _generated = new List<UIElement>();

        public ItemsControl()
        {
            Items = new ObservableCollection<object>();
        }

        public ObservableCollection<object> Items { get; private set; }

        public DataTemplate ItemTemplate { get; set; }

        /// <summary>Setting it makes one copy of the item template per item, DataContext = the item.</summary>
        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                // The items are generated only here, so later changes to an observable source, or
                // a template set afterwards, are not picked up as in Silverlight; Silverlight also
                // rejects ItemsSource while Items holds elements, which this allows.
                _itemsSource = value;
                _generated.Clear();
                if (value == null) return;
                foreach (object item in value)
                {
                    var element = ItemTemplate != null
                        ? XamlLoader.CreateFromTemplate(ItemTemplate, item)
                        : new TextBlock { Text = Convert.ToString(item), DataContext = item };
                    Adopt(element);
                    _generated.Add(element);
                }
            }
        }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return Items.OfType<UIElement>().Concat(_generated); }
        }
    }

    public class ListBox : ItemsControl
    {
    }

    /// <summary>Silverlight's navigable page.</summary>
    public class Page : UserControl
    {
        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; internal set; } = new NavigationContext();

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        protected virtual void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
        }

        internal void RaiseNavigatedTo(NavigationEventArgs e)
        {
            OnNavigatedTo(e);
        }

        internal void RaiseNavigatedFrom(NavigationEventArgs e)
        {
            OnNavigatedFrom(e);
        }

        internal void RaiseNavigatingFrom(NavigatingCancelEventArgs e)
        {
            OnNavigatingFrom(e);
        }
    }

    public class Frame : ContentControl
    {
    }
}
