// Stand-in for Silverlight's System.IO.IsolatedStorage.IsolatedStorageSettings: a dictionary kept in
// a file of .NET's real IsolatedStorageFile user store, read on first use and written on Save() (and
// when the app closes). Values are kept with their type name, so bool, int, long and string come back
// as they went in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__ApplicationSettings";
        private static IsolatedStorageSettings _applicationSettings;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        private IsolatedStorageSettings()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(FileName)) return;
                using (var stream = store.OpenFile(FileName, FileMode.Open))
                {
                    foreach (var item in XDocument.Load(stream).Root.Elements("item"))
                    {
                        Type type = Type.GetType((string)item.Attribute("type"));
                        _values[(string)item.Attribute("key")] = Convert.ChangeType(item.Value, type, CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return _applicationSettings ?? (_applicationSettings = new IsolatedStorageSettings()); }
        }

        public object this[string key]
        {
            get { return _values[key]; }
            set { _values[key] = value; }
        }

        public void Add(string key, object value)
        {
            _values.Add(key, value);
        }

        public bool Contains(string key)
        {
            return _values.ContainsKey(key);
        }

        public void Save()
        {
            var root = new XElement("settings", _values.Where(pair => pair.Value != null).Select(pair =>
                new XElement("item", new XAttribute("key", pair.Key), new XAttribute("type", pair.Value.GetType().FullName),
                    Convert.ToString(pair.Value, CultureInfo.InvariantCulture))));
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var stream = store.CreateFile(FileName))
            {
                new XDocument(root).Save(stream);
            }
        }

        /// <summary>Forgets what was read, so the next use reads the file again (a new app start).</summary>
        internal static void Unload()
        {
            _applicationSettings = null;
        }
    }
}
