/*
 * Binds one payslip row, showing its month name and, for the first payslip of each year, a year
 * header above it. Taps on the row are forwarded to the selection command given to the
 * constructor.
 */
using Android.Views;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.HR.Payslips;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.HR;

namespace BelteZo.Droid.Core.HR.Payslips
{
	public class PayslipsViewHolder : ViewHolderBase
	{
		TextView _payslipYearHeaderTextView;
		TextView _payslipMonthTextView;
		IAsyncCommand<Payslip> _itemSelectedAsyncCommand;

		public PayslipsViewHolder(IAsyncCommand<Payslip> itemSelectedAsyncCommand, View itemView) : base(itemView)
		{
			_itemSelectedAsyncCommand = itemSelectedAsyncCommand;
		}

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_payslipYearHeaderTextView = view.FindViewById<TextView>(Resource.Id.payslipYearHeaderTextView);
			_payslipMonthTextView = view.FindViewById<TextView>(Resource.Id.payslipMonthTextView);
		}


		protected override void SetupControls()
		{
			base.SetupControls();

			// Fields are cleared and the header hidden first, so a holder rebound to data that is
			// not a payslip cell, or that has no payslip, shows nothing left over from its
			// previous row.
			UIHelpers.SetText(_payslipMonthTextView, string.Empty);
			UIHelpers.SetVisible(_payslipYearHeaderTextView, false);
			UIHelpers.SetText(_payslipYearHeaderTextView, string.Empty);

			if (Data is PayslipCellViewModel payslipCellViewModel && payslipCellViewModel.Payslip != null)
			{
				var payslipMonthText = DateHelpers.GetMonthNameFromIndex(payslipCellViewModel.Payslip.SalaryMonth);

				UIHelpers.SetText(_payslipMonthTextView, payslipMonthText);
				UIHelpers.SetText(_payslipYearHeaderTextView, payslipCellViewModel.Payslip.SalaryYear.ToString());
				// The year text is always set but shown only when IsFirstInYear is true, which
				// gives one header per group of the same year.
				UIHelpers.SetVisible(_payslipYearHeaderTextView, payslipCellViewModel.IsFirstInYear);
			}
		}

		protected override void Cleanup()
		{
			_payslipMonthTextView = null;
			_itemSelectedAsyncCommand = null;

			base.Cleanup();
		}

		protected override void OnItemViewClick()
		{
			if (Data is PayslipCellViewModel row)
			{
				// The row's payslip is passed to the command as it is, even when it is null.
				_itemSelectedAsyncCommand?.ExecuteAsync(row.Payslip).FireAndForgetSafeAsync();
			}
		}
	}
}
