// Stand-in for the phone's part around the app: it builds App, starts the lifetime objects, raises
// Launching, navigates to /MainPage.xaml and then carries out the user's commands (tap, type, back,
// tilt, shake, wait, answer, browse, screen, quit), printing what the phone shows or does. Tests
// drive the same host in-process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using PhoneStandIn;

namespace PhoneHost
{
    public sealed class Host
    {
        public Host(TextWriter output)
        {
            StandInPhone.Reset();
            StandInPhone.Output = output;
            TouchPanel.Clear();
            SpriteBatch.ClearFrames();
            IsolatedStorageSettings.Unload();
        }

        public bool IsClosed
        {
            get { return StandInPhone.IsClosed; }
        }

        public PhoneApplicationFrame Frame
        {
            get { return PhoneApplicationFrame.Main; }
        }

        public PhoneApplicationPage Page
        {
            get { return Frame == null ? null : Frame.Content as PhoneApplicationPage; }
        }

        /// <summary>Launches the app on the main menu.</summary>
        public void Start()
        {
            StandInPhone.Dispatch(() =>
            {
                var app = new cylaza.Phone.RoosterShooter.App();
                app.StartServices();
                PhoneApplicationService.Current.RaiseLaunching();
                Frame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            });
            StandInPhone.RunPending();
        }

        public void Close()
        {
            StandInPhone.Close();
        }

        /// <summary>Carries out one command line.</summary>
        public void Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || IsClosed) return;
            string argument = words.Length > 1 ? words[1].Trim() : null;
            switch (words[0])
            {
                case "tap":
                    if (argument == null) TapGameScreen();
                    else Tap(argument);
                    break;
                case "type":
                    Type(argument ?? string.Empty);
                    break;
                case "back":
                    StandInPhone.Dispatch(Frame.PressBack);
                    break;
                case "tilt":
                    float[] tilt = (argument ?? string.Empty).Split(' ').Select(part => float.Parse(part, CultureInfo.InvariantCulture)).ToArray();
                    StandInPhone.Tilt = new Vector3(tilt[0], tilt[1], tilt[2]);
                    break;
                case "shake":
                    Shake();
                    break;
                case "wait":
                    StandInPhone.Advance(TimeSpan.FromSeconds(double.Parse(argument, CultureInfo.InvariantCulture)));
                    break;
                case "answer":
                    StandInPhone.CancelNextMessageBox = argument == "cancel";
                    break;
                case "browse":
                    var browser = WebBrowser.LastShown;
                    if (browser == null) StandInPhone.Print("no browser is shown");
                    else StandInPhone.Dispatch(() => browser.Arrive(new Uri(argument)));
                    break;
                case "screen":
                    StandInPhone.Print(Screen());
                    break;
                case "quit":
                    Close();
                    break;
                default:
                    StandInPhone.Print("unknown command: " + words[0]);
                    break;
            }
            StandInPhone.RunPending();
        }

        /// <summary>Taps the first visible, enabled element whose x:Name, Tag or shown text is the name.</summary>
        private void Tap(string name)
        {
            var target = Visible(Page).Select(element => Tappable(element, name)).FirstOrDefault(element => element != null);
            if (target == null)
            {
                StandInPhone.Print("nothing to tap: " + name);
                return;
            }
            StandInPhone.Dispatch(target.OnClick);
        }

        private static ButtonBase Tappable(UIElement element, string name)
        {
            var frameworkElement = element as FrameworkElement;
            if (frameworkElement == null) return null;
            bool matches = frameworkElement.Name == name || Convert.ToString(frameworkElement.Tag) == name || ShownText(element) == name;
            if (!matches) return null;
            for (DependencyObject candidate = element; candidate != null; candidate = (candidate as FrameworkElement)?.Parent)
            {
                var button = candidate as ButtonBase;
                if (button != null) return button.IsEnabled ? button : null;
            }
            return null;
        }

        /// <summary>The game screen: a TouchPanel tap, taken up by the next frame.</summary>
        private void TapGameScreen()
        {
            if (!TouchPanel.QueueTap()) StandInPhone.Print("the screen takes no taps here");
            else StandInPhone.Advance(StandInPhone.FrameTime);
        }

        private void Type(string argument)
        {
            string[] parts = argument.Split(new[] { ' ' }, 2);
            var box = Visible(Page).OfType<TextBox>().FirstOrDefault(element => element.Name == parts[0]);
            if (box == null) StandInPhone.Print("no text box: " + parts[0]);
            else box.Text = parts.Length > 1 ? parts[1] : string.Empty;
        }

        /// <summary>Strong accelerations along Z, changing direction, then the held tilt again.</summary>
        private static void Shake()
        {
            Vector3 held = StandInPhone.Tilt;
            for (int i = 0; i < 4; i++)
            {
                StandInPhone.Tilt = new Vector3(held.X, held.Y, i % 2 == 0 ? 2f : -2f);
                StandInPhone.Advance(StandInPhone.FrameTime);
            }
            StandInPhone.Tilt = held;
        }

        /// <summary>The page shown, its visible elements with name and text, and while a game runs
        /// the last frame's drawings.</summary>
        public string Screen()
        {
            var text = new StringWriter();
            if (Page == null)
            {
                text.Write("no page");
                return text.ToString();
            }
            text.WriteLine("page " + Page.GetType().Name);
            foreach (var element in Visible(Page).Skip(1))
            {
                var frameworkElement = element as FrameworkElement;
                string shown = ShownText(element);
                string name = frameworkElement == null ? null : frameworkElement.Name;
                var control = element as Control;
                if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(shown) && frameworkElement?.Tag == null && control == null) continue;
                var toggle = element as ToggleButton;
                text.WriteLine("  " + element.GetType().Name
                    + (string.IsNullOrEmpty(name) ? string.Empty : " " + name)
                    + (frameworkElement?.Tag == null ? string.Empty : " tag=" + frameworkElement.Tag)
                    + (toggle == null ? string.Empty : toggle.IsChecked == true ? " [x]" : " [ ]")
                    + (string.IsNullOrEmpty(shown) ? string.Empty : " \"" + shown + "\"")
                    + (control != null && !control.IsEnabled ? " (disabled)" : string.Empty));
            }
            if (StandInPhone.GameIsRunning)
            {
                text.WriteLine("frame");
                foreach (string drawing in SpriteBatch.LastFrame) text.WriteLine("  " + drawing);
            }
            return text.ToString().TrimEnd();
        }

        private static string ShownText(UIElement element)
        {
            if (element is TextBlock) return ((TextBlock)element).Text;
            if (element is TextBox) return ((TextBox)element).Text;
            if (element is ContentControl) return ((ContentControl)element).Content as string;
            if (element is Image && ((Image)element).Source != null) return ((Image)element).Source.ToString();
            return null;
        }

        /// <summary>The element and every visible element below it, depth first.</summary>
        public static IEnumerable<UIElement> Visible(UIElement root)
        {
            if (root == null || root.Visibility != Visibility.Visible) yield break;
            yield return root;
            foreach (var child in root.LogicalChildren)
            {
                foreach (var element in Visible(child)) yield return element;
            }
        }
    }
}
