/*
 * Static helpers for the phone app: set application bar button and menu texts by index, decide
 * from the current culture whether ads apply, store and read typed values in isolated storage
 * settings, and exit the application.
 */
using System;
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Windows;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework;

namespace Cylaza.Phone.Commons
{
    public static class PhoneAppHelper
    {
        /// <summary>
        /// An index at or beyond the button count throws; an item that is not an
        /// ApplicationBarIconButton is skipped without error.
        /// </summary>
        public static void SetAppBarBtnText(IApplicationBar bar, int buttonIndex, string text)
        {
            if (bar == null)
                throw new ArgumentNullException("bar");

            if (buttonIndex >= bar.Buttons.Count)
                throw new ArgumentOutOfRangeException("buttonIndex");

            var btn = bar.Buttons[buttonIndex] as ApplicationBarIconButton;

            if (btn != null) btn.Text = text;
        }

        public static void SetAppBarMenuText(IApplicationBar bar, int menuIndex, string text)
        {
            if (bar == null)
                throw new ArgumentNullException("bar");

            if (menuIndex >= bar.MenuItems.Count)
                throw new ArgumentOutOfRangeException("menuIndex");

            var menu = bar.MenuItems[menuIndex] as ApplicationBarMenuItem;

            if (menu != null) menu.Text = text;
        }

        /// <summary>
        /// Matches the exact culture name: de-DE gives true, while de-AT or a neutral name such as
        /// de gives false.
        /// </summary>
        public static bool CheckCultureForAdEnabledCountry()
        {
            string cultureValue = CultureInfo.CurrentCulture.Name;
            bool isAdEnabled = false;

            switch (cultureValue)
            {
                case "en-US":
                case "en-GB":
                case "en-CA":
                case "de-DE":
                case "de-CH":
                case "fr-FR":
                case "fr-CA":
                case "fr-CH":
                case "it-CH":
                    isAdEnabled = true;
                    break;
                default:
                    isAdEnabled = false;
                    break;
            }

            return isAdEnabled;
        }

        /// <summary>
        /// The indexer adds or replaces the key, and Save writes the settings to storage at once.
        /// </summary>
        public static void SaveToIsoStore(string key, object value)
        {
            IsolatedStorageSettings.ApplicationSettings[key] = value;
            IsolatedStorageSettings.ApplicationSettings.Save();
        }

        /// <summary>
        /// The stored value is cast directly, so it must already be of type T (an int stored cannot
        /// be read as long); a missing key returns defaultValue cast to T.
        /// </summary>
        public static T GetFromIsoStore<T>(string key, object defaultValue = null)
        {
            if (IsolatedStorageSettings.ApplicationSettings.Contains(key))
            {
                return (T)IsolatedStorageSettings.ApplicationSettings[key];                
            }

            return (T)defaultValue;
        }

        /// <summary>
        /// Calls Exit on a new XNA Game instance to end the application.
        /// </summary>
        public static void ExitApp()
        {
            var game = new Game();

            game.Exit();
        }
    }
}
