// Stand-in of Android.Webkit and Android.Media: they show what they load and play.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using StandIn;

namespace Android.Webkit
{
    public enum CacheModes { NoCache = 2 }

    public class JavascriptInterfaceAttribute : Attribute { }

    public class WebSettings
    {
        public enum LayoutAlgorithm { SingleColumn }
        public enum ZoomDensity { Far }
        public enum RenderPriority { High }
        public enum PluginState { Off, On }

        PluginState _pluginState;
        public bool JavaScriptEnabled, JavaScriptCanOpenWindowsAutomatically, UseWideViewPort, LoadWithOverviewMode, BuiltInZoomControls, SupportZoom;
        public ZoomDensity DefaultZoom;
        public CacheModes CacheMode;

        public void SetLayoutAlgorithm(LayoutAlgorithm l) { }
        public void SetSupportZoom(bool support) => SupportZoom = support;
        public void SetRenderPriority(RenderPriority priority) { }
        public void SetPluginState(PluginState state) => _pluginState = state;
        public PluginState GetPluginState() => _pluginState;
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    public class WebView : ViewGroup
    {
        const string AssetUrl = "file:///android_asset/";
        WebViewClient _client;

        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        public Dictionary<string, Java.Lang.Object> JavascriptInterfaces { get; } = new();
        public string Url { get; private set; }
        public int InitialScale { get; private set; }
        public bool Paused { get; private set; }

        public void SetWebViewClient(WebViewClient client) => _client = client;
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => JavascriptInterfaces[interfaceName] = obj;
        public void SetInitialScale(int scaleInPercent) => InitialScale = scaleInPercent;
        public void ClearView() => Url = null;
        public void OnPause() => Paused = true;
        public void OnResume() => Paused = false;

        // An asset page is read, a missing one is an error; any other address is kept as loaded.
        public void LoadUrl(string url)
        {
            var asset = url.StartsWith(AssetUrl);
            if (asset)
            {
                new AssetManager().Open(url.Substring(AssetUrl.Length)).Dispose();
                _client?.OnPageStarted(this, url, null);
            }
            Url = url;
            if (asset) _client?.OnPageFinished(this, url);
        }

        public void Destroy() { ClearView(); Phone.Show("web view destroyed"); }
    }
}

namespace Android.Media
{
    public enum Stream { Music = 3 }

    public class AudioManager : Java.Lang.Object
    {
        /// <summary>
        /// Any stream but music reads 0 here; Android gives that stream's own volume.
        /// </summary>
        public int GetStreamVolume(Stream streamType) => streamType == Stream.Music ? Phone.MusicVolume : 0;
    }

    public class MediaPlayer : Java.Lang.Object
    {
        string _name;

        public bool IsPlaying { get; private set; }
        public bool Looping { get; set; }

        // Opens Resources/raw/<name> of the resource id; null when it is missing.
        public static MediaPlayer Create(Context context, int resid)
        {
            var name = Phone.Name("Raw", resid);
            return name != null && Directory.GetFiles(Phone.FilePath("Resources", "raw"), name + ".*").Any() ? new MediaPlayer { _name = name } : null;
        }

        void Show(string what) => Phone.Show($"music {_name}: {what}");
        public void SetVolume(float leftVolume, float rightVolume) => Show($"volume {leftVolume}");
        public void Release() => Show("released");
        public void Start() { IsPlaying = true; Show(Looping ? "playing, looping" : "playing"); }
        public void Pause() { IsPlaying = false; Show("paused"); }
        public void Stop() { IsPlaying = false; Show("stopped"); }
    }

    public class SoundPool : Java.Lang.Object
    {
        static int _lastId;
        readonly Dictionary<int, string> _sounds = new(), _streams = new();

        public SoundPool(int maxStreams, Stream streamType, int srcQuality) { }

        public int Load(AssetFileDescriptor afd, int priority) { _sounds[++_lastId] = afd.FileName; return _lastId; }

        // A new stream id for a loaded sound; 0, and nothing played, for an unknown one.
        public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
        {
            if (!_sounds.TryGetValue(soundID, out var name)) return 0;
            _streams[++_lastId] = name;
            Phone.Show($"sound {name}: playing at volume {leftVolume}, stream {_lastId}");
            return _lastId;
        }

        public void Pause(int streamID)
        {
            if (_streams.TryGetValue(streamID, out var name)) Phone.Show($"sound {name}: paused, stream {streamID}");
        }

        public bool Unload(int soundID)
        {
            var unloaded = _sounds.Remove(soundID, out var name);
            if (unloaded) Phone.Show($"sound {name}: unloaded");
            return unloaded;
        }
    }
}
