using System;
using Android.Content;
using LSRetail.Omni.Domain.DataModel.Inventory.Barcode;

namespace Infrastructure.BS;

public class BarcodeScannerReceiver : BroadcastReceiver
{
    public const string ScanAction = "presentation.inventory.SCAN";

    public static event Action<string, BarcodeType> BarcodeScanned;

    public override void OnReceive(Context context, Intent intent) =>
        BarcodeScanned?.Invoke(intent.GetStringExtra("Code"), Enum.Parse<BarcodeType>(intent.GetStringExtra("BarcodeType")));
}
