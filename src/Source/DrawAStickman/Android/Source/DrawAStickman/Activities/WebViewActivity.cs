using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using System.Collections.Generic;
using Android.Graphics;
using System.IO;
using Android.Media;
using System.Runtime.CompilerServices;
using Java.Interop;
using Java.Lang;
using Android.Util;

using Environment = Android.OS.Environment;
using Java.Net;
using Android.Net;


namespace DrawAStickman.Activities
{
    [Activity(Theme = "@android:style/Theme.NoTitleBar.Fullscreen", NoHistory = true,
     ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = ConfigChanges.Orientation)]
    public class WebViewActivity : Activity
    {
        MyWebView _webView;
        SoundPool _soundPool;
        AudioManager _audioManager;
        WebAppInterface _webAppInterface;
        MyWebViewClient _webViewClient;
        MediaPlayer _mediaPlayer;
        Dialog _backDialog;

        const int _width = 920;
        const int _height = 670;
        int _episode;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var frameLayout = new FrameLayout(this);
            var displayMetrics = new DisplayMetrics();

            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            _webView = new MyWebView(Application.Context, displayMetrics) { Settings = { JavaScriptEnabled = true } };

            _webView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent
            , ViewGroup.LayoutParams.MatchParent);

            frameLayout.AddView(_webView);
            SetContentView(frameLayout);
            
            Window.SetSoftInputMode(Android.Views.SoftInput.AdjustNothing);
            Window.AddFlags(Android.Views.WindowManagerFlags.Fullscreen);

            _episode = Intent.GetIntExtra(EpisodesActivity.Episode, 0);

            _webView.SetWebViewClient(_webViewClient = new MyWebViewClient(this));
            _webAppInterface = new WebAppInterface(this, _webView, new SoundManager(this));
            _webView.AddJavascriptInterface(_webAppInterface, "Android");
            _webView.SetOnLongClickListener(new WebViewLongClick());
            _webView.SetScrollContainer(false);
            _webView.VerticalScrollBarEnabled = false;
            _webView.HorizontalScrollBarEnabled = false;

            switch(_episode)
            {
                case 1:
                _webView.LoadUrl("file:///android_asset/Episode1/index.htm");
                break;
                case 2:
                _webView.Settings.SetPluginState(WebSettings.PluginState.On);
                _webView.LoadUrl("file:///android_asset/Episode2/index.html");
                break;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            _webView.OnResume();

            if(_backDialog != null)
            {
                if(_backDialog.IsShowing)
                {
                    _backDialog.Dismiss();
                }
            }

            if(_episode == 2)
            {
                if(_mediaPlayer == null)
                {
                    _mediaPlayer = MediaPlayer.Create(this, Resource.Raw.Music);
                    var audioManager = (AudioManager) this.GetSystemService(Context.AudioService);
                    var volume = audioManager.GetStreamVolume(Android.Media.Stream.Music);
                    _mediaPlayer.SetVolume(volume, volume);
                    _mediaPlayer.Looping = true;
                }

                _mediaPlayer.Start();
            }
        }

        protected override void OnPause()
        {
            _webView.OnPause();

            if (_backDialog != null)
            {
                if (_backDialog.IsShowing)
                {
                    _backDialog.Dismiss();
                }
            }

            if (_mediaPlayer != null)
            {
                _mediaPlayer.Pause();
            }

            base.OnPause();
        }
       
