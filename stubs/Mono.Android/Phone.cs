// Stand-in of the phone: its activities, dialogs, display, music volume and what it did since last asked,
// and the app's resources, read from the files copied beside the program.
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public static class Phone
    {
        public static readonly object Lock = new();
        public static readonly List<Activity> Activities = new();
        public static readonly List<Dialog> Dialogs = new();
        public const int DisplayWidth = 1280, DisplayHeight = 800;
        public static int MusicVolume = 8;
        static readonly List<string> _events = new();
        static Type _resource;

        public static Activity Top => Activities.LastOrDefault();

        public static void Show(string what) { lock (Lock) _events.Add(what); }

        public static List<string> TakeEvents()
        {
            lock (Lock)
            {
                var events = _events.ToList();
                _events.Clear();
                return events;
            }
        }

        public static string FilePath(string folder, string name) => Path.Combine(AppContext.BaseDirectory, folder, name);

        // The app's Resource class, named by its ResourceDesigner attribute, and Android's.
        static IEnumerable<FieldInfo> Fields(string kind)
        {
            _resource ??= AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetCustomAttribute<ResourceDesignerAttribute>() is { IsApplication: true } r ? a.GetType(r.FullName) : null)
                .First(t => t != null);
            return new[] { _resource, typeof(Android.Resource) }.Select(t => t.GetNestedType(kind)).Where(t => t != null).SelectMany(t => t.GetFields());
        }

        public static string Name(string kind, int id) => Fields(kind).FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name;
        public static int Id(string kind, string name) => (int?)Fields(kind).FirstOrDefault(f => f.Name == name)?.GetValue(null) ?? 0;

        public static View Inflate(Context context, int layout) =>
            Inflate(context, XElement.Load(FilePath(Path.Combine("Resources", "layout"), Name("Layout", layout) + ".axml")));

        /// <summary>
        /// Reads only the id and text attributes; Android's inflater applies every attribute of the
        /// layout.
        /// </summary>
        static View Inflate(Context context, XElement element)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var type = typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName && typeof(View).IsAssignableFrom(t));
            var view = (View)Activator.CreateInstance(type, context);
            var id = (string)element.Attribute(android + "id");
            if (id != null) view.Id = Id("Id", id.Substring(id.IndexOf('/') + 1));
            if (view is TextView text) text.Text = (string)element.Attribute(android + "text");
            foreach (var child in element.Elements()) ((ViewGroup)view).AddView(Inflate(context, child));
            return view;
        }
    }
}
