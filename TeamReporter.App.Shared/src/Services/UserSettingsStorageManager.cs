/*
 * Keeps key-value settings in memory and mirrors them to user_settings.json in the local files
 * folder. Each key is stored with the current user name and an underscore in front, so a user sees
 * only their own entries. Every operation does nothing, or returns the default, while no user is
 * authenticated. Any add or remove on the collection raises CollectionChanged, which rewrites the
 * whole file. RestoreUserSettings must run before reads can see values saved earlier.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

using Autofac;
using System.Collections.Specialized;

namespace TeamReporter.App.Shared.Services
{
    public class UserSettingsStorageManager
    {
        public static string UserSettingsFileName => "user_settings.json";

        public static UserSettingsStorageManager Current { get; private set; } = new UserSettingsStorageManager();

        private ObservableCollection<UserSettings> Settings { get; set; } = new ObservableCollection<UserSettings>();

        private UserSettingsStorageManager()
        {
            Settings.CollectionChanged += SaveUserSettings;
        }

        public void AddSetting(string key, string value)
        {
            if (UserManager.Current.IsAuthenticated)
            {
                // Replacing a value is a remove followed by an add, so the file is rewritten twice
                // for one update.
                if (Settings.Any(s => s.Key == UserManager.Current.UserName + "_"  + key))
                {
                    RemoveSettings(key);
                }

                Settings.Add(new UserSettings
                {
                    Key = UserManager.Current.UserName + "_" + key,
                    Value = value
                });
            }
        }
        
        public string GetSetting(string key, string defaultValue = null)
        {
            if (UserManager.Current.IsAuthenticated)
            {
                // For user "u1" and key "theme", the stored key looked up is "u1_theme".
                return Settings.FirstOrDefault(s => s.Key == UserManager.Current.UserName + "_" + key)?.Value ?? defaultValue;
            }
            return defaultValue;
        }

        public void RemoveSettings(string key)
        {
            if (UserManager.Current.IsAuthenticated)
            {
                if (Settings.Any(s => s.Key == UserManager.Current.UserName + "_" + key))
                {
                    Settings.Remove(Settings.First(s => s.Key == UserManager.Current.UserName + "_" + key));
                }
            }
        }

        public bool RestoreUserSettings()
        {
            try
            {
                var path = App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(UserSettingsFileName);

                if (!File.Exists(path))
                {
                    return false;
                }

                using (StreamReader file = new StreamReader(path, true))
                {
                    // Only the first line is read, which matches the save: it writes the JSON
                    // array on a single line without indentation.
                    var settingsString = file.ReadLine();

                    var settings = JsonConvert.DeserializeObject<IEnumerable<UserSettings>>(settingsString);

                    // The handler moves from the old collection to the new one so that later
                    // changes keep saving. Assigning the property raises no event, so restoring
                    // does not write the file back.
                    Settings.CollectionChanged -= SaveUserSettings;
                    Settings = new ObservableCollection<UserSettings>(settings);
                    Settings.CollectionChanged += SaveUserSettings;

                    return true;
                }
            }
            catch (Exception e)
            {
                return false;
            }
        }

        private void SaveUserSettings(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                var settingsToSave = Settings.ToArray();
                var path = App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(UserSettingsFileName);

                if (File.Exists(path))
                {
                    // File.OpenWrite does not truncate, so deleting the file first keeps leftover
                    // bytes of a longer older file from trailing the new JSON.
                    File.Delete(path);
                }

                using (StreamWriter outputFile = new StreamWriter(File.OpenWrite(path)))
                {
                    string serializedSettings = JsonConvert.SerializeObject(settingsToSave);

                    outputFile.Write(serializedSettings);
                }
            }
            catch (Exception ex)
            {
            }
        }

        public class UserSettings
        {
            public string Key { get; set; }

            public string Value { get; set; }
        }
    }
}
