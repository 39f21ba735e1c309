[assembly: Android.Runtime.ResourceDesigner("Presentation.Resource", IsApplication = true)]

namespace Presentation;

public partial class Resource
{
    public static class Boolean
    {
        public const int UseDebugSettings = 0x7f010000;
    }
    public static class Drawable
    {
        public const int back = 0x7f020000, ic_arrow_white_left = 0x7f020001;
    }
    public static class Id
    {
        public const int recyclerViewCustomerOrders = 0x7f030000, buttonCheckProducts = 0x7f030001,
            textViewBoxId = 0x7f030002, textViewOrderId = 0x7f030003, textViewNoOfLines = 0x7f030004,
            textViewLabelsToPrint = 0x7f030005, buttonMinus = 0x7f030006, buttonPlus = 0x7f030007,
            itemLookupRecyclerView = 0x7f030008, editTextUserName = 0x7f030009, editTextPassword = 0x7f03000a,
            buttonLogin = 0x7f03000b, textViewStatus = 0x7f03000c, textViewCaption = 0x7f03000d, textViewValue = 0x7f03000e,
            editTextLabels = 0x7f03000f, miScan = 0x7f030010, Action_Barcode = 0x7f030011, Action_PrintLabels = 0x7f030012;
    }
    public static class Layout
    {
        public const int customer_order_box_row = 0x7f040000, customer_order_row = 0x7f040001,
            CustomerOrdielLinkingOrders = 0x7f040002, item_lookup_view = 0x7f040003, login = 0x7f040004,
            lookup_line = 0x7f040005, print_label_row = 0x7f040006, print_labels = 0x7f040007;
    }
    public static class Menu
    {
        public const int barcode_menu = 0x7f050000, menu_customerorderlinkingorders = 0x7f050001;
    }
    public static class String
    {
        public const int BackOfficeAddress = 0x7f060000, Btn_Login = 0x7f060001, Err_UserNameEmpty = 0x7f060002,
            Msg_Replicated = 0x7f060003, Err_ItemNotFound = 0x7f060004, Action_Scan = 0x7f060005,
            Action_PrintLabels = 0x7f060006, Btn_CheckProducts = 0x7f060007, Btn_Print = 0x7f060008,
            Title_CustomerOrderCreatePicking = 0x7f060009, Msg_DeleteBox = 0x7f06000a, Header_SelectOrder = 0x7f06000b,
            Err_NoLabelPrint = 0x7f06000c, str_cancel = 0x7f06000d, str_yes = 0x7f06000e, str_ok = 0x7f06000f;
    }
}
