/*
 * Feeds a list of feature strings into rows of UnsubscribeFeatureItemsViewHolder. SetData swaps in
 * a new list and forces a full redraw. ItemCount stays 0 while no list is set, so an empty adapter
 * binds nothing.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Base;

namespace BelteZo.Droid.Core.QuavoZo.Unsubscribe
{
    public class UnsubscribeFeatureListAdapter : RecyclerView.Adapter
    {
        #region Private Data Members

        private readonly Context _context;
        private IReadOnlyList<string> _featureList;

        #endregion

        #region Properties

        public override int ItemCount => _featureList?.Count ?? 0;

        #endregion

        #region Constructors

        public UnsubscribeFeatureListAdapter(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// The constructor the runtime uses to wrap an existing Java object; here _context stays
        /// null.
        /// </summary>
        public UnsubscribeFeatureListAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        #region Public Methods
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The range check keeps the index inside the list. Holders that are not ViewHolderBase
            // are skipped by the as-cast.
            if(position>=0 && position<ItemCount)
            {
                (holder as ViewHolderBase)?.BindData(_featureList?[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView attaches the row itself.
            View itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.cell_unsubscribe_feature_item, parent, false);
            return new UnsubscribeFeatureItemsViewHolder(_context, itemView);
        }



        /// <summary>
        /// Keeps the given list reference and redraws every row. Passing null empties the list,
        /// since ItemCount then reports 0.
        /// </summary>
        public void SetData(IReadOnlyList<string> featureList)
        {
            _featureList = featureList;
            NotifyDataSetChanged();
        }
        #endregion

        #region Dispose

        /// <summary>
        /// The list is dropped only on an explicit dispose, not on the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _featureList = null;
            }
            base.Dispose(disposing);
            
        }

        #endregion

    }
}
