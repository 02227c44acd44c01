using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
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

        /// <summary>A new player's phone on the game page of a mode's level, as the menus reach it.</summary>
        public static PhoneSession StartGame(string mode, string level, params (string Key, object Value)[] stored)
        {
            return Launch(stored).Run("tap BtnGameModes", "tap " + mode, "tap " + level, "tap BtnStartGame");
        }

        /// <summary>How many drawings of the shown frame name the texture.</summary>
        public int Drawn(string texture)
        {
            return Screen.Split('\n').Count(line => line.Contains("texture " + texture));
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
