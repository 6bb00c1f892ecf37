/*
 * Fills one cash-prize lucky draw winner row from a LuckyDrawWinnersDetails item. It shows a fixed
 * cash prize image, the winner's name, a localized ticket title, the ticket number, the corporate
 * name, the winning date and, when a URL is given, a round profile picture. FindControls looks up
 * the views, SetupControls writes the bound item into them, and Cleanup drops the view references
 * before the base cleanup.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Droid.Core.QuavoZo.Enrollment.ViewHolder
{
    public class LuckyDrawCashWinnerViewHolder : ViewHolderBase
    {
        /// <summary>
        /// Returned by the adapter's GetItemViewType for every PrizeTypeId other than 1, and used
        /// there to pick this holder.
        /// </summary>
        public const int ViewType = 2;
        /// <summary>
        /// Context passed in by the adapter; used for loading the prize and profile images.
        /// </summary>
        private Context _context;
        private TextView _winnerNameTextView;
        private AppCompatImageView _aedTenKImageView;
        private AppCompatImageView _winnerProfileImageView;
        private TextView _ticketNumberTitleTextView;
        private TextView _luckyDrawTicketNumberTitleTextView;
        private TextView _luckyDrawDateTextView;
        private TextView _corporateAddressTextView;

        public LuckyDrawCashWinnerViewHolder(Context context, View itemView) : base(itemView)
        {
            _context = context;
        }

        /// <summary>
        /// Any lookup can return null if the inflated layout lacks that id, which is why
        /// SetupControls checks each view before writing to it.
        /// </summary>
        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _winnerNameTextView = view.FindViewById<TextView>(Resource.Id.txt_winner_name);
            _aedTenKImageView = view.FindViewById<AppCompatImageView>(Resource.Id.imgView_image);
            _winnerProfileImageView = view.FindViewById<AppCompatImageView>(Resource.Id.img_winner_profile_icon);
            _ticketNumberTitleTextView = view.FindViewById<TextView>(Resource.Id.txt_ticket_number_title);
            _luckyDrawTicketNumberTitleTextView = view.FindViewById<TextView>(Resource.Id.txt_lucky_draw_number_title);
            _luckyDrawDateTextView = view.FindViewById<TextView>(Resource.Id.txt_lucky_draw_date);
            _corporateAddressTextView = view.FindViewById<TextView>(Resource.Id.txt_corporate_name);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Data comes from the base class; anything that is not a LuckyDrawWinnersDetails
            // leaves the views unchanged.
            var data = Data as LuckyDrawWinnersDetails;

            if (data != null)
            {
                if (_aedTenKImageView != null)
                    ImageHelpers.SetImageResourceEx(_aedTenKImageView, _context, Resource.Drawable.ic_drararix_lucky_draw_cash, 0, 0);

                if (_winnerNameTextView != null)
                    UIHelpers.SetText(_winnerNameTextView, data?.WinnerName);

                // The title is a localized string that is the same for every row.
                if (_ticketNumberTitleTextView != null)
                    UIHelpers.SetText(_ticketNumberTitleTextView, LocalizationHelpers.GetString("QuavoZo_Ticket_Title"));

                if (_luckyDrawTicketNumberTitleTextView != null)
                    UIHelpers.SetText(_luckyDrawTicketNumberTitleTextView, data?.TicketNumber);

                if (_corporateAddressTextView != null)
                    UIHelpers.SetText(_corporateAddressTextView, data?.CorporateName);

                if (_luckyDrawDateTextView != null)
                    UIHelpers.SetText(_luckyDrawDateTextView, data?.WinningDate);

                // The URL is trimmed before both the check and the load, so a blank or
                // whitespace-only URL loads nothing and leaves the view unchanged.
                if (_winnerProfileImageView != null && !String.IsNullOrWhiteSpace(data?.ProfileIconUrl?.Trim()))
                    ImageHelpers.SetCircleImageResourceEx(_winnerProfileImageView, _context, data?.ProfileIconUrl?.Trim(), ImageUrlTypes.Url, 0, 0, true);
            }
        }

        /// <summary>
        /// Releases the view references, calling the base last.
        /// </summary>
        protected override void Cleanup()
        {
            _winnerNameTextView = null;
            _aedTenKImageView = null;
            _winnerProfileImageView = null;
            _luckyDrawTicketNumberTitleTextView = null;
            _ticketNumberTitleTextView = null;
            _corporateAddressTextView = null;
            base.Cleanup();
        }
    }
}
