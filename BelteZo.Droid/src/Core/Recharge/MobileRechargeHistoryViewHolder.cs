/*
 * Draws one row of the recharge history list: a coloured status badge, a display name, an AED
 * amount and a description line with time and date. The base class supplies Data and drives
 * FindControls, SetupControls and ClearControls. SetupControls reads the MobileRecharge in Data
 * and chooses labels and layout from its RechargeType. Tapping the row runs the selection command,
 * which the adapter passes in, with the bound record.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Recharge
{
    using BelteZo.Models.Api;

    public class MobileRechargeHistoryViewHolder : ViewHolderBase
    {
        TextView _statusTextView;
        LinearLayout _statusLayout;
        TextView _nameTextView;
        TextView _amountTextView;
        TextView _descriptionTextView;

        IAsyncCommand<MobileRecharge> _itemSelectedAsyncCommand;
        View _itemView;

        /// <summary>
        /// Recomputed on every bind from RechargeType. It decides both the name label and which
        /// description format is used.
        /// </summary>
        bool _isLocalCallingCardRecharge;

        public MobileRechargeHistoryViewHolder(View itemView, IAsyncCommand<MobileRecharge> itemSelectedCommand) : base(itemView)
        {
            _itemSelectedAsyncCommand = itemSelectedCommand;
            _itemView = itemView;
        }

        #region ViewHolderBase

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _statusLayout = view.FindViewById<LinearLayout>(Resource.Id.statusLayout);
            _statusTextView = view.FindViewById<TextView>(Resource.Id.statusTextView);
            _nameTextView = view.FindViewById<TextView>(Resource.Id.nameTextView);
            _amountTextView = view.FindViewById<TextView>(Resource.Id.amountTextView);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.descriptionTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (Data is MobileRecharge mobileRecharge)
            {
                _isLocalCallingCardRecharge = mobileRecharge.RechargeType.EqualsCI("LocalCallingCards");

                if (!(_statusTextView is null))
                {
                    // The raw status is shown through ToTitleCase; the same raw value drives the
                    // colour choice below.
                    UIHelpers.SetText(_statusTextView, mobileRecharge.Status.ToTitleCase());
                }

                if (!(_statusLayout is null))
                {
                    // Green is the default, so any status other than Pending or Failed, including
                    // unknown values, gets the green badge.
                    int backgroundResId = Resource.Drawable.status_rounded_green;
                    if (mobileRecharge.Status.EqualsCI("Pending"))
                    {
                        backgroundResId = Resource.Drawable.status_rounded_orange;
                        // Only Pending also changes the status text colour, to text_color.
                        _statusTextView?.SetTextColor(ResourceHelpers.GetColor(_itemView.Context, Resource.Color.text_color));
                    }

                    if (mobileRecharge.Status.EqualsCI("Failed"))
                    {
                        backgroundResId = Resource.Drawable.status_rounded_red;
                    }

                    _statusLayout?.SetBackgroundResource(backgroundResId);
                }

                // The name starts as the beneficiary's full name. Both calling card types replace
                // it with a fixed localized label.
                string? name = mobileRecharge.BeneficiaryFullName;

                if (mobileRecharge.RechargeType.EqualsCI("CallingCards"))
                {
                    name = LocalizationHelpers.GetString("Recharge_MethodType_CallingCards");
                }
                else if (_isLocalCallingCardRecharge)
                {
                    name = LocalizationHelpers.GetString("Recharge_MethodType_Virgin");
                }
                
                UIHelpers.SetText(_nameTextView, name);

                // A missing amount shows as zero, so a record with no RechargeAmount reads "AED
                // 0".
                UIHelpers.SetText(_amountTextView, $"AED {mobileRecharge.RechargeAmount?.Amount ?? 0M}");

                if (!(_descriptionTextView is null))
                {
                    string description = string.Empty;

                    // LocalCallingCards matches none of these branches. Its description stays
                    // empty, but that row shows dateString instead.
                    if (mobileRecharge.RechargeType.EqualsCI("Local"))
                    {
                        description = LocalizationHelpers.GetString("Local_Recharge");
                    }
                    else if (mobileRecharge.RechargeType.EqualsCI("International"))
                    {
                        description = LocalizationHelpers.GetString("International_Recharge");
                    }
                    else if (mobileRecharge.RechargeType.EqualsCI("CallingCards"))
                    {
                        description = LocalizationHelpers.GetString("Recharge_MethodType_CallingCards");
                    }

                    // Time with a colon before the AM/PM marker, then " - ", then the day, the
                    // short month name and the year.
                    var dateString = mobileRecharge.Date.ToString("h:mm:tt") + " - " + mobileRecharge.Date.ToString("d MMM yyyy");

                    // Puts the type label on its own line above the same time and date text.
                    var descriptionWithTime = string.Format("{0}{1}{2} - {3}", description, SpannableHelpers.NewLineCharSequence(), mobileRecharge.Date.ToString("h:mm:tt"), mobileRecharge.Date.ToString("d MMM yyyy"));

                    // Local calling card rows show only the time and date, with no type label.
                    var dateText = _isLocalCallingCardRecharge ? dateString : descriptionWithTime;

                    UIHelpers.SetText(_descriptionTextView, dateText);
                }
            }
        }

        /// <summary>
        /// Only the name and description are cleared. Status and amount are overwritten at the next
        /// bind.
        /// </summary>
        protected override void ClearControls()
        {
            base.ClearControls();

            if (!(_nameTextView is null))
            {
                UIHelpers.ClearText(_nameTextView);
            }

            var descriptionTextView = _descriptionTextView;
            if (descriptionTextView is null)
            {
                return;
            }

            UIHelpers.ClearText(descriptionTextView);
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _nameTextView = null;
            _descriptionTextView = null;

            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            var asyncCommand = _itemSelectedAsyncCommand;
            // Data is cast to MobileRecharge. The command runs without being awaited, so the click
            // handler returns at once.
            asyncCommand?.ExecuteAsync((MobileRecharge)Data).FireAndForgetSafeAsync();
        }

        #endregion
    }
}
