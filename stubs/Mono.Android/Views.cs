// Stand-in of Android.Views, .Widget, .Text and .Graphics: a tree of views that the device reads and taps.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Util;
using StandIn;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Gone = 8 }
    public enum GravityFlags { Center = 17 }
    public enum SoftInput { AdjustNothing = 48 }
    public enum WindowManagerFlags { Fullscreen = 1024 }
    public enum ScrollbarStyles { OutsideOverlay = 33554432 }
    public enum Keycode { Back = 4, VolumeUp = 24, VolumeDown = 25 }
    public class KeyEvent : Java.Lang.Object { }

    public class Window
    {
        /// <summary>
        /// These window settings change nothing here, unlike Android's window.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode) { }
        public void AddFlags(WindowManagerFlags flags) { }
        public void SetGravity(GravityFlags gravity) { }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    // The phone's one landscape display, which stands for its window manager too.
    public class Display : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay => this;

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = Phone.DisplayWidth;
            outMetrics.HeightPixels = Phone.DisplayHeight;
        }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        /// <summary>
        /// Runs no pre-draw listeners and always gives false; Android calls every listener.
        /// </summary>
        public bool DispatchOnPreDraw() => false;
    }

    public class View : Java.Lang.Object
    {
        IOnLongClickListener _longClickListener;
        public bool VerticalScrollBarEnabled, HorizontalScrollBarEnabled, ScrollbarFadingEnabled, SoundEffectsEnabled;
        public ScrollbarStyles ScrollBarStyle;

        public View(Context context) { }

        public interface IOnLongClickListener
        {
            bool OnLongClick(View v);
        }

        public event EventHandler Click;

        public int Id { get; set; } = -1;
        public ViewStates Visibility { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();
        /// <summary>
        /// The display size only for MatchParent and 0 otherwise; Android measures the view in
        /// layout.
        /// </summary>
        public int Width => LayoutParameters?.Width == ViewGroup.LayoutParams.MatchParent ? Phone.DisplayWidth : 0;
        public int Height => LayoutParameters?.Height == ViewGroup.LayoutParams.MatchParent ? Phone.DisplayHeight : 0;

        public bool PerformClick() { Click?.Invoke(this, EventArgs.Empty); return Click != null; }

        public void SetOnLongClickListener(IOnLongClickListener l) => _longClickListener = l;
        public bool PerformLongClick() => _longClickListener?.OnLongClick(this) ?? false;
        public void SetScrollContainer(bool isScrollContainer) { }
        public void Invalidate() { }
        public T FindViewById<T>(int id) where T : View => Find(id) as T;
        internal virtual View Find(int id) => Id == id ? this : null;
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }

        public List<View> Children { get; } = new();
        public void AddView(View child) => Children.Add(child);
        internal override View Find(int id) => base.Find(id) ?? Children.Select(child => child.Find(id)).FirstOrDefault(view => view != null);

        public class LayoutParams
        {
            public const int MatchParent = -1;
            public int Width, Height;

            public LayoutParams(int width, int height) { Width = width; Height = height; }
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        string _text;

        public TextView(Context context) : base(context) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public GravityFlags Gravity { get; set; }
        public Typeface Typeface { get; private set; }
        /// <summary>
        /// The style is ignored here; Android applies it to the font.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public enum ScaleType { Center }
        public void SetImageBitmap(Bitmap bm) { }
        public void SetScaleType(ScaleType scaleType) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs { }
}

namespace Android.Graphics
{
    public enum TypefaceStyle { Normal = 0 }

    public class Bitmap : Java.Lang.Object { }

    public class Typeface : Java.Lang.Object
    {
        public string Name { get; private set; }

        // Fails on a missing font, as Android does.
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            mgr.Open(path).Dispose();
            return new Typeface { Name = Path.GetFileNameWithoutExtension(path) };
        }
    }
}
