// Stand-in of Android.Content and the small namespaces that the app names beside it.
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Media;
using StandIn;

namespace Android
{
    public sealed class Resource
    {
        public sealed class Id { public const int Title = 16908310; }
        public sealed class Style { public const int ThemeTranslucentNoTitleBarFullscreen = 16973841; }
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string AudioService = "audio";
        public AssetManager Assets { get; } = new AssetManager();
        public void StartActivity(Intent intent) => Activity.Start(intent);
        /// <summary>
        /// Only the audio service exists here; any other name gives null, where Android returns
        /// that service.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) => name == AudioService ? new AudioManager() : null;
    }

    public enum ActivityFlags { NoAnimation = 65536 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        readonly Dictionary<string, int> _extras = new();

        public Intent(Context packageContext, Type type) => ActivityType = type;
        public Intent(string action, Android.Net.Uri uri) => Data = uri;

        public Type ActivityType { get; }
        public Android.Net.Uri Data { get; }
        /// <summary>
        /// The flags are ignored here; Android keeps them on the intent.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent PutExtra(string name, int value) { _extras[name] = value; return this; }

        public int GetIntExtra(string name, int defaultValue) => _extras.TryGetValue(name, out var value) ? value : defaultValue;
    }

    public interface ISharedPreferences : IDisposable
    {
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : IDisposable
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    // The default shared preferences, kept for the run; an editor's changes are stored on Commit.
    class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
    {
        static readonly Dictionary<string, object> Stored = new();
        readonly Dictionary<string, object> _edits = new();

        T Get<T>(string key, T defValue) => Stored.TryGetValue(key, out var value) ? (T)value : defValue;

        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);
        public ISharedPreferencesEditor Edit() => new SharedPreferences();
        public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
        public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

        ISharedPreferencesEditor Put(string key, object value) { _edits[key] = value; return this; }

        public bool Commit()
        {
            foreach (var edit in _edits) Stored[edit.Key] = edit.Value;
            return true;
        }
    }
}

namespace Android.Content.Res
{
    // The app's Assets folder, copied beside the program.
    public class AssetManager : Java.Lang.Object
    {
        /// <summary>
        /// Lists only files, sorted by name; Android's List also names the subfolders.
        /// </summary>
        public string[] List(string path) => Directory.GetFiles(Phone.FilePath("Assets", path)).Select(Path.GetFileName).Order().ToArray();

        public System.IO.Stream Open(string fileName) => File.OpenRead(Phone.FilePath("Assets", fileName));

        public AssetFileDescriptor OpenFd(string fileName)
        {
            Open(fileName).Dispose();
            return new AssetFileDescriptor { FileName = fileName };
        }
    }

    public class AssetFileDescriptor : Java.Lang.Object
    {
        internal string FileName;
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Landscape = 0, SensorLandscape = 6 }
    public enum ConfigChanges { Orientation = 128 }
}

namespace Android.Preferences
{
    public class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => new SharedPreferences();
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }

    // The app imports this class under an alias and calls nothing in it.
    public class Environment : Java.Lang.Object { }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        string _text;

        public static Uri Parse(string uriString) => new Uri { _text = uriString };
        public override string ToString() => _text;
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0 }

    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) => FullName = fullName;

        public string FullName { get; }
        public bool IsApplication { get; set; }
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels, HeightPixels;
    }
}
