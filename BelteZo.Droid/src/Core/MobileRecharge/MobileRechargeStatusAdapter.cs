/*
 * Lists the entries of a string dictionary as name/value rows for a recharge status. One alignment
 * flag, fixed at construction, picks the cell layout when holders are created. The same flag is
 * passed again at each bind, so the holder sets the value's gravity to match.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.ViewModels;
using System.Linq;

namespace BelteZo.Droid.Core.MobileRecharge
{
    public class MobileRechargeStatusAdapter : RecyclerView.Adapter
    {
        private Dictionary<string, string> _details;
        private readonly bool _alignTextOnTheLeft;
        private Context _context;

        /// <summary>
        /// A null dictionary counts as zero rows, so the bind guard rejects every position.
        /// </summary>
        public override int ItemCount => _details?.Count ?? 0;

        public MobileRechargeStatusAdapter(Context context, bool alignTextOnTheLeft)
        {
            _context = context;
            _alignTextOnTheLeft = alignTextOnTheLeft;
        }

        public MobileRechargeStatusAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (position < 0 || position >= ItemCount)
            {
                return;
            }

            var viewHolder = holder as MobileRechargeStatusViewHolder;
            // ElementAt walks the dictionary's enumeration up to the position and returns a
            // KeyValuePair, which is the type the holder's SetupControls checks for. For example,
            // position 1 of two entries gives the second pair in that order.
            viewHolder?.BindDetailsData(_details.ElementAt(position), _alignTextOnTheLeft);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var resource = _alignTextOnTheLeft
                ? Resource.Layout.MobileRechargeStatusCellAlignLeft
                : Resource.Layout.MobileRechargeStatusCell;
            View view = LayoutInflater.From(_context)?.Inflate(resource, parent, false);
            return new MobileRechargeStatusViewHolder(view);
        }

        public void SetData(Dictionary<string, string> details)
        {
            _details = details;
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _details = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
