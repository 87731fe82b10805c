// Stand-in for Xam.Plugins.Settings (not served here): the app's settings, kept as JSON in
// StandIns.PhoneState.DataFolder/settings.json so that a later start of the app reads them back.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;
using StandIns;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue);
        bool AddOrUpdateValue<T>(string key, T value);
        bool Contains(string key);
        void Remove(string key);
        void Clear();
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new SettingsImplementation();
    }

    public class SettingsImplementation : ISettings
    {
        const string File = "settings.json";
        static readonly object Lock = new object();

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            lock (Lock)
                return PhoneState.Load<Dictionary<string, JToken>>(File).TryGetValue(key, out var value) && value.Type != JTokenType.Null ? value.ToObject<T>() : defaultValue;
        }

        /// <summary>Stores the value under key; a null value removes the key.</summary>
        public bool AddOrUpdateValue<T>(string key, T value)
        {
            if (value == null)
            {
                Remove(key);
                return true;
            }
            // Any value Json.NET can serialize is stored, where the plugin's platform stores
            // accept only basic types.
            return Change(all => all[key] = JToken.FromObject(value));
        }

        public bool Contains(string key) => PhoneState.Load<Dictionary<string, JToken>>(File).ContainsKey(key);

        public void Remove(string key) => Change(all => all.Remove(key));

        public void Clear() => Change(all => all.Clear());

        static bool Change(System.Action<Dictionary<string, JToken>> change)
        {
            lock (Lock)
            {
                var all = PhoneState.Load<Dictionary<string, JToken>>(File);
                change(all);
                PhoneState.Save(File, all);
                return true;
            }
        }
    }
}
