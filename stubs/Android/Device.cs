// Stand-in for the Android device: the app's resources read from its XML files, a looper, the
// activity stack, menus, dialogs, broadcasts and toasts, and the screen printed as text.
using System.Collections.Concurrent;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace AndroidStub;

public static class ResourceFiles
{
    private static readonly string Dir = AppContext.BaseDirectory + "Resources/";
    private static Dictionary<string, string> values;

    private static Type Kind(string kind) => AppDomain.CurrentDomain.GetAssemblies()
        .Select(a => a.GetType(a.GetCustomAttribute<ResourceDesignerAttribute>()?.FullName + "+" + kind)).First(t => t != null);
    public static string Name(string kind, int id) => Kind(kind).GetFields().FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name;
    private static string Need(string kind, int id) => Name(kind, id) ?? throw new KeyNotFoundException($"{kind} {id}");
    public static int Id(string name, string kind = "Id") => (int)Kind(kind).GetField(name.Split('/')[^1]).GetValue(null);
    /// <summary>
    /// Only values/strings.xml is read, with no locale folders, and an unknown id throws
    /// KeyNotFoundException; Android picks a folder by the device's language and throws
    /// Resources.NotFoundException.
    /// </summary>
    public static string Text(int id) =>
        (values ??= XElement.Load(Dir + "values/strings.xml").Elements().ToDictionary(e => (string)e.Attribute("name"), e => e.Value))[Need("String", id)];
    public static string Text(string value) => value?.StartsWith("@string/") == true ? Text(Id(value, "String")) : value;
    public static XElement Xml(string kind, int id) => XElement.Load($"{Dir}{kind.ToLower()}/{Need(kind, id)}.xml");
    public static string Attr(XElement e, string name) => (string)e.Attribute(XName.Get(name, "http://schemas.android.com/apk/res/android"));
    public static void Drawable(int id) => File.ReadAllBytes($"{Dir}drawable/{Need("Drawable", id)}.png");

    // A view per element, Android.Widget's or a full class name, with its id and text.
    public static View Inflate(Context context, XElement e = null, int layout = 0)
    {
        e ??= Xml("Layout", layout);
        var name = e.Name.LocalName.Contains('.') ? e.Name.LocalName : "Android.Widget." + e.Name.LocalName;
        // Element names are matched to types ignoring case, unlike Android, where a class name in
        // a layout must match exactly.
        var view = (View)Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false, true)).First(t => t != null));
        view.Context = context;
        if (Attr(e, "id") != null) view.Id = Id(Attr(e, "id"));
        // Only id and text are taken from each element, while Android's inflater applies every
        // attribute, such as size, margins and visibility.
        if (view is TextView text) text.Text = Text(Attr(e, "text"));
        view.Children.AddRange(e.Elements().Select(c => Inflate(context, c)));
        return view;
    }
}

public static class Device
{
    private static readonly List<Activity> Stack = [];
    internal static readonly Dictionary<BroadcastReceiver, IntentFilter> Receivers = [];
    private static readonly Looper Looper = new();
    public static AlertDialog Dialog { get; internal set; }
    public static string Toast { get; internal set; }
    public static Activity Top => Stack.LastOrDefault();

    private static List<Fragment> Fragments(Activity a) => (a as FragmentActivity)?.SupportFragmentManager.ToList() ?? [];

    internal static void StartActivity(Intent intent)
    {
        var existing = Stack.LastOrDefault(a => a.GetType() == intent.Component);
        // An existing activity is reused only with SingleTop, and then only if it is on top or
        // ClearTop is set. ClearTop alone pushes a new activity and clears nothing, while Android
        // would finish the existing one and all activities above it and then start it afresh.
        bool reuse = existing != null && intent.Flags.HasFlag(ActivityFlags.SingleTop) && (existing == Top || intent.Flags.HasFlag(ActivityFlags.ClearTop));
        Pause(Top);
        if (reuse)
        {
            Stack.RemoveRange(Stack.IndexOf(existing) + 1, Stack.Count - Stack.IndexOf(existing) - 1);
            existing.OnNewIntent(intent);
            Resume(existing);
            return;
        }
        var activity = (Activity)Activator.CreateInstance(intent.Component);
        activity.Intent = intent;
        Stack.Add(activity);
        activity.OnCreate(null);
        BuildMenu(activity);
        Resume(activity);
    }

    internal static void Finish(Activity activity)
    {
        bool top = activity == Top;
        Pause(activity);
        Stack.Remove(activity);
        if (top && Top != null) Resume(Top);
    }

    private static void Pause(Activity a)
    {
        if (a?.Resumed != true) return;
        Fragments(a).ForEach(f => f.OnPause());
        a.OnPause();
        a.Resumed = false;
    }

    private static void Resume(Activity a)
    {
        a.Resumed = true;
        a.OnResume();
        Fragments(a).ForEach(f => f.OnResume());
    }

    internal static void BuildMenu(Activity a)
    {
        a.OnCreateOptionsMenu(a.Menu = new Menu());
        Fragments(a).Where(f => f.HasOptionsMenu).ToList().ForEach(f => f.OnCreateOptionsMenu(a.Menu, new MenuInflater()));
    }

    // The top activity adds its one fragment.
    internal static void Replace(int containerId, Fragment fragment)
    {
        // Fragments and views already in the container stay, and the change runs at once;
        // Android's replace removes them and commits the change later.
        var activity = (FragmentActivity)Top;
        activity.SupportFragmentManager.Add(fragment);
        fragment.Activity = activity;
        var container = (ViewGroup)activity.Root.FindViewById(containerId);
        if (fragment.OnCreateView(LayoutInflater.From(activity), container, null) is View view) container.AddView(view);
        if (activity.Resumed) fragment.OnResume();
        if (activity.Menu != null) BuildMenu(activity);
    }

