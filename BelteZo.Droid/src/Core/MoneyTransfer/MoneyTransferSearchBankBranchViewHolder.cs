/*
 * Shows one bank branch row with its name and address, highlighting the search text, and runs the
 * selection command when the row is tapped. BindData(data, filter) first stores the trimmed
 * filter, then passes the branch to the base BindData. SetupControls highlights the name and
 * address of Data using that stored filter. ClearControls empties both texts, and Cleanup drops
 * the held references.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;

namespace BelteZo.Droid.Core.MoneyTransfer
{
	public class MoneyTransferSearchBankBranchViewHolder : ViewHolderBaseWithData<MoneyTransferBankBranch>
	{
		#region Fields

		private TextView _textViewName;
		private TextView _textViewAddress;
		private AppCompatImageView _rightArrowImageView;

		private IAsyncCommand<MoneyTransferBankBranch> _itemSelectedAsyncCommand;

		private Context _context;
		private string _filter;

		#endregion

		#region Contructor

		public MoneyTransferSearchBankBranchViewHolder(Context context, View itemView, IAsyncCommand<MoneyTransferBankBranch> itemSelectedCommand) : base(itemView)
		{
			_context = context;
			_itemSelectedAsyncCommand = itemSelectedCommand;
		}

		#endregion

		#region Methods

		public void BindData(MoneyTransferBankBranch data, string filter)
		{
			// A null filter stays null; surrounding spaces are removed so " main " highlights
			// "main".
			_filter = filter?.Trim();

			BindData(data);
		}

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_textViewName = view.FindViewById<TextView>(Resource.Id.mtsbbi_NameTextView);
			_textViewAddress = view.FindViewById<TextView>(Resource.Id.mtsbbi_AddressTextView);
			_rightArrowImageView = view.FindViewById<AppCompatImageView>(Resource.Id.rightSimpleArrowImageView);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// With no bound branch a null text is passed, together with the current filter.
			_context.HighlightFilterResults(_textViewName, Data?.Name, _filter);
			_context.HighlightFilterResults(_textViewAddress, Data?.Address, _filter);

			_rightArrowImageView.SetImageResourceEx(_context, Resource.Drawable.simpleRightArrow);
		}

		protected override void ClearControls()
		{
			base.ClearControls();

			_textViewName?.ClearText();
			_textViewAddress?.ClearText();
		}

		/// <summary>
		/// The command, text views and context are set to null here; the arrow image view is left
		/// as is.
		/// </summary>
		protected override void Cleanup()
		{
			_itemSelectedAsyncCommand = null;
			_textViewName = null;
			_textViewAddress = null;

			_context = null;

			base.Cleanup();
		}

		/// <summary>
		/// A tap runs the selection command with the bound branch; the call is not awaited, and
		/// nothing runs when no command was supplied.
		/// </summary>
		protected override void OnItemViewClick()
		{
			_itemSelectedAsyncCommand?.ExecuteAsync(Data);
		}

		#endregion
	}
}
