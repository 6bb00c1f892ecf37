/*
 * Shows one bank row in the search list: its logo, its name with the current filter text
 * highlighted, and a right chevron. A click on the row passes the bound bank to the selection
 * command. The adapter calls the two-argument BindData, which records the filter before handing
 * the bank to the base class binding. Cleanup releases the control references, the context and the
 * command.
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
    public class MoneyTransferSearchBankViewHolder : ViewHolderBaseWithData<MoneyTransferBank>
    {
        private TextView _textView;

        private AppCompatImageView _imageView;

        private AppCompatImageView _rightArrowImageView;

        private IAsyncCommand<MoneyTransferBank> _itemSelectedAsyncCommand;

        private Context _context;

        private string _filter;

        public MoneyTransferSearchBankViewHolder(Context context, View itemView, IAsyncCommand<MoneyTransferBank> itemSelectedCommand)
            : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
        }

        /// <summary>
        /// The filter is set first, so any setup driven by the base binding sees this row's filter
        /// rather than one left from a recycled binding.
        /// </summary>
        public void BindData(MoneyTransferBank data, string filter)
        {
            _filter = filter;

            BindData(data);
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.ImageViewItemIcon);
            _rightArrowImageView = view.FindViewById<AppCompatImageView>(Resource.Id.ImageViewRight);
            _textView = view.FindViewById<TextView>(Resource.Id.TextViewTitle);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetImageViewResource(Data.LogoUrl);

            // Matches of the filter inside the name are highlighted; a missing name is treated as
            // empty text.
            SpannableHelpers.HighlightFilterResults(_context, _textView, Data?.Name ?? string.Empty, _filter);

            _rightArrowImageView.SetImageResourceEx(_context, Resource.Drawable.ic_chevron_right_new, 0, 0);
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            // Only the text is cleared; the images stay until the next setup replaces them.
            _textView?.ClearText();
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _textView = null;
            _imageView = null;
            _context = null;
            _rightArrowImageView = null;

            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            // After Cleanup the command is null, so a click then does nothing.
            _itemSelectedAsyncCommand?.ExecuteAsync(Data);
        }

        /// <summary>
        /// Loads the logo from its URL when one is given and otherwise shows the default bank
        /// drawable; it does nothing if the image view was not found.
        /// </summary>
        private void SetImageViewResource(string logoUrl)
        {
            if (_imageView == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(logoUrl))
            {
                _imageView?.SetImageResourceEx(_context, logoUrl, ImageUrlTypes.Url, 0, 0, false);
            }
            else
            {
                _imageView?.SetImageResourceEx(_context, Resource.Drawable.ic_default_bank, 0, 0);
            }
        }
    }
}
