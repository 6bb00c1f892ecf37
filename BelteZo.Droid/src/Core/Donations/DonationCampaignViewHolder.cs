/*
 * Binds a Donation to one list row. FindControls stores the image view and three text views,
 * SetupControls fills them from Data, and a row click passes that same Donation to the select
 * command given at construction. SetupControls writes to the views that FindControls stores, so it
 * relies on them having been found first.
 */
using Android.Views;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.Donations;
using static BelteZo.Droid.Helpers.UIHelpers;

namespace BelteZo.Droid.Core.Donations
{
    /// <summary>
    /// One campaign row: title, description, permit number and an optional image loaded from a URL.
    /// </summary>
    internal class DonationCampaignViewHolder : ViewHolderBase
    {
        #region Private properties

        AppCompatImageView _campaignImageView;

        Android.Widget.TextView _campaignTitleTextView;

        Android.Widget.TextView _campaignDescriptionTextView;

        Android.Widget.TextView _permitNumberTextView;

        IAsyncCommand<Donation> _selectCampaignAsyncCommand;

        #endregion

        #region Constructors

        public DonationCampaignViewHolder(View itemView, IAsyncCommand<Donation> selectCampaignAsyncCommand) : base(itemView)
        {
            // The command is kept for the whole life of the row; Cleanup only calls the base and
            // does not clear it.
            _selectCampaignAsyncCommand = selectCampaignAsyncCommand;
        }

        #endregion

        #region Overridden methods

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            // FindViewById returns null when the id is not in the row layout.
            _campaignImageView = view.FindViewById<AppCompatImageView>(Resource.Id.campaignImageView);

            _campaignTitleTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.campaignTitleTextView);

            _campaignDescriptionTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.campaignDescriptionTextView);

            _permitNumberTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.permitNumberTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // If Data is null or not a Donation, nothing below runs and the views keep whatever
            // they showed before.
            var donationCampaign = Data as Donation;

            if (donationCampaign != null)
            {
                UIHelpers.SetText(_campaignTitleTextView, donationCampaign?.Title);

                UIHelpers.SetText(_campaignDescriptionTextView, donationCampaign?.Description);

                UIHelpers.SetText(_permitNumberTextView, donationCampaign?.PermitNumber);

                // Without a URL the image is cleared, so a recycled row does not show the
                // image of a previous campaign.
                if (!string.IsNullOrWhiteSpace(donationCampaign?.ImageUrl))
                {
                    // The image is loaded with the current activity as context, not the item
                    // view's own context.
                    _campaignImageView.SetImageResourceEx(Application.CurrentActivity, donationCampaign?.ImageUrl, ImageUrlTypes.Url, 0, 0, false);
                }
                else
                {
                    _campaignImageView.SetImageDrawable(null);
                }
            }
        }

        protected override void Cleanup() => base.Cleanup();

        /// <summary>
        /// Runs the select command with this row's campaign without awaiting the result.
        /// </summary>
        protected override void OnItemViewClick() => TaskUtilities.FireAndForgetSafeAsync(_selectCampaignAsyncCommand.ExecuteAsync((Donation)Data));

        #endregion
    }
}
