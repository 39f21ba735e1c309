/*
 * Defines a callback for objects that handle a received Android broadcast Intent.
 */
using Android.Content;

namespace Presentation.Utils
{
    public interface IBroadcastObserver
    {
        void BroadcastReceived(Intent intent);
    }
}
