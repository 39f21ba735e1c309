// Stand-in for AndroidX (Fragment, AppCompat, RecyclerView) and ZXing.Net.Mobile: in-memory state, no camera.
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidStub;

namespace AndroidX.Fragment.App
{
    public class Fragment
    {
        internal string Tag;
        public Bundle Arguments { get; set; }
        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public bool HasOptionsMenu { get; set; }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public string GetString(int resId) => Activity.GetString(resId);
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
    }

    public class FragmentActivity : Android.App.Activity { public FragmentManager SupportFragmentManager { get; } = new(); }

    public class FragmentManager : List<Fragment>
    {
        public FragmentTransaction BeginTransaction() => new();
        public Fragment FindFragmentByTag(string tag) => Find(f => f.Tag == tag);
    }

    public class FragmentTransaction
    {
        private Action commit;
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag = null) { fragment.Tag = tag; commit = () => Device.Replace(containerViewId, fragment); return this; }
        /// <summary>
        /// Runs the replacement at once and returns 0, whereas AndroidX schedules the commit to run
        /// later on the main thread.
        /// </summary>
        public int Commit() { commit(); return 0; }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Fragment.App.FragmentActivity { public ActionBar SupportActionBar { get; } = new(); }

    public class ActionBar
    {
        public void SetDisplayHomeAsUpEnabled(bool enabled) { }
        public void SetHomeAsUpIndicator(int resId) => ResourceFiles.Drawable(resId);
    }
}

namespace AndroidX.RecyclerView.Widget
{
    // Binds every row, so the screen shows them all.
    public class RecyclerView : ViewGroup
    {
        private Adapter adapter;
        public bool HasFixedSize { get; set; }
        public void SetLayoutManager(LayoutManager layout) { }
        public void AddItemDecoration(ItemDecoration decoration) { }
        public void SetAdapter(Adapter adapter) { (this.adapter = adapter).Owner = this; Bind(); }

        private void Bind()
        {
            RemoveAllViews();
            for (int i = 0; i < adapter.ItemCount; i++)
            {
                // Creates a new holder for every row on each bind, unlike RecyclerView, which
                // recycles holders.
                var holder = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(i));
                adapter.OnBindViewHolder(holder, i);
                AddView(holder.ItemView);
            }
        }

        public abstract class Adapter
        {
            internal RecyclerView Owner;
            public abstract int ItemCount { get; }
            public virtual int GetItemViewType(int position) => 0;
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public void NotifyDataSetChanged() => Owner?.Bind();
        }

        public abstract class ViewHolder(View itemView) { public View ItemView => itemView; }

        public abstract class ItemDecoration;

        public abstract class LayoutManager;
    }

    public class LinearLayoutManager(Context context) : RecyclerView.LayoutManager;
}

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions { public List<BarcodeFormat> PossibleFormats { get; set; } }

    public class MobileBarcodeScanner
    {
        // Codes held up to the camera, one taken per scan.
        public static readonly Queue<Result> Shown = new();

        public static void Initialize(Android.App.Application application) { }

        /// <summary>
        /// Takes the next queued code instead of opening the camera; gives null when none is queued
        /// or its format is not allowed.
        /// </summary>
        public Task<Result> Scan(MobileBarcodeScanningOptions options) =>
            Task.FromResult(Shown.TryDequeue(out var result) && options.PossibleFormats.Contains(result.BarcodeFormat) ? result : null);
    }
}
