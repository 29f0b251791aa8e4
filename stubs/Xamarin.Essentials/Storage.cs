// Stand-in for Xamarin.Essentials' storage on the device: Preferences, SecureStorage and the
// app's data folder, kept as JSON files in that folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        // Tests and tries point APP_DATA_DIR at a folder of their own to start clean.
        public static string AppDataDirectory
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("APP_DATA_DIR");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NORDALIO");
                }

                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }

    internal class KeyValueFile
    {
        private readonly string _name;

        public KeyValueFile(string name)
        {
            _name = name;
        }

        private string FilePath => Path.Combine(FileSystem.AppDataDirectory, _name);

        // Read on every call, so a new process (or a new data folder) sees what is on disk.
        public Dictionary<string, string> Read()
        {
            return File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        public void Write(string key, string value)
        {
            var values = Read();
            if (value == null)
            {
                values.Remove(key);
            }
            else
            {
                values[key] = value;
            }

            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
        }
    }

    public static class Preferences
    {
        private static readonly KeyValueFile _file = new KeyValueFile("preferences.json");

        private static T Get<T>(string key, T defaultValue)
        {
            return _file.Read().TryGetValue(key, out var text) ? JsonConvert.DeserializeObject<T>(text) : defaultValue;
        }

        private static void Set<T>(string key, T value)
        {
            _file.Write(key, value == null ? null : JsonConvert.SerializeObject(value));
        }

        public static string Get(string key, string defaultValue) => Get<string>(key, defaultValue);
        public static bool Get(string key, bool defaultValue) => Get<bool>(key, defaultValue);
        public static int Get(string key, int defaultValue) => Get<int>(key, defaultValue);
        public static long Get(string key, long defaultValue) => Get<long>(key, defaultValue);
        public static void Set(string key, string value) => Set<string>(key, value);
        public static void Set(string key, bool value) => Set<bool>(key, value);
        public static void Set(string key, int value) => Set<int>(key, value);
        public static void Set(string key, long value) => Set<long>(key, value);
    }

    public static class SecureStorage
    {
        private static readonly KeyValueFile _file = new KeyValueFile("securestorage.json");

        public static Task<string> GetAsync(string key)
        {
            return Task.FromResult(_file.Read().TryGetValue(key, out var value) ? value : null);
        }

        public static Task SetAsync(string key, string value)
        {
            // A null value removes the key in this stub, whereas Xamarin.Essentials'
            // SecureStorage.SetAsync throws ArgumentNullException for a null value; an empty or
            // blank key also goes through here, where Essentials throws.
            _file.Write(key, value);
            return Task.CompletedTask;
        }
    }
}
