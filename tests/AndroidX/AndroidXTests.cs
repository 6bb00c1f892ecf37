using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

namespace BelteZo.Tests.AndroidLibraries
{
    public class NamesAdapter : RecyclerView.Adapter
    {
        public string[] Names = { "Ana", "Ben", "Cy" };
        public readonly List<string> Clicked = new List<string>();

        public override int ItemCount => Names.Length;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) => new Holder(new TextView(parent.Context), this);

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) => ((TextView)holder.ItemView).Text = Names[position];

        sealed class Holder : RecyclerView.ViewHolder
        {
            public Holder(TextView view, NamesAdapter adapter) : base(view)
            {
                view.Click += (s, e) => adapter.Clicked.Add(adapter.Names[AdapterPosition]);
            }
        }
    }

    public class ListActivity : Activity
    {
        public RecyclerView List;
        public readonly NamesAdapter Adapter = new NamesAdapter();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            List = new RecyclerView(this);
            SetContentView(List);
            List.SetAdapter(Adapter);
            List.SetLayoutManager(new LinearLayoutManager(this));
        }
    }

    public class LabelFragment : AndroidX.Fragment.App.Fragment
    {
        public bool Resumed;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            => new TextView(inflater.Context) { Text = "card" };

        public override void OnResume() => Resumed = true;

        public override void OnPause() => Resumed = false;
    }

    public class HostActivity : FragmentActivity
    {
        public const int ContainerId = 0x7f080101;
        public readonly LabelFragment Card = new LabelFragment();
        public FrameLayout Container;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Container = new FrameLayout(this) { Id = ContainerId };
            SetContentView(Container);
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Replace(ContainerId, Card);
            transaction.CommitAllowingStateLoss();
        }
    }

    public class AndroidXTests : IDisposable
    {
        public void Dispose() => Device.Reset();

        [Fact]
        public void A_list_binds_its_adapters_items_and_a_click_on_an_item_reaches_its_holder()
        {
            var activity = (ListActivity)Device.Launch(typeof(ListActivity));

            Assert.Equal(new[] { "Ana", "Ben", "Cy" }, Enumerable.Range(0, activity.List.ChildCount).Select(i => ((TextView)activity.List.GetChildAt(i)).Text));
            Device.Click(activity.List.GetChildAt(1));
            Assert.Equal(new[] { "Ben" }, activity.Adapter.Clicked);

            Device.Run(() =>
            {
                activity.Adapter.Names = new[] { "Dee" };
                activity.Adapter.NotifyDataSetChanged();
            });
            Assert.Equal(1, activity.List.ChildCount);
            Device.Click(activity.List.GetChildAt(0));
            Assert.Equal(new[] { "Ben", "Dee" }, activity.Adapter.Clicked);
        }

        [Fact]
        public void A_committed_fragment_shows_its_view_in_its_container_and_leaves_it_when_removed()
        {
            var activity = (HostActivity)Device.Launch(typeof(HostActivity));

            Assert.True(activity.Card.Resumed);
            Assert.Same(activity.Card, activity.SupportFragmentManager.FindFragmentById(HostActivity.ContainerId));
            Assert.Equal("card", ((TextView)activity.Container.GetChildAt(0)).Text);

            Device.Run(() =>
            {
                var transaction = activity.SupportFragmentManager.BeginTransaction();
                transaction.Remove(activity.Card);
                transaction.Commit();
            });
            Assert.Equal(0, activity.Container.ChildCount);
            Assert.False(activity.Card.Resumed);
            Assert.Null(activity.SupportFragmentManager.FindFragmentById(HostActivity.ContainerId));
        }
    }
}