        protected override void OnDestroy()
        {
            if(_mediaPlayer != null)
            {
                if(_mediaPlayer.IsPlaying)
                {
                    _mediaPlayer.Stop();
                }
                _mediaPlayer.Release();
                _mediaPlayer.Dispose();
                _mediaPlayer = null;
            }

            if (_webView != null)
            {
                _webView.Destroy();
                _webView.Dispose();
                _webView = null;
            }

            if(_webViewClient != null)
            {
                _webViewClient.Dispose();
                _webViewClient = null;
            }

            if(_audioManager != null)
            {
                _audioManager.Dispose();
                _audioManager = null;
            }

            if(_soundPool != null)
            {
                _soundPool.Dispose();
                _soundPool = null;
            }

            if(_webAppInterface != null)
            {
                _webAppInterface.Dispose();
                _webAppInterface = null;
            }

            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            if(_backDialog == null)
            {
                _backDialog = new Dialog(this, 16973939);

                _backDialog.FindViewById<TextView>(Android.Resource.Id.Title).SetTypeface(MainApplication.Typeface, TypefaceStyle.Normal);
                _backDialog.FindViewById<TextView>(Android.Resource.Id.Title).Gravity = GravityFlags.Center;
                _backDialog.SetTitle("Back to main menu?");

                _backDialog.SetContentView(Resource.Layout.BackDialog);
                var ok = _backDialog.FindViewById<Button>(Resource.Id.back);
                ok.SetTypeface(MainApplication.Typeface, TypefaceStyle.Normal);
                ok.Click += delegate
                {
                    base.OnBackPressed();
                };

                var cancel = _backDialog.FindViewById<Button>(Resource.Id.cancel);
                cancel.SetTypeface(MainApplication.Typeface, TypefaceStyle.Normal);
                cancel.Click += delegate
                {
                    _backDialog.Dismiss();
                };

                _backDialog.SetCancelable(true);
                _backDialog.Window.SetGravity(GravityFlags.Center);
            }

            if(!_backDialog.IsShowing)
            {
                _backDialog.Show();
            }
            else
            {
                _backDialog.Dismiss();
            }
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if(_mediaPlayer != null)
            {
                var audioManager = (AudioManager) this.GetSystemService(Context.AudioService);
                var volume = audioManager.GetStreamVolume(Android.Media.Stream.Music);
                _mediaPlayer.SetVolume(volume, volume);
            }

            return base.OnKeyDown(keyCode, e);
        }

        public class MyWebView : WebView
        {
            public MyWebView(Context context, DisplayMetrics dm) : base(context)
            {
                Settings.JavaScriptEnabled = true;
                Settings.JavaScriptCanOpenWindowsAutomatically = true;
                Settings.UseWideViewPort = true;
                Settings.LoadWithOverviewMode = true;
                Settings.SetLayoutAlgorithm(Android.Webkit.WebSettings.LayoutAlgorithm.SingleColumn);
                Settings.DefaultZoom = WebSettings.ZoomDensity.Far;
                ScrollBarStyle = Android.Views.ScrollbarStyles.OutsideOverlay;
                ScrollbarFadingEnabled = false;
                Settings.SetSupportZoom(false);
                Settings.BuiltInZoomControls = false;

                float widthScale = dm.WidthPixels / (float)_width;
                float heightScale = dm.HeightPixels / (float)_height;

                SetInitialScale((int)((widthScale <= heightScale ? widthScale : heightScale) * 100));
                Settings.SetRenderPriority(Android.Webkit.WebSettings.RenderPriority.High);
                Settings.CacheMode = CacheModes.NoCache;
                SoundEffectsEnabled = true;
            }
        }

        public class SoundManager
        {
            SoundPool _soundPool;
            Dictionary<string, int> _soundPoolSounds;
            AudioManager _audioManager;
            Context _context;
            List<string> _availableSounds = new List<string>();
            Dictionary<string, int> _streamIds = new Dictionary<string, int>();

            public SoundManager(Context context)
            {
                _context = context;
                _soundPool = new SoundPool(4, Android.Media.Stream.Music, 0);
                _soundPoolSounds = new Dictionary<string, int>();
                _audioManager = (AudioManager)_context.GetSystemService(Context.AudioService);
            }

            public void LoadSounds(string directory)
            {
                var files = _context.Assets.List(directory);

                foreach(var file in files)
                {
                    AddSound(System.IO.Path.Combine(directory, file));
                }
            }
            
            void AddSound(string file)
            {
                var name = System.IO.Path.GetFileName(file);
                _availableSounds.Add(name);
                _soundPoolSounds.Add(name, _soundPool.Load(_context.Assets.OpenFd(file), 1));
            }

            public void PlaySound(string assetName)
            {
                var asset = System.IO.Path.GetFileName(assetName);
                var volume = _audioManager.GetStreamVolume(Android.Media.Stream.Music);
                int soundPoolSound;
                _soundPoolSounds.TryGetValue(asset, out soundPoolSound);
                _streamIds[asset] = _soundPool.Play(soundPoolSound, volume, volume, 1, 0, 1);
            }

            public void PauseSound(string assetName)
            {
                var asset = System.IO.Path.GetFileName(assetName);

                if(_streamIds.ContainsKey(asset))
                {
                    int streamId;
                    _streamIds.TryGetValue(asset, out streamId);
                    _soundPool.Pause(streamId);
                }
            }

