// Stand-in for Mono.Android's Android.OS, Android.Content and Android.Runtime: in-memory state only.
using AndroidStub;

namespace Android { public static class Resource { public static class Id { public const int Home = 16908332, Content = 16908290; } } }

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute(string fullName) : Attribute
    {
        public string FullName => fullName;
        public bool IsApplication { get; set; }
    }
}

namespace Android.OS
{
    public class Bundle : Dictionary<string, object>
    {
        /// <summary>
        /// Converts any stored value to text, so an int extra gives its digits; Android's Bundle
        /// returns the default for a non-string value.
        /// </summary>
        public string GetString(string key, string defaultValue = null) => TryGetValue(key, out var v) ? Convert.ToString(v) : defaultValue;
        public int GetInt(string key) => Convert.ToInt32(this.GetValueOrDefault(key));
        public bool GetBoolean(string key) => Convert.ToBoolean(this.GetValueOrDefault(key));
        public string[] GetStringArray(string key) => (string[])this.GetValueOrDefault(key);
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { ClearTop = 0x4000000, SingleTop = 0x20000000 }

    public class Intent(string action = null)
    {
        public string Action => action;
        internal Type Component;
        internal ActivityFlags Flags;
        public OS.Bundle Extras { get; private set; }
        public Intent SetClass(Context context, Type type) { Component = type; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string key, object value) { (Extras ??= new())[key] = value; return this; }
        public string GetStringExtra(string key) => Extras?.GetString(key);
    }

    public class Context
    {
        public string GetString(int resId) => ResourceFiles.Text(resId);
        public void StartActivity(Intent intent) => Device.StartActivity(intent);
        /// <summary>
        /// Always returns null, whereas Android returns a matching sticky broadcast if one exists.
        /// </summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { Device.Receivers[receiver] = filter; return null; }
        public void UnregisterReceiver(BroadcastReceiver receiver) => Device.Receivers.Remove(receiver);
    }

    public abstract class BroadcastReceiver { public abstract void OnReceive(Context context, Intent intent); }

    public class IntentFilter(string action) : List<string>([action]) { public void AddAction(string action) => Add(action); }

    public class DialogClickEventArgs(int which) : EventArgs { public int Which => which; }
}

namespace Android.Content.PM { [Flags] public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 } }

namespace Android.Content.Res { public enum Orientation { Undefined, Portrait, Landscape } }
