// Stand-in of Android.App: the application, activities on the phone's stack, and dialogs.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.App
{
    public class ApplicationAttribute : Attribute { }

    public class ActivityAttribute : Attribute
    {
        public string Label, Theme;
        public bool MainLauncher, NoHistory;
        public ScreenOrientation ScreenOrientation;
        public ConfigChanges ConfigurationChanges;
    }

    public class Application : Context
    {
        public Application(IntPtr javaReference, JniHandleOwnership transfer) => Context = this;

        public static Context Context { get; private set; }
        public virtual void OnCreate() { }
    }

    public class Activity : Context
    {
        bool _resumed;

        public Intent Intent { get; private set; }
        public Application Application { get; private set; }
        public Window Window { get; } = new Window();
        public IWindowManager WindowManager { get; } = new Display();
        public View ContentView { get; private set; }

        // Creates the intent's activity on top of the stack and brings it to the screen; the one below pauses.
        internal static void Start(Intent intent)
        {
            lock (Phone.Lock)
            {
                if (intent.ActivityType == null)
                {
                    Phone.Show($"another app opens {intent.Data}");
                    return;
                }
                Phone.Top?.PerformPause();
                var activity = (Activity)Activator.CreateInstance(intent.ActivityType);
                activity.Intent = intent;
                activity.Application = (Application)Application.Context;
                Phone.Activities.Add(activity);
                activity.OnCreate(null);
                activity.PerformResume();
                activity.OnAttachedToWindow();
            }
        }

        public void PerformPause()
        {
            if (_resumed) OnPause();
            _resumed = false;
        }

        public void PerformResume()
        {
            if (!_resumed) OnResume();
            _resumed = true;
        }

        // Pauses and destroys the activity; the one below, if it was on top, resumes.
        public void Finish()
        {
            // Android pauses and destroys a finished activity later; here both happen before
            // Finish returns.
            lock (Phone.Lock)
            {
                if (!Phone.Activities.Contains(this)) return;
                var wasTop = Phone.Top == this;
                PerformPause();
                OnDestroy();
                Phone.Activities.Remove(this);
                if (wasTop) Phone.Top?.PerformResume();
            }
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnDestroy() { }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnBackPressed() => Finish();

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back) OnBackPressed();
            return keyCode == Keycode.Back;
        }

        public void SetContentView(int layoutResID) => ContentView = Phone.Inflate(this, layoutResID);
        public void SetContentView(View view) => ContentView = view;
        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        /// <summary>
        /// Runs the action at once on the calling thread; Android posts it to the UI thread when
        /// called from another thread.
        /// </summary>
        public void RunOnUiThread(Action action) { lock (Phone.Lock) action(); }
    }

    public class Dialog : Java.Lang.Object
    {
        readonly Context _context;
        readonly TextView _title;
        string _layout;

        public Dialog(Context context, int themeResId)
        {
            _context = context;
            _title = new TextView(context) { Id = Android.Resource.Id.Title, Visibility = ViewStates.Gone };
            Content.AddView(_title);
        }

        // The title, then the content views.
        public LinearLayout Content { get; } = new LinearLayout(null);
        public Window Window { get; } = new Window();
        public bool Cancelable { get; private set; } = true;
        public bool IsShowing => Phone.Dialogs.Contains(this);

        public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);
        public void SetCancelable(bool flag) => Cancelable = flag;
        public override string ToString() => _title.Text != null ? $"\"{_title.Text}\"" : _layout;

        public void SetTitle(string title) { _title.Text = title; _title.Visibility = ViewStates.Visible; }

        public void SetContentView(int layoutResID)
        {
            _layout = Phone.Name("Layout", layoutResID);
            // Adds the layout after the earlier content, where Android's SetContentView replaces
            // it.
            Content.AddView(Phone.Inflate(_context, layoutResID));
        }

        public void AddContentView(View view, ViewGroup.LayoutParams @params)
        {
            view.LayoutParameters = @params;
            Content.AddView(view);
        }

        public void Show()
        {
            lock (Phone.Lock)
            {
                if (IsShowing) return;
                Phone.Dialogs.Add(this);
                Phone.Show($"dialog {this} shown");
            }
        }

        public void Dismiss()
        {
            lock (Phone.Lock)
            {
                if (Phone.Dialogs.Remove(this)) Phone.Show($"dialog {this} dismissed");
            }
        }
    }
}
