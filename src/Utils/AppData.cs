/*
 * Process-wide static state shared by the screens: the terminal and menu tree set at login, the
 * customer picking data used by the order screens, settings read from string resources, and
 * subscription to scans.
 */
using Android.App;
using Android.Content;
using Infrastructure.BS;
using LSRetail.Omni.Domain.DataModel.Inventory.Barcode;
using LSRetail.Omni.Domain.DataModel.Inventory.Menus;
using LSRetail.Omni.Domain.DataModel.Inventory.Setup;
using MelriVik.Omni.Domain.DataModel.Inventory.CustomerOrders;

namespace Presentation.Utils;

public static class AppData
{
    public static Terminal Terminal { get; set; }
    public static TreeNode MenuTree { get; set; }
    public static List<CustomerOrderPickHeader> CustomerPickingHeaders { get; set; }
    public static CustomerPickingOrder CustomerPickingOrder { get; set; }

    public static string BackOfficeAddress => Application.Context.GetString(Resource.String.BackOfficeAddress);

    /// <summary>
    /// bool.Parse accepts True or False in any letter case and throws on any other text.
    /// </summary>
    public static bool UseDebugSettings(Context context) => bool.Parse(context.GetString(Resource.String.UseDebugSettings));

    /// <summary>
    /// The event is static, so a handler and its target stay referenced until UnsubscribeToScanner
    /// removes them.
    /// </summary>
    public static void SubscribeToScanner(Action<string, BarcodeType> handler) => BarcodeScannerReceiver.BarcodeScanned += handler;

    public static void UnsubscribeToScanner(Action<string, BarcodeType> handler) => BarcodeScannerReceiver.BarcodeScanned -= handler;
}
