// The start: plays the Android device for the app. It launches the MainLauncher activity, then
// takes one command a line from standard input and prints the screen after each.
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidStub;
using Infrastructure.BS;
using Presentation.Activities.Base;
using ZXing;
using ZXing.Mobile;

Console.Write(Shell.Launch());
for (string line; (line = Console.ReadLine()) != null;)
    Console.Write(Shell.Do(line));

public static class Shell
{
    private static readonly Type[] Activities = typeof(InventoryActivity).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Activity))).ToArray();

    public static string Launch()
    {
        Device.Reset();
        return Do("start " + Activities.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true).Name);
    }

    public static string Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int N(int i) => w.Length > i ? int.Parse(w[i]) : 0;
        try
        {
            Device.Run(() =>
            {
                switch (w.FirstOrDefault())
                {
                    case "start":
                        var intent = new Intent().SetClass(null, Activities.Single(t => t.Name == w[1]));
                        foreach (var arg in w.Skip(2).Select(a => a.Split('=', 2)))
                            if (arg.Length == 1) intent.AddFlags(Enum.Parse<ActivityFlags>(arg[0]));
                            else intent.PutExtra(arg[0], arg[1].StartsWith('[') ? arg[1].Trim('[', ']').Split(',') : arg[1]);
                        Device.StartActivity(intent);
                        break;
                    case "type":
                        var id = w[1].Split(':');
                        ((TextView)Device.Find(id[0], id.Length > 1 ? int.Parse(id[1]) : 0)).Text = string.Join(' ', w.Skip(2));
                        break;
                    case "click": Device.Find(w[1], N(2)).PerformClick(); break;
                    case "menu": Device.ChooseMenu(w[1]); break;
                    case "dialog": Device.ChooseInDialog(w[1], N(2)); break;
                    case "camera": MobileBarcodeScanner.Shown.Enqueue(new Result(w[1], null, null, w.Length > 2 ? Enum.Parse<BarcodeFormat>(w[2]) : BarcodeFormat.CODE_128)); break;
                    case "scan": Device.Broadcast(new Intent(BarcodeScannerReceiver.ScanAction).PutExtra("Code", w[1]).PutExtra("BarcodeType", w.Length > 2 ? w[2] : "Barcode1")); break;
                    case "broadcast": Device.Broadcast(new Intent(w[1])); break;
                    case "back": Device.Back(); break;
                    case null: break;
                    default: throw new ArgumentException("commands: start type click menu dialog camera scan broadcast back");
                }
            });
        }
        catch (Exception e)
        {
            return $"error: {e.Message}\n{Device.Screen()}";
        }
        return Device.Screen();
    }
}
