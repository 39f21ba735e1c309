using System.Collections.Generic;
using Android.Content;
using AndroidX.AppCompat.App;
using Infrastructure.BS;
using Presentation.Utils;

namespace Presentation.Activities.Base;

// While resumed, hands the finish broadcast to the observers and hardware scans to the scanner's subscribers.
public class InventoryActivity : AppCompatActivity
{
    public const string FinishAction = "Com.Lsretail.Omni.Pos.FinishActivity";

    private readonly ObserverReceiver receiver = new ObserverReceiver();
    private readonly BarcodeScannerReceiver scannerReceiver = new BarcodeScannerReceiver();

    public int ContentId => global::Android.Resource.Id.Content;

    public void AddObserver(IBroadcastObserver observer) => receiver.Observers.Add(observer);

    public void RemoveObserver(IBroadcastObserver observer) => receiver.Observers.Remove(observer);

    protected override void OnResume()
    {
        base.OnResume();
        RegisterReceiver(receiver, new IntentFilter(FinishAction));
        RegisterReceiver(scannerReceiver, new IntentFilter(BarcodeScannerReceiver.ScanAction));
    }

    protected override void OnPause()
    {
        UnregisterReceiver(receiver);
        UnregisterReceiver(scannerReceiver);
        base.OnPause();
    }

    private class ObserverReceiver : BroadcastReceiver
    {
        public readonly List<IBroadcastObserver> Observers = new List<IBroadcastObserver>();

        public override void OnReceive(Context context, Intent intent) => new List<IBroadcastObserver>(Observers).ForEach(o => o.BroadcastReceived(intent));
    }
}
