using System.Collections.Generic;
using Android.Content;
using AndroidX.AppCompat.App;
using Infrastructure.BS;
using Presentation.Utils;

namespace Presentation.Activities.Base;

// While resumed, its receiver takes the finish broadcast and hardware scans.
public class InventoryActivity : AppCompatActivity
{
    public const string FinishAction = "Com.Lsretail.Omni.Pos.FinishActivity";

    private readonly List<IBroadcastObserver> observers = new List<IBroadcastObserver>();
    private readonly BarcodeScannerReceiver receiver;

    public InventoryActivity()
    {
        receiver = new BarcodeScannerReceiver(observers);
    }

    public int ContentId => global::Android.Resource.Id.Content;

    public void AddObserver(IBroadcastObserver observer) => observers.Add(observer);

    public void RemoveObserver(IBroadcastObserver observer) => observers.Remove(observer);

    protected override void OnResume()
    {
        base.OnResume();
        var filter = new IntentFilter(FinishAction);
        filter.AddAction(BarcodeScannerReceiver.ScanAction);
        RegisterReceiver(receiver, filter);
    }

    protected override void OnPause()
    {
        UnregisterReceiver(receiver);
        base.OnPause();
    }
}
