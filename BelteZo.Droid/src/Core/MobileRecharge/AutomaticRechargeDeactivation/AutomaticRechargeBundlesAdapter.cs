/*
 * Feeds a read-only list of renewal bundles into a RecyclerView, one row per bundle.
 * OnCreateViewHolder inflates the row layout and gives each new holder the same deactivate
 * command. OnBindViewHolder passes the bundle at the row's position to the holder's BindData.
 * Disposing clears the list and the context, after which ItemCount reports zero.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Runtime;
using Android.Views;

using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Commands;
using BelteZo.Droid;
using BelteZo.Models.Api;

namespace BelteZo.Droid.Core.MobileRecharge.AutomaticRechargeDeactivation
{
	public class AutomaticRechargeBundlesAdapter : RecyclerView.Adapter
	{
        Context _context;

        IReadOnlyList<MobileRechargeRenewalsBundle> _automaticRechargeBundles;
		IAsyncCommand<MobileRechargeRenewalsBundle> _deactivateAsyncCommand;

		/// <summary>
		/// A null list counts as zero rows, so the RecyclerView sees an empty list rather than an
		/// exception.
		/// </summary>
		public override int ItemCount => _automaticRechargeBundles?.Count ?? 0;

		public AutomaticRechargeBundlesAdapter(Context context,
				IReadOnlyList<MobileRechargeRenewalsBundle> automaticRechargeBundles, IAsyncCommand<MobileRechargeRenewalsBundle> deactivateAsyncCommand)
		{
			_context = context;
			_automaticRechargeBundles = automaticRechargeBundles;
			_deactivateAsyncCommand = deactivateAsyncCommand;
		}

		/// <summary>
		/// Constructor for wrapping an existing Java-side object; it leaves the list, context and
		/// command unset.
		/// </summary>
		public AutomaticRechargeBundlesAdapter(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// Drops any position outside the current list; for example, position 3 is ignored when
			// ItemCount is 3, and every position is ignored after Dispose.
			if (position < 0 || position >= ItemCount) return;
			switch (holder)
			{
				// Holders of any other type are left unbound.
				case AutomaticRechargeBundlesViewHolder vh:
					vh.BindData(_automaticRechargeBundles[position]);
					break;
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.mobile_recharge_automatic_recharge_deactivation_activity_item, parent, false);
			
			return new AutomaticRechargeBundlesViewHolder(_context, itemView, _deactivateAsyncCommand);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_automaticRechargeBundles = null;
				_context = null;
			}
			base.Dispose(disposing);
		}
	}
}
