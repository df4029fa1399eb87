// Stand-in for the Android platform, which does not run here: only the members that App_Code calls.
// Preferences live in memory, assets are read from Assets/ beside the built assembly, dialogs are
// written to standard output, and the location providers and their fixes are what the host side set.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Locations;

namespace Android.App
{
    public class Application
    {
        public static Context Context { get; } = new Context();
    }

    public class Activity : Context
    {
        public object GetSystemService(string name)
        {
            // Any name other than the location service gives null in this stub, unlike Android,
            // which also returns its other system services.
            return name == LocationService ? new LocationManager() : null;
        }
    }

    public class AlertDialog
    {
        readonly string title, message;

        AlertDialog(string title, string message)
        {
            this.title = title;
            this.message = message;
        }

        public void Show()
        {
            Console.WriteLine(title + ": " + message);
        }

        public class Builder
        {
            string title, message;

            public Builder(Context context) { }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public AlertDialog Create() { return new AlertDialog(title, message); }
        }
    }
}

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    public interface ISharedPreferences
    {
        int GetInt(string key, int defValue);
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        bool Commit();
    }

    public class Context
    {
        public const string LocationService = "location";
        static readonly Dictionary<string, Preferences> files = new Dictionary<string, Preferences>();

        public Res.AssetManager Assets { get; } = new Res.AssetManager();

        /// <summary>One store per file name, shared by every context of the process.</summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (files)
            {
                if (!files.TryGetValue(name, out Preferences store))
                    files[name] = store = new Preferences();
                return store;
            }
        }

        class Preferences : ISharedPreferences
        {
            readonly Dictionary<string, object> values = new Dictionary<string, object>();

            T Get<T>(string key, T defValue)
            {
                lock (values)
                    return values.TryGetValue(key, out object value) ? (T)value : defValue;
            }

            public int GetInt(string key, int defValue) { return Get(key, defValue); }
            public string GetString(string key, string defValue) { return Get(key, defValue); }
            public bool GetBoolean(string key, bool defValue) { return Get(key, defValue); }
            public ISharedPreferencesEditor Edit() { return new Editor(this); }

            /// <summary>Puts take effect at Commit, which then empties the editor.</summary>
            class Editor : ISharedPreferencesEditor
            {
                readonly Preferences store;
                readonly Dictionary<string, object> pending = new Dictionary<string, object>();

                public Editor(Preferences store) { this.store = store; }

                public ISharedPreferencesEditor PutInt(string key, int value) { pending[key] = value; return this; }
                public ISharedPreferencesEditor PutString(string key, string value) { pending[key] = value; return this; }
                public ISharedPreferencesEditor PutBoolean(string key, bool value) { pending[key] = value; return this; }

                public bool Commit()
                {
                    lock (store.values)
                        foreach (var change in pending)
                            store.values[change.Key] = change.Value;
                    pending.Clear();
                    // This stub always reports success, unlike Android, where Commit returns false
                    // when the values could not be written to storage.
                    return true;
                }
            }
        }
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
        }
    }
}

namespace Android.Locations
{
    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Accuracy { get; set; }
    }

    public class LocationManager
    {
        /// <summary>Host side: the enabled providers, each with its last fix or null.</summary>
        public static Dictionary<string, Location> LastKnownFixes { get; } = new Dictionary<string, Location>();

        public IList<string> GetProviders(bool enabledOnly)
        {
            // The enabledOnly flag is ignored and the list holds just the providers the host gave
            // a last location; on Android, passing false also lists disabled providers.
            return new List<string>(LastKnownFixes.Keys);
        }

        public Location GetLastKnownLocation(string provider)
        {
            return LastKnownFixes.TryGetValue(provider, out Location fix) ? fix : null;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

// Only imported by App_Code: an internal type makes each namespace exist.
namespace Android.Net { class Imported { } }
namespace Android.OS { class Imported { } }
namespace Android.Views { class Imported { } }
namespace Android.Preferences { class Imported { } }
