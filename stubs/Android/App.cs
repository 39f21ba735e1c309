// Stand-in for Mono.Android's Android.App: activities and dialogs whose lifecycle the device host drives.
using System.Reflection;
using Android.Content;
using Android.Views;
using AndroidStub;

namespace Android.App;

[AttributeUsage(AttributeTargets.Class)]
public sealed class ActivityAttribute : Attribute
{
    public string Label { get; set; }
    public bool MainLauncher { get; set; }
    public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
}

public class Application : Context { public static Application Context { get; } = new(); }

public class Activity : Context
{
    internal readonly ViewGroup Root = new() { Id = Resource.Id.Content };
    internal Menu Menu;
    internal bool Resumed;
    public Intent Intent { get; set; }
    public string Title { get; set; }
    public Application Application => Application.Context;
    public Activity() => Title = GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? GetType().Name;
    protected internal virtual void OnCreate(OS.Bundle savedInstanceState) { }
    protected internal virtual void OnResume() { }
    protected internal virtual void OnPause() { }
    protected internal virtual void OnNewIntent(Intent intent) { }
    public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
    public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
    /// <summary>
    /// Rebuilds the menu at once, where Android only schedules the rebuild for later.
    /// </summary>
    public void InvalidateOptionsMenu() => Device.BuildMenu(this);
    public void Finish() => Device.Finish(this);
}

public class AlertDialog
{
    internal string TitleText, MessageText;
    internal string[] Items;
    internal View View;
    internal readonly Dictionary<string, (string Text, EventHandler<DialogClickEventArgs> Clicked)> Buttons = new();
    public event EventHandler DismissEvent;
    /// <summary>
    /// Sets the device's single dialog slot and replaces any earlier dialog, where Android can show
    /// several dialogs at once.
    /// </summary>
    public void Show() => Device.Dialog = this;
    public void Dismiss() { Device.Dialog = null; DismissEvent?.Invoke(this, EventArgs.Empty); }

    public class Builder(Context context)
    {
        private readonly AlertDialog dialog = new();
        private Builder Set(Action<AlertDialog> set) { set(dialog); return this; }
        public Builder SetTitle(string title) => Set(d => d.TitleText = title);
        public Builder SetMessage(int messageId) => Set(d => d.MessageText = context.GetString(messageId));
        public Builder SetView(View view) => Set(d => d.View = view);
        public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) => Set(d => (d.Items, d.Buttons["item"]) = (items, (null, handler)));
        public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Set(d => d.Buttons["positive"] = (context.GetString(textId), handler));
        public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Set(d => d.Buttons["negative"] = (context.GetString(textId), handler));
        /// <summary>
        /// Create returns the same dialog on each call, where Android builds a new one each time.
        /// </summary>
        public AlertDialog Create() => dialog;
        public AlertDialog Show() => Set(d => d.Show()).dialog;
    }
}
