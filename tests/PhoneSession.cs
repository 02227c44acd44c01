using System;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Marketplace;
using Microsoft.Xna.Framework.Media;
using PhoneHost;

namespace Tests
{
    /// <summary>The app launched on a fresh stand-in phone, driven by the host's commands.</summary>
    internal sealed class PhoneSession : IDisposable
    {
        private readonly StringWriter _output = new StringWriter();

        private PhoneSession()
        {
            Host = new Host(_output);
        }

        public Host Host { get; private set; }

        public string Printed
        {
            get { return _output.ToString(); }
        }

        public string Screen
        {
            get { return Host.Screen(); }
        }

        /// <summary>A phone whose store is empty (a new user); optional settings are stored first.</summary>
        public static PhoneSession Launch(params (string Key, object Value)[] stored)
        {
            return Launch(null, stored);
        }

        /// <summary>As Launch, with a command (such as an answer) given before the app starts.</summary>
        public static PhoneSession Launch(string firstCommand, params (string Key, object Value)[] stored)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                foreach (string file in store.GetFileNames()) store.DeleteFile(file);
            }
            IsolatedStorageSettings.Unload();
            foreach (var (key, value) in stored) IsolatedStorageSettings.ApplicationSettings[key] = value;
            IsolatedStorageSettings.ApplicationSettings.Save();
            var session = new PhoneSession();
            if (firstCommand != null) session.Host.Execute(firstCommand);
            session.Host.Start();
            return session;
        }

        public PhoneSession Run(params string[] commands)
        {
            foreach (string command in commands) Host.Execute(command);
            return this;
        }

        public void Dispose()
        {
            Host.Close();
            LicenseInformation.Trial = true;
            MediaPlayer.OtherAppPlaysMusic = false;
        }
    }
}
