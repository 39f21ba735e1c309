// Stand-in for Mono.Android's Android.Views and Android.Widget: a view tree in memory, no drawing.
using Android.Content;
using AndroidStub;

namespace Android.Views
{
    public class View
    {
        public interface IOnClickListener { void OnClick(View v); }

        private IOnClickListener listener;
        public int Id { get; set; }
        public Context Context { get; set; }
        public List<View> Children { get; } = [];
        public event EventHandler Click;
        public void SetOnClickListener(IOnClickListener l) => listener = l;
        /// <summary>
        /// Runs both the listener and every Click handler, where in Mono.Android the two share the
        /// view's one listener and setting one replaces the other.
        /// </summary>
        public void PerformClick() { listener?.OnClick(this); Click?.Invoke(this, EventArgs.Empty); }
        public IEnumerable<View> All() => Children.SelectMany(c => c.All()).Prepend(this);
        public View FindViewById(int id) => All().FirstOrDefault(v => v.Id == id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
    }

    public class ViewGroup : View
    {
        public void AddView(View view) => Children.Add(view);
        public void RemoveAllViews() => Children.Clear();
    }

    public class LayoutInflater(Context context)
    {
        public static LayoutInflater From(Context context) => new(context);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = ResourceFiles.Inflate(context, layout: resource);
            if (root == null || !attachToRoot) return view;
            root.AddView(view);
            return root;
        }
    }

    public interface IMenuItem { int ItemId { get; } IMenuItem SetVisible(bool visible); }

    public interface IMenu { IMenuItem Add(int groupId, int itemId, int order, string title); IMenuItem FindItem(int id); }

    internal record MenuItem(int ItemId, string Title) : IMenuItem
    {
        public bool Visible = true;
        public IMenuItem SetVisible(bool visible) { Visible = visible; return this; }
    }

    internal class Menu : List<MenuItem>, IMenu
    {
        /// <summary>
        /// groupId and order are ignored, so items keep the order in which they were added.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title) { Add(new MenuItem(itemId, title)); return this[^1]; }
        public IMenuItem FindItem(int id) => Find(i => i.ItemId == id);
    }

    public class MenuInflater
    {
        public void Inflate(int menuRes, IMenu menu) => ResourceFiles.Xml("Menu", menuRes).Elements().ToList()
            .ForEach(e => menu.Add(0, ResourceFiles.Id(ResourceFiles.Attr(e, "id")), 0, ResourceFiles.Text(ResourceFiles.Attr(e, "title"))));
    }
}

namespace Android.Widget
{
    public class TextView : Views.View { public string Text { get; set; } }

    public class EditText : TextView;

    public class Button : TextView;

    public class LinearLayout : Views.ViewGroup;

    public enum ToastLength { Short, Long }

    public class Toast(string text)
    {
        public static Toast MakeText(Context context, string text, ToastLength duration) => new(text);
        /// <summary>
        /// The text stays until the next toast, with no duration.
        /// </summary>
        public void Show() => Device.Toast = text;
    }
}