            public void Dispose()
            {
                if(_soundPoolSounds != null)
                {
                    if(_soundPool != null)
                    {
                        foreach(var value in _soundPoolSounds.Values)
                        {
                            _soundPool.Unload(value);
                        }

                        _soundPool = null;
                        _soundPoolSounds = null;
                    }
                }

                if(_audioManager != null)
                {
                    _audioManager.Dispose();
                }
            }
        }

        public class WebAppInterface : Java.Lang.Object
        {
            SoundManager _soundManager;
            MyWebView _view;
            Activity _context;

            public WebAppInterface(Activity context, MyWebView view, SoundManager soundManager)
            {
                _context = context;
                _soundManager = soundManager;
                _soundManager.LoadSounds("Episode2/Sounds");
                _view = view;
            }

            [JavascriptInterface, Export("PlaySound")]
            public void PlaySound(string assetName)
            {
                if(_soundManager != null)
                {
                    _soundManager.PlaySound(assetName);
                }
            }

            [JavascriptInterface, Export("PauseSound")]
            public void PauseSound(string assetName)
            {
                if (_soundManager != null)
                {
                    _soundManager.PauseSound(assetName);
                }
            }

            [JavascriptInterface, Export("ReloadIndex")]
            public void ReloadIndex()
            {
                _context.RunOnUiThread(() =>
                {
                    _view.ClearView();
                    _view.LoadUrl("file:///android_asset/Episode2/index.html");
                });
            }

            [JavascriptInterface, Export("GetScreenWidth")]
            public int GetScreenWidth()
            {
                return _view.Width;
            }

            [JavascriptInterface, Export("GetScreenHeight")]
            public int GetScreenHeight()
            {
                return _view.Height;
            }

            [JavascriptInterface, Export("GetWidth")]
            public void GetWidth(int width)
            {
                Console.WriteLine(width);
            }

            [JavascriptInterface, Export("GetHeight")]
            public void GetHeight(int height)
            {
                Console.WriteLine(height);
            }

            [JavascriptInterface, Export("LoadUrl")]
            public void LoadUrl(string url)
            {
                _context.RunOnUiThread(() => _view.LoadUrl(url));
            }

            [JavascriptInterface, Export("Home")]
            public void Home()
            {
                _context.RunOnUiThread(() =>
                {
                    _context.OnBackPressed();
                });
            }

            [JavascriptInterface, Export("OpenBrowser")]
            public void OpenBrowser(string url)
            {
                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                _context.StartActivity(intent);
            }

            [JavascriptInterface, Export("UnlockZoom")]
            public void UnlockZoom()
            {
                _context.RunOnUiThread(() =>
                {
                    _view.Settings.DefaultZoom = WebSettings.ZoomDensity.Far;
                    _view.Settings.SetSupportZoom(true);
                    _view.Settings.BuiltInZoomControls = true;
                });
            }

            protected override void Dispose(bool disposing)
            {
                if (_soundManager != null)
                {
                    _soundManager.Dispose();
                }
                base.Dispose(disposing);
            }
        }

        class MyWebViewClient : WebViewClient
        {
            Context _context;
            Dialog _dialog;
            public MyWebViewClient(Context context)
            {
                _context = context;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                if(_dialog != null)
                {
                    _dialog.Dismiss();
                    _dialog.Dispose();
                    _dialog = null;
                }
                base.OnPageFinished(view, url);
            }

            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                if(url.Contains("index"))
                {
                    view.ClearView();

                    _dialog = new Dialog(_context, Android.Resource.Style.ThemeTranslucentNoTitleBarFullscreen);
                    _dialog.SetContentView(Resource.Layout.SplashLayout);
                    
                    var image = new ImageView(_context);
                    var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent
                                                            , LinearLayout.LayoutParams.MatchParent);

                    image.SetImageBitmap(favicon);
                    image.SetScaleType(ImageView.ScaleType.Center);
                    _dialog.AddContentView(image, layoutParams);
                    _dialog.SetCancelable(false);
                    _dialog.Show();
                }
                
                base.OnPageStarted(view, url, favicon);
            }

            protected override void Dispose(bool disposing)
            {
                if(_dialog != null)
                {
                    _dialog.Dismiss();
                }
                base.Dispose(disposing);
            }
        }
    }

    public class WebViewLongClick : Java.Lang.Object, View.IOnLongClickListener
    {
        public bool OnLongClick(View v)
        {
            return true;
        }
    }
}
