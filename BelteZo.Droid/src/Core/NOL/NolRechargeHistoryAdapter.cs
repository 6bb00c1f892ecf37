/*
 * Feeds a RecyclerView with NolRechargeCellViewModel rows, each shown by a
 * NolRechargeHistoryViewHolder inflated from row_nol_recharge_history. SetData replaces the list
 * and the selection command and redraws everything. AddBatch appends to the same list and reports
 * only the inserted range, so later pages are added without rebinding earlier rows. ItemCount and
 * the bind-time range check both read the current list, which may be null before any data arrives.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Core.Modules.NOL;

namespace BelteZo.Droid.Core.NOL
{
    public class NolRechargeHistoryAdapter : RecyclerView.Adapter
    {
        public NolRechargeHistoryAdapter(Context context)
        {
            this._context = context;
        }
        
        /// <summary>
        /// Constructor for wrapping an existing Java object. Context, list and command stay unset,
        /// so ItemCount is 0 until SetData or AddBatch runs.
        /// </summary>
        [SuppressMessage("ReSharper", "SuggestBaseTypeForParameter", Justification = "Required by Java")]
        public NolRechargeHistoryAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        
        /// <summary>
        /// The range check skips positions outside the current list, and holders of any other type
        /// are ignored.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (position >= 0 && position < ItemCount)
            {
                if (holder is NolRechargeHistoryViewHolder vh)
                {
                    vh.BindData(this._history[position]);
                }
            }
        }

        /// <summary>
        /// attachToRoot is false because RecyclerView attaches the row itself. The holder is given
        /// the selection command held at the time it is created.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(this._context)
                ?.Inflate(Resource.Layout.row_nol_recharge_history, parent, false);

            return new NolRechargeHistoryViewHolder(this._context, view, this._itemSelectedAsyncCommand);
        }
        
        /// <summary>
        /// The list is stored by reference, not copied, so AddBatch later appends into the same
        /// list object the caller passed.
        /// </summary>
        public void SetData(List<NolRechargeCellViewModel> history,  
            IAsyncCommand<NolRechargeCellViewModel> selectItemAsyncCommand)
        {
            this._history = history;
            this._itemSelectedAsyncCommand = selectItemAsyncCommand;
            
            NotifyDataSetChanged();
        }

        /// <summary>
        /// A null or empty batch does nothing. startPosition is read before a missing list is
        /// created, so a first batch of 5 into no list reports rows 0..4.
        /// </summary>
        public void AddBatch(List<NolRechargeCellViewModel> batch)
        {
            int batchSize = batch?.Count ?? 0;
            if (batchSize > 0)
            {
                int startPosition = this._history?.Count ?? 0;

                if (this._history == null)
                {
                    this._history = new List<NolRechargeCellViewModel>();
                }

                this._history.AddRange(batch);
                
                // The notified range starts at the first new item. In the example that is
                // 10..19, which covers all the new rows.
                NotifyItemRangeInserted(startPosition, batch.Count);                
            }
        }

        #region Private variables

        private IAsyncCommand<NolRechargeCellViewModel> _itemSelectedAsyncCommand;
        private List<NolRechargeCellViewModel> _history;
        private Context _context;

        #endregion
        
        #region Public properties

        /// <summary>
        /// Reports 0 while no list has been set.
        /// </summary>
        public override int ItemCount => _history?.Count ?? 0;
        
        #endregion
        
        #region Methods
        
        /// <summary>
        /// References are dropped only when disposing from managed code; the base call runs in both
        /// cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._itemSelectedAsyncCommand = null;
                this._history = null;
                this._context = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
