using Android.Content;
using Android.Widget;

namespace Presentation.Helpers.Ui;

public static class UiHelper
{
    // A request that fails is shown to the user and answers the default value.
    public static async Task<T> Request<T>(Context context, Func<Task<T>> request)
    {
        try
        {
            return await request();
        }
        catch (Exception ex)
        {
            ShowError(context, ex.Message);
            return default;
        }
    }

    public static void ShowError(Context context, string message) => Toast.MakeText(context, message, ToastLength.Long).Show();
}
