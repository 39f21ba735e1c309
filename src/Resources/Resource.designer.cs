[assembly: Android.Runtime.ResourceDesigner("Presentation.Resource", IsApplication = true)]

namespace Presentation;

public partial class Resource
{
    public static class Drawable
    {
        public const int back = 0, ic_arrow_white_left = 1;
    }
    public static class Id
    {
        public const int recyclerViewCustomerOrders = 1000, buttonCheckProducts = 1001, textViewBoxId = 1002, textViewOrderId = 1003, textViewNoOfLines = 1004, textViewLabelsToPrint = 1005,
            buttonMinus = 1006, buttonPlus = 1007, itemLookupRecyclerView = 1008, editTextUserName = 1009, editTextPassword = 1010, buttonLogin = 1011, textViewStatus = 1012,
            editTextLabels = 1013, miScan = 1014, Action_Barcode = 1015, Action_PrintLabels = 1016;
    }
    public static class Layout
    {
        public const int customer_order_box_row = 0, customer_order_row = 1, CustomerOrderLinkingOrders = 2, item_lookup_view = 3, login = 4, lookup_line = 5, print_label_row = 6,
            print_labels = 7;
    }
    public static class Menu
    {
        public const int barcode_menu = 0, menu_customerorderlinkingorders = 1;
    }
    public static class String
    {
        public const int BackOfficeAddress = 0, Btn_Login = 1, Err_UserNameEmpty = 2, Msg_Replicated = 3, Err_ItemNotFound = 4, Action_Scan = 5, Action_PrintLabels = 6,
            Btn_CheckProducts = 7, Btn_Print = 8, Title_CustomerOrderCreatePicking = 9, Msg_DeleteBox = 10, Header_SelectOrder = 11, Err_NoLabelPrint = 12, str_cancel = 13, str_yes = 14,
            str_ok = 15, UseDebugSettings = 16;
    }
}
