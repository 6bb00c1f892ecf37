/*
 * Row view holder for one operator. FindControls locates the title and logo views. SetupControls
 * fills them from Data when Data is a MobileRechargeOperator, using Name as the text and loading
 * the logo from LogoUrl as a URL image. A tap on the row runs the selection command with that
 * operator, and Cleanup drops the command and the view references.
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

namespace BelteZo.Droid.Core.MobileRecharge.InternationalRecharge
{
    public class MobileRechargeOperatorSelectionViewHolder : ViewHolderBase
    {
        private Context _context;
        private TextView _operatorTitleTextView;
        private AppCompatImageView _operatorLogoImageView;
        private IAsyncCommand<MobileRechargeOperator> _selectOperatorAsyncCommand;

        public MobileRechargeOperatorSelectionViewHolder(
            Context context,
            View itemView,
            IAsyncCommand<MobileRechargeOperator> selectOperatorAsyncCommand)
            : base(itemView)
        {
            _context = context;
            // The command comes from the adapter and may be null; in that case taps do nothing.
            _selectOperatorAsyncCommand = selectOperatorAsyncCommand;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _operatorTitleTextView = view.FindViewById<TextView>(Resource.Id.operatorTitleTextView);
            _operatorLogoImageView = view.FindViewById<AppCompatImageView>(Resource.Id.operatorLogoImageView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // When Data is null or of another type, the row keeps whatever text and logo it showed
            // before.
            var operatorData = Data as MobileRechargeOperator;

            if (operatorData != null)
            {
                _operatorTitleTextView
                    .SetText(operatorData?.Name);

                _operatorLogoImageView
                    .SetImageResourceEx(_context,
                                        operatorData?.LogoUrl,
                                        ImageUrlTypes.Url);
            }
        }

        protected override void OnItemViewClick()
        {
            // Data is cast directly, so the command receives whatever the adapter bound, which can
            // be null.
            var data = (MobileRechargeOperator)Data;
            _selectOperatorAsyncCommand
                ?.ExecuteAsync(data)
                .FireAndForgetSafeAsync();
        }

        protected override void Cleanup()
        {
            base.Cleanup();
            // After cleanup, taps no longer run the command.
            _selectOperatorAsyncCommand = null;
            _operatorTitleTextView = null;
            _operatorLogoImageView = null;
        }
    }
}
