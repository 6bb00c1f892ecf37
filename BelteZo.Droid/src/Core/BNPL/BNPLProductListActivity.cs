/*
 * Shows the BNPL product list. Each time the view model's Products change, the recycler view gets
 * a new BNPLProductListAdapter that holds both the products and SelectProductAsyncCommand. The
 * layout manager and the spacing decoration are set up once in SetupControls.
 */
using Android.App;
using Android.Content.PM;
using BelteZo.Core.Modules.BNPL;
using BelteZo.Droid.Base;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Controls;

namespace BelteZo.Droid.Core.BNPL
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BNPLProductListActivity : ActivityBase<BNPLProductListViewModel>
    {

        /// <summary>
        /// The list of products; it is set up in SetupControls and gets a new adapter on each
        /// Products change.
        /// </summary>
        private RecyclerView _productsRecyclerView;
        /// <summary>
        /// Kept in a field so that the decoration is added to the list only once.
        /// </summary>
        private OffsetDecorator _offsetDecorator;
        protected override int LayoutId
            => Resource.Layout.BNPL_ProductListLayout;

        protected override int StatusBarColorResourceId
            => Resource.Color.white;

        protected override void FindControls()
        {
            base.FindControls();
            _productsRecyclerView = FindViewById<RecyclerView>(Resource.Id.ProductsRecyclerView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetupPhoneListRecyclerView();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only Products is handled here; the base class handles every other property.
            switch (propertyName)
            {
                case nameof(BNPLProductListViewModel.Products):
                    UpdateProducts();
                    break;
            }
        }


        private void SetupPhoneListRecyclerView()
        {
            if (_productsRecyclerView == null)
            {
                return;
            }

            // Replaced on every call, while the decorator below is guarded so it is added only
            // once.
            var layoutManager = new LinearLayoutManager(this);
            _productsRecyclerView.SetLayoutManager(layoutManager);

            if(_offsetDecorator == null)
            {
                _offsetDecorator = new OffsetDecorator(this, 3);
                _productsRecyclerView.AddItemDecoration(_offsetDecorator);
            }
        }

        private void UpdateProducts()
        {
            var products = ViewModel?.Products;
            // Creates a new adapter instead of updating the old one. SetData gives the adapter the
            // selection command, so that each product cell can send its tap to the view model.
            var adapter = new BNPLProductListAdapter(this);
            adapter.SetData(products, ViewModel?.SelectProductAsyncCommand);

            _productsRecyclerView.SetAdapter(adapter);
        }
    }
}
