/*
 * Each InventoryActivity has its own receiver, but all scans go out through one static event
 * shared by every instance.
 */
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Inventory.Barcode;
using Presentation.Utils;

namespace Infrastructure.BS;

// Scans (extras Code and BarcodeType) go to the scanner's subscribers, other broadcasts to the observers.
public class BarcodeScannerReceiver(List<IBroadcastObserver> observers) : BroadcastReceiver
{
    public const string ScanAction = "presentation.inventory.SCAN";

    public static event Action<string, BarcodeType> BarcodeScanned;

    public override void OnReceive(Context context, Intent intent)
    {
        if (intent.Action == ScanAction)
            BarcodeScanned?.Invoke(intent.GetStringExtra("Code"), Enum.Parse<BarcodeType>(intent.GetStringExtra("BarcodeType")));
        else
            new List<IBroadcastObserver>(observers).ForEach(observer => observer.BroadcastReceived(intent));
    }
}
