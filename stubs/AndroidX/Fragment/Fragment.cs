// Stand-in for the AndroidX Fragment library (AndroidX.Fragment.App): fragments, their manager and transactions on a FragmentActivity.
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.Fragment.App
{
    /// <summary>Life cycle steps of a fragment, in order; a fragment follows its manager's state up and down.</summary>
    internal enum FragmentState { Initializing, Attached, Created, ViewCreated, Started, Resumed }

    [Register("androidx/fragment/app/Fragment", DoNotGenerateAcw = true)]
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal FragmentState State { get; set; }
        internal int ContainerId { get; set; }
        internal ViewGroup ContainerView { get; set; }
        internal bool FromLayout { get; set; }

        public FragmentActivity Activity => FragmentManager?.Host;
        public Context Context => Activity;
        public Resources Resources => (Context ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to a context.")).Resources;
        public Bundle Arguments { get; set; }
        public View View { get; internal set; }
        internal FragmentManager FragmentManager { get; set; }
        internal int Id { get; set; }
        internal string Tag { get; set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroy() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        public override string ToString() => GetType().Name + "{id=0x" + Id.ToString("x") + (Tag == null ? "" : " tag=" + Tag) + "}";
    }

    /// <summary>
    /// Holds the fragments of one activity. Committed transactions run on the next turn of the main looper
    /// (or when the activity starts or resumes), as on a device; each fragment is then moved to the activity's state:
    /// attached, created, its view created and put into its container view (found by id in the activity's views),
    /// started and resumed — and back down when it is removed or the activity goes away.
    /// </summary>
    [Register("androidx/fragment/app/FragmentManager", DoNotGenerateAcw = true)]
    public class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> _added = new List<Fragment>();
        readonly List<FragmentTransaction> _pending = new List<FragmentTransaction>();
        bool _executing;

        internal FragmentManager(FragmentActivity host) { Host = host; }

        internal FragmentActivity Host { get; }
        internal FragmentState State { get; private set; }
        internal bool StateSaved { get; private set; }

        public IList<Fragment> Fragments => _added.ToList();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.Id == id);

        internal Fragment FindFragmentByTag(string tag) => tag == null ? null : _added.LastOrDefault(f => f.Tag == tag);

        internal bool ExecutePendingTransactions()
        {
            if (_executing)
                return false;
            var any = false;
            _executing = true;
            try
            {
                while (_pending.Count > 0)
                {
                    var transaction = _pending[0];
                    _pending.RemoveAt(0);
                    Run(transaction);
                    any = true;
                }
            }
            finally
            {
                _executing = false;
            }
            return any;
        }

        internal void Enqueue(FragmentTransaction transaction, bool allowStateLoss)
        {
            if (StateSaved && !allowStateLoss)
                throw new Java.Lang.IllegalStateException("Can not perform this action after onSaveInstanceState");
            _pending.Add(transaction);
            new Handler(Looper.MainLooper).Post(() => ExecutePendingTransactions());
        }

        internal void RunNow(FragmentTransaction transaction) => Run(transaction);

        void Run(FragmentTransaction transaction)
        {
            // A transaction that runs after the host is destroyed is dropped without a word. The
            // library instead throws IllegalStateException when one is committed to a destroyed
            // manager without allowing state loss.
            if (Host.IsDestroyed)
                return;
            foreach (var op in transaction.Ops)
            {
                switch (op.Command)
                {
                    case FragmentTransaction.Cmd.Add:
                        Add(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case FragmentTransaction.Cmd.Replace:
                        foreach (var old in _added.Where(f => f.ContainerId == op.ContainerId && f != op.Fragment).ToList())
                            Remove(old);
                        Add(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case FragmentTransaction.Cmd.Remove:
                        Remove(op.Fragment);
                        break;
                }
            }
        }

        void Add(Fragment fragment, int containerId, string tag)
        {
            // Adding a fragment this manager already holds does nothing here. The library throws
            // IllegalStateException with the "Fragment already added" message.
            if (_added.Contains(fragment))
                return;
            if (fragment.FragmentManager != null && fragment.FragmentManager != this)
                throw new Java.Lang.IllegalStateException("Fragment already added: " + fragment);
            fragment.ContainerId = containerId;
            fragment.Id = containerId;
            fragment.Tag = tag ?? fragment.Tag;
            fragment.FragmentManager = this;
            _added.Add(fragment);
            MoveTo(fragment, State);
        }

        void Remove(Fragment fragment)
        {
            if (!_added.Remove(fragment))
                return;
            MoveTo(fragment, FragmentState.Initializing);
            fragment.FragmentManager = null;
            fragment.ContainerView = null;
        }

        /// <summary>Adds a fragment at once into a container view that need not be in the activity's views (a ViewPager2 page).</summary>
        internal void AddInto(Fragment fragment, ViewGroup container, string tag)
        {
            fragment.ContainerView = container;
            Add(fragment, 0, tag);
        }

        internal void RemoveNow(Fragment fragment) => Remove(fragment);

        /// <summary>A fragment named by a layout's &lt;fragment&gt; element: its view is made at once, as the inflater needs it.</summary>
        internal View AddFromLayout(Fragment fragment, int id, string tag, ViewGroup parent)
        {
            fragment.FromLayout = true;
            fragment.Id = id;
            fragment.Tag = tag;
            fragment.FragmentManager = this;
            _added.Add(fragment);
            MoveTo(fragment, FragmentState.Created);
            CreateView(fragment, parent);
            MoveTo(fragment, State);
            if (fragment.View == null)
                throw new Java.Lang.IllegalStateException("Fragment " + fragment.GetType().FullName + " did not create a view.");
            if (id != View.NoId)
                fragment.View.Id = id;
            return fragment.View;
        }

        internal void DispatchState(FragmentState state)
        {
            State = state;
            if (state >= FragmentState.Created)
                StateSaved = false;
            foreach (var fragment in _added.ToList())
                MoveTo(fragment, state);
        }

        /// <summary>
        /// Each fragment writes into a new bundle that is then dropped, and outState is left as it
        /// is, so no fragment state survives. The library stores the fragments' states in the
        /// activity's bundle and recreates the fragments from it.
        /// </summary>
        internal void DispatchSaveInstanceState(Bundle outState)
        {
            foreach (var fragment in _added.ToList())
                fragment.OnSaveInstanceState(new Bundle());
            StateSaved = true;
        }

        /// <summary>
        /// Going up, only OnCreate, the view creation and OnResume run; going down, only OnPause,
        /// OnStop and OnDestroy run. OnCreate and the view callbacks always get a null bundle. The
        /// library also calls onAttach, onStart, onDestroyView and onDetach, and passes the saved
        /// state.
        /// </summary>
        void MoveTo(Fragment f, FragmentState target)
        {
            while (f.State < target)
            {
                switch (f.State)
                {
                    case FragmentState.Attached:
                        f.OnCreate(null);
                        break;
                    case FragmentState.Created:
                        if (f.View == null)
                            CreateView(f, Container(f));
                        break;
                    case FragmentState.Started:
                        f.OnResume();
                        break;
                }
                f.State++;
            }
            while (f.State > target)
            {
                switch (f.State)
                {
                    case FragmentState.Resumed:
                        f.OnPause();
                        break;
                    case FragmentState.Started:
                        f.OnStop();
                        break;
                    case FragmentState.ViewCreated:
                        if (f.View?.Parent is ViewGroup parent && !f.FromLayout)
                            parent.RemoveView(f.View);
                        if (!f.FromLayout)
                            f.View = null;
                        break;
                    case FragmentState.Created:
                        f.OnDestroy();
                        break;
                }
                f.State--;
            }
        }

        ViewGroup Container(Fragment f)
        {
            if (f.ContainerView != null)
                return f.ContainerView;
            if (f.ContainerId == 0)
                return null;
            return Host.FindViewById(f.ContainerId) as ViewGroup
                ?? throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + f.ContainerId.ToString("x") + " for fragment " + f);
        }

        void CreateView(Fragment f, ViewGroup container)
        {
            var view = f.OnCreateView(Host.LayoutInflater, container, null);
            if (view == null)
                return;
            f.View = view;
            if (container != null && !f.FromLayout && view.Parent == null)
                container.AddView(view);
            f.OnViewCreated(view, null);
        }
    }

    [Register("androidx/fragment/app/FragmentTransaction", DoNotGenerateAcw = true)]
    public class FragmentTransaction : Java.Lang.Object
    {
        internal enum Cmd { Add, Replace, Remove }

        internal sealed class Op
        {
            public Cmd Command;
            public Fragment Fragment;
            public int ContainerId;
            public string Tag;
        }

        readonly FragmentManager _manager;
        bool _committed;

        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }

        internal List<Op> Ops { get; } = new List<Op>();

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => With(Cmd.Add, fragment, containerViewId, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            if (containerViewId == 0)
                throw new Java.Lang.IllegalArgumentException("Must use non-zero containerViewId");
            return With(Cmd.Replace, fragment, containerViewId, null);
        }

        public FragmentTransaction Remove(Fragment fragment) => With(Cmd.Remove, fragment, 0, null);

        FragmentTransaction With(Cmd command, Fragment fragment, int containerId, string tag)
        {
            Ops.Add(new Op { Command = command, Fragment = fragment, ContainerId = containerId, Tag = tag });
            return this;
        }

        public int Commit() => CommitInternal(false);
        public int CommitAllowingStateLoss() => CommitInternal(true);

        internal void CommitNowAllowingStateLoss()
        {
            Check();
            _manager.RunNow(this);
        }

        int CommitInternal(bool allowStateLoss)
        {
            Check();
            _manager.Enqueue(this, allowStateLoss);
            return -1;
        }

        void Check()
        {
            if (_committed)
                throw new Java.Lang.IllegalStateException("commit already called");
            _committed = true;
        }
    }

    /// <summary>An activity that hosts fragments: its life cycle drives its fragment manager's.</summary>
    [Register("androidx/fragment/app/FragmentActivity", DoNotGenerateAcw = true)]
    public class FragmentActivity : Android.App.Activity, AndroidX.Lifecycle.ILifecycleOwner
    {
        FragmentManager _fragments;

        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual FragmentManager SupportFragmentManager => _fragments ??= new FragmentManager(this);
        public AndroidX.Lifecycle.Lifecycle Lifecycle { get; } = new AndroidX.Lifecycle.Lifecycle();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportFragmentManager.DispatchState(FragmentState.Created);
        }

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.DispatchState(FragmentState.ViewCreated);
            SupportFragmentManager.ExecutePendingTransactions();
            SupportFragmentManager.DispatchState(FragmentState.Started);
            Lifecycle.MarkStarted(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SupportFragmentManager.ExecutePendingTransactions();
            SupportFragmentManager.DispatchState(FragmentState.Resumed);
        }

        protected override void OnPause()
        {
            SupportFragmentManager.DispatchState(FragmentState.Started);
            base.OnPause();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            SupportFragmentManager.DispatchSaveInstanceState(outState);
            base.OnSaveInstanceState(outState);
        }

        protected override void OnStop()
        {
            Lifecycle.MarkStarted(false);
            // Stopped fragments keep their views, as on a device: only the activity's destruction drops them.
            SupportFragmentManager.DispatchState(FragmentState.ViewCreated);
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            SupportFragmentManager.DispatchState(FragmentState.Initializing);
            base.OnDestroy();
        }

        /// <summary>Inflates a layout's &lt;fragment android:name="…"/&gt; element: the named fragment is made and its view returned.</summary>
        public override View OnCreateView(View parent, string name, Context context, IAttributeSet attrs)
        {
            if (name != "fragment")
                return base.OnCreateView(parent, name, context, attrs);
            var className = attrs.GetAttributeValue("http://schemas.android.com/apk/res/android", "name") ?? attrs.GetAttributeValue(null, "class");
            var type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Select(a => a.GetType(className, false)).FirstOrDefault(t => t != null)
                ?? throw new InflateException("Error inflating class fragment: " + className + " not found");
            var fragment = (Fragment)Activator.CreateInstance(type);
            // A fragment with no id, no tag and no parent with an id is accepted here, and a new
            // instance is made on each inflation. The library throws IllegalArgumentException in
            // the first case and reuses a fragment it already holds under the same id or tag.
            var id = attrs.GetAttributeResourceValue("http://schemas.android.com/apk/res/android", "id", View.NoId);
            return SupportFragmentManager.AddFromLayout(fragment, id, attrs.GetAttributeValue("http://schemas.android.com/apk/res/android", "tag"), parent as ViewGroup);
        }
    }
}
