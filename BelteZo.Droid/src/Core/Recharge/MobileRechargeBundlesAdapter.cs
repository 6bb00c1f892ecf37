/*
 * Feeds a list of BundleCellViewModel into a RecyclerView. It chooses between two holder and
 * layout pairs using a flag fixed at construction: MobileRechargeBundleV2ViewHolder with the v2
 * layout, or MobileRechargeBundleViewHolder with the classic layout. Creation and binding both
 * read the same flag, so every holder the adapter creates matches the type it casts to when
 * binding. SetData replaces the list and rebinds all rows.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.MobileRecharge;
using BelteZo.Droid.Base;

namespace BelteZo.Droid.Core.Recharge
{
    public class MobileRechargeBundlesAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// A null list counts as zero items.
        /// </summary>
        public override int ItemCount => _bundlesViewModels?.Count ?? 0;

        private IReadOnlyList<BundleCellViewModel> _bundlesViewModels;
        
        private Context _context;
        /// <summary>
        /// Set only by the main constructor. With the IntPtr constructor it stays false and the
        /// context stays null.
        /// </summary>
        private bool _enableDataBundlesV2;

        public MobileRechargeBundlesAdapter(Context context, bool enableDataBundlesV2 = false)
        {
            _context = context;
            _enableDataBundlesV2 = enableDataBundlesV2;
        }

        public MobileRechargeBundlesAdapter(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Ignores positions beyond the current list.
            if (position >= 0 && position < ItemCount)
            {
                ViewHolderBase viewHolderBase;
                // "as" yields null when the holder is of the other type, and the null-conditional
                // below then skips binding.
                if (_enableDataBundlesV2)
                {
                    viewHolderBase = holder as MobileRechargeBundleV2ViewHolder;
                }
                else
                {
                    viewHolderBase = holder as MobileRechargeBundleViewHolder;
                }

                viewHolderBase?.BindData(_bundlesViewModels[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (_enableDataBundlesV2)
            {
                var viewV2 = LayoutInflater.From(_context)?.Inflate(Resource.Layout.mobile_recharge_bundle_v2_item, parent, false);
                // Unlike the classic holder, the v2 holder is not given the context.
                return new MobileRechargeBundleV2ViewHolder(viewV2);
            }

            var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.mobile_recharge_bundle_item, parent, false);
            return new MobileRechargeBundleViewHolder(_context, view);
        }

        public void SetData(IReadOnlyList<BundleCellViewModel> bundleViewModels)
        {
            _bundlesViewModels = bundleViewModels;

            // All rows are rebound, whatever part of the list changed.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _bundlesViewModels = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
