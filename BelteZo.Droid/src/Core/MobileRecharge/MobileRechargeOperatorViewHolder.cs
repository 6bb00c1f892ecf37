/*
 * Shows one operator cell with its name and logo. When the cell is tapped, it runs the selection
 * command with the bound operator. Data is read in SetupControls, and the command and view
 * references are released in Cleanup.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Droid.Core.MobileRecharge
{
	public class MobileRechargeOperatorViewHolder : ViewHolderBase
	{
		#region Fields
		TextView _operatorNameTextView;
		AppCompatImageView _operatorLogoImageView;
		IAsyncCommand<MobileRechargeOperator> _itemSelectedAsyncCommand;
		Context _context;
		#endregion

		#region Constructor(s)
		public MobileRechargeOperatorViewHolder(Context context, View itemView, IAsyncCommand<MobileRechargeOperator> itemSelectedAsyncCommand) : base(itemView)
		{
			_context = context;
			_itemSelectedAsyncCommand = itemSelectedAsyncCommand;
		}
		#endregion

		#region Control(s) Setup
		protected override void FindControls(View view)
		{
			base.FindControls(view);
			_operatorNameTextView = view.FindViewById<TextView>(Resource.Id.mbft_operator_name_text_view);
			_operatorLogoImageView = view.FindViewById<AppCompatImageView>(Resource.Id.mbft_operator_logo_image);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// If Data is not an operator, the name and logo keep their previous content.
			if (Data is MobileRechargeOperator operatorData)
			{
				_operatorNameTextView?.SetText(operatorData?.Name);
				_operatorLogoImageView?.SetImageResourceEx(_context, operatorData?.LogoUrl, ImageUrlTypes.Url);
			}
		}

		protected override void ClearControls()
		{
			// Only the name is cleared. The logo stays until the next bind replaces it.
			_operatorNameTextView.ClearText();
			base.ClearControls();
		}

		protected override void Cleanup()
		{
			_itemSelectedAsyncCommand = null;
			_operatorNameTextView = null;
			_operatorLogoImageView = null;
			_context = null;

			base.Cleanup();
		}
		#endregion

		#region Event Handlers
		protected override void OnItemViewClick()
		{
			// A non-operator Data makes the cast throw, while null passes through as null. The
			// task runs without being awaited.
			_itemSelectedAsyncCommand?.ExecuteAsync((MobileRechargeOperator)Data).FireAndForgetSafeAsync();
		}
		#endregion
	}
}
