// Stand-in device: starts the app as a phone does, takes a user's actions from standard input, one a line,
// and prints the screen and what the phone did after the launch and after each action.
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Interop;
using StandIn;

public static class Program
{
    public static void Main()
    {
        Console.Write(Launch());
        for (string line; (line = Console.ReadLine()) != null; )
        {
            Console.WriteLine($"> {line}");
            Console.Write(Do(line));
        }
    }

    public static string Launch()
    {
        lock (Phone.Lock)
        {
            Phone.Activities.Clear();
            Phone.Dialogs.Clear();
            var types = Assembly.Load("DrawAStickman").GetTypes();
            var app = (Application)Activator.CreateInstance(types.Single(t => t.IsDefined(typeof(ApplicationAttribute))), IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            app.OnCreate();
            app.StartActivity(new Intent(app, types.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)));
            return Screen();
        }
    }

    // tap ID (or a bare ID), back, key KEYCODE, pause, resume, js NAME [ARG], longtap, wait MS.
    public static string Do(string line)
    {
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries).Append("").Append("").ToArray();
        string said;
        try
        {
            if (words[0] == "wait") Thread.Sleep(int.Parse(words[1]));
            lock (Phone.Lock)
                said = Phone.Top == null && words[0] != "wait" ? "no screen" : words[0] switch
                {
                    "" or "wait" => null,
                    "back" => Key(Keycode.Back),
                    "key" => Enum.TryParse(words[1], out Keycode code) ? Key(code) : $"no key {words[1]}",
                    "pause" => Run(Phone.Top.PerformPause),
                    "resume" => Run(Phone.Top.PerformResume),
                    "js" => Js(words[1], words[2]),
                    "longtap" => Page()?.PerformLongClick() == true ? "long press taken" : "long press not taken",
                    "tap" => Tap(words[1]),
                    _ => Tap(words[0]),
                };
        }
        catch (Exception e)
        {
            said = "error: " + (e.InnerException ?? e).Message;
        }
        return (said == null ? "" : said + "\n") + Screen();
    }

    static string Run(Action action) { action(); return null; }

    static string Tap(string name)
    {
        var id = Phone.Id("Id", name);
        var view = Phone.Dialogs.Select(d => d.FindViewById<View>(id)).Append(Phone.Top.FindViewById<View>(id)).FirstOrDefault(v => v != null);
        return view == null ? $"no view {name} on the screen" : view.PerformClick() ? null : $"{name} does nothing";
    }

    // The volume keys change the music volume before the key reaches the screen; back cancels a cancelable dialog.
    static string Key(Keycode code)
    {
        if (code != Keycode.Back)
        {
            Phone.MusicVolume = Math.Clamp(Phone.MusicVolume + (code == Keycode.VolumeUp ? 1 : -1), 0, 15);
            Phone.Show($"music volume {Phone.MusicVolume}");
        }
        if (code == Keycode.Back && Phone.Dialogs.LastOrDefault() is { Cancelable: true } dialog) dialog.Dismiss();
        else Phone.Top.OnKeyDown(code, new KeyEvent());
        return null;
    }

    static WebView Page() => (Phone.Top.ContentView as ViewGroup)?.Children.OfType<WebView>().FirstOrDefault();

    // Calls the page bridge "Android" as the page's script would, by its [Export] name.
    static string Js(string name, string arg)
    {
        if (Page() is not { } page || !page.JavascriptInterfaces.TryGetValue("Android", out var bridge)) return "no page bridge";
        var method = bridge.GetType().GetMethods().FirstOrDefault(m => m.GetCustomAttribute<ExportAttribute>()?.Name == name);
        if (method == null) return $"no method {name}";
        var result = method.Invoke(bridge, method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType)).ToArray());
        return method.ReturnType == typeof(void) ? null : $"{name} returned {result}";
    }

    public static string Screen()
    {
        var screen = new StringBuilder();
        lock (Phone.Lock)
        {
            screen.AppendLine($"screen: {Phone.Top?.GetType().Name}");
            Print(screen, Phone.Top?.ContentView, "  ");
            foreach (var dialog in Phone.Dialogs)
            {
                screen.AppendLine($"  dialog {dialog}");
                Print(screen, dialog.Content, "    ");
            }
            foreach (var what in Phone.TakeEvents()) screen.AppendLine($"  did: {what}");
        }
        return screen.ToString();
    }

    static void Print(StringBuilder screen, View view, string indent)
    {
        if (view?.Visibility != ViewStates.Visible) return;
        screen.Append(indent + view.GetType().Name).Append(Phone.Name("Id", view.Id) is { } id ? " " + id : "");
        if (view is TextView { Text: var text, Typeface: var typeface })
            screen.Append(text == null ? "" : $" \"{text}\"").Append(typeface == null ? "" : $" [{typeface.Name}]");
        if (view is WebView page)
            screen.Append($" page {page.Url}, scale {page.InitialScale}")
                .Append(page.Settings.GetPluginState() == WebSettings.PluginState.On ? ", plug-ins on" : "")
                .Append(page.Settings.SupportZoom && page.Settings.BuiltInZoomControls ? ", zoom controls" : "")
                .Append(page.Paused ? ", paused" : "");
        screen.AppendLine();
        foreach (var child in (view as ViewGroup)?.Children ?? new List<View>()) Print(screen, child, indent + "  ");
    }
}