    public static void Run(Action action) => Looper.Run(action);

    public static string ScanAction { get; set; }

    public static string Launch(Assembly app)
    {
        Run(() =>
        {
            while (Top != null) Finish(Top);
            (Dialog, Toast, activities) = (null, null, app.GetTypes().Where(t => t.IsSubclassOf(typeof(Activity))).ToArray());
            ZXing.Mobile.MobileBarcodeScanner.Shown.Clear();
        });
        return Do("start " + activities.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true).Name);
    }

    private static Type[] activities;

    // One command a line, as the README lists them; answers the screen.
    public static string Do(string line)
    {
        try
        {
            Run(() => Execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
            return Screen();
        }
        catch (Exception e)
        {
            return $"error: {e.Message}\n{Screen()}";
        }
    }

    private static void Execute(string[] w)
    {
        int N(int i) => w.Length > i ? int.Parse(w[i]) : 0;
        View Find(string id, int n) => Top.Root.All().Concat(Dialog?.View?.All() ?? []).Where(v => v.Id == ResourceFiles.Id(id)).ElementAt(n);
        void Broadcast(Intent intent) => Receivers.Where(r => r.Value.Contains(intent.Action)).ToList().ForEach(r => r.Key.OnReceive(Application.Context, intent));
        var dialog = Dialog;
        switch (w.FirstOrDefault())
        {
            case "start":
                var intent = new Intent().SetClass(null, activities.Single(t => t.Name == w[1]));
                foreach (var arg in w.Skip(2).Select(a => a.Split('=', 2)))
                    if (arg.Length == 1) intent.AddFlags(Enum.Parse<ActivityFlags>(arg[0]));
                    else intent.PutExtra(arg[0], arg[1].StartsWith('[') ? arg[1].Trim('[', ']').Split(',') : arg[1]);
                StartActivity(intent);
                break;
            case "type":
                var id = w[1].Split(':');
                ((TextView)Find(id[0], id.Length > 1 ? int.Parse(id[1]) : 0)).Text = string.Join(' ', w.Skip(2));
                break;
            case "click": Find(w[1], N(2)).PerformClick(); break;
            case "menu":
                var item = w[1] == "home" ? new MenuItem(Android.Resource.Id.Home, "home")
                    : Top.Menu.Find(i => i.Visible && i.ItemId == (int.TryParse(w[1], out var n) ? n : ResourceFiles.Id(w[1]))) ?? throw new ArgumentException("no menu item " + w[1]);
                if (!Top.OnOptionsItemSelected(item)) Fragments(Top).FirstOrDefault(f => f.HasOptionsMenu && f.OnOptionsItemSelected(item));
                break;
            case "dialog":
                dialog.Dismiss();
                dialog.Buttons[w[1]].Clicked(dialog, new DialogClickEventArgs(w[1] == "item" ? N(2) : w[1] == "positive" ? -1 : -2));
                break;
            case "camera": ZXing.Mobile.MobileBarcodeScanner.Shown.Enqueue(new ZXing.Result(w[1], null, null, Enum.Parse<ZXing.BarcodeFormat>(w.Length > 2 ? w[2] : "CODE_128"))); break;
            case "scan": Broadcast(new Intent(ScanAction).PutExtra("Code", w[1]).PutExtra("BarcodeType", w.Length > 2 ? w[2] : "Barcode1")); break;
            case "broadcast": Broadcast(new Intent(w[1])); break;
            case "back": if (dialog != null) dialog.Dismiss(); else Finish(Top); break;
            case null: break;
            default: throw new ArgumentException("no command " + w[0]);
        }
    }

    public static string Screen()
    {
        if (Top == null) return "(no activity)\n";
        IEnumerable<string> Views(View root) => root.All().Skip(1).Where(v => v.Id > 0 || v is TextView)
            .Select(v => $"  {v.GetType().Name} #{ResourceFiles.Name("Id", v.Id)} {(v as TextView)?.Text}");
        var lines = Views(Top.Root).Prepend($"== {Top.GetType().Name}: {Top.Title}")
            .Concat(Top.Menu.Where(i => i.Visible).Select(i => $"menu [{ResourceFiles.Name("Id", i.ItemId) ?? i.ItemId + ""}] {i.Title}"));
        if (Dialog != null)
            lines = lines.Append($"dialog: {Dialog.TitleText} {Dialog.MessageText}").Concat(Dialog.Items?.Select((item, i) => $"  item {i}: {item}") ?? [])
                .Concat(Dialog.View == null ? [] : Views(Dialog.View)).Concat(Dialog.Buttons.Where(b => b.Key != "item").Select(b => $"  {b.Key}: {b.Value.Text}"));
        return string.Join("\n", Toast == null ? lines : lines.Append("toast: " + Toast)) + "\n";
    }
}

// The main looper, run by the caller; idle when nothing is queued and no async void work waits but on a dialog.
internal sealed class Looper : SynchronizationContext
{
    private readonly BlockingCollection<Action> queue = [];
    private int pending;

    public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

    public override void OperationStarted() => pending++;

    public override void OperationCompleted() => pending--;

    public void Run(Action action)
    {
        var caller = Current;
        SetSynchronizationContext(this);
        try
        {
            for (var next = action; next != null; next = queue.Count > 0 || pending > 0 && Device.Dialog == null ? Take() : null)
                next();
        }
        finally
        {
            SetSynchronizationContext(caller);
        }
    }

    /// <summary>
    /// Gives up after 30 seconds, where Android's looper waits for the next message without limit.
    /// </summary>
    private Action Take() => queue.TryTake(out var next, 30000) ? next : throw new TimeoutException("the app did not settle");
}
