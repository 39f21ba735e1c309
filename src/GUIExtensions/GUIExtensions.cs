/*
 * ColoredButton adds nothing to Button. AsyncDialog wraps an AlertDialog builder that is set up
 * through SetMessage and SetPositiveButton before Show.
 */
using Android.App;
using Android.Content;

namespace MelriVik.Omni.GUIExtensions.Android.Widget.Button
{
    public class ColoredButton : global::Android.Widget.Button;
}

namespace MelriVik.Omni.GUIExtensions.Android.Dialog
{
    // An alert whose Show ends when the user closes it.
    public class AsyncDialog(Context context)
    {
        private readonly AlertDialog.Builder builder = new(context);
        /// <summary>
        /// One source serves the dialog's whole life: TrySetResult ignores a second dismissal, and
        /// a second Show returns the already finished task.
        /// </summary>
        private readonly TaskCompletionSource<bool> closed = new();

        public void SetMessage(int messageId) => builder.SetMessage(messageId);

        /// <summary>
        /// The empty handler only lets the button close the dialog; the dismissal then finishes the
        /// task.
        /// </summary>
        public void SetPositiveButton(int textId) => builder.SetPositiveButton(textId, (sender, args) => { });

        public Task Show()
        {
            var dialog = builder.Create();
            dialog.DismissEvent += (sender, args) => closed.TrySetResult(true);
            dialog.Show();
            return closed.Task;
        }
    }
}
