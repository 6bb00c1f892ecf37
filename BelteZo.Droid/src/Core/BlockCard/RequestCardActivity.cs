/*
 * Shows a portrait screen for requesting a replacement card. Setup writes a fixed title, a card
 * image and a help block with a contact number, and lists the view model's tips in a vertical
 * RecyclerView. The tip list is rebuilt, with a new adapter and layout manager, on every rebind
 * and whenever the Tips property changes. Cleanup drops every view reference before the base
 * cleanup runs.
 */
using Android.App;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.Profile;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Android.Content.PM;

namespace BelteZo.Droid.Core.BlockCard
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class RequestCardActivity : ActivityBase<RequestCardViewModel>
    {
        private NestedRecyclerView _tipsRecyclerView;
        private AppCompatImageView _cardsImageView;
        private AppCompatImageView _operatorImageView;
        private TextView _helpTipTextView;
        private TextView _helpNumberTextView;
        private TextView _blockCardTitleTextView;

        protected override int LayoutId => Resource.Layout.activity_request_card;
        
        protected override int StatusBarColorResourceId => Resource.Color.c3_backgroundGray;

        public RequestCardActivity()
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _blockCardTitleTextView = FindViewById<TextView>(Resource.Id.txt_title);
            _tipsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.rv_block_tips);
            _cardsImageView = FindViewById<AppCompatImageView>(Resource.Id.img_card);
            _operatorImageView = FindViewById<AppCompatImageView>(Resource.Id.img_operate);
            _helpTipTextView = FindViewById<TextView>(Resource.Id.txt_help_tip);
            _helpNumberTextView = FindViewById<TextView>(Resource.Id.txt_help_number);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only a change to Tips rebuilds the tip list; other properties go only to the base.
            if (propertyName == nameof(RequestCardViewModel.Tips))
            {
                SetupTipsTable();
            }
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _blockCardTitleTextView.SetText(LocalizationHelpers.GetString("BlockCard_Title_Requesting"));
            _cardsImageView?.SetImageResourceEx(this, Resource.Drawable.ic_card_hand);
            _tipsRecyclerView?.SetVisible(true);
            SetupHelpContainer();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            SetupTipsTable();
        }

        /// <summary>
        /// A new adapter is created on each call rather than updating the old one, so the list
        /// always reflects the current Tips reference. A null view model or null Tips gives zero
        /// rows, because the adapter counts null as empty.
        /// </summary>
        private void SetupTipsTable()
        {
            if (_tipsRecyclerView == null)
            {
                return;
            }

            BlockCardTipsAdapter adapter = new BlockCardTipsAdapter(this);

            // The adapter is attached first, so the full refresh raised by SetData reaches the
            // attached RecyclerView.
            _tipsRecyclerView.SetAdapter(adapter);
            adapter.SetData(ViewModel?.Tips);

            LinearLayoutManager layoutManager = new LinearLayoutManager(this);
            _tipsRecyclerView.SetLayoutManager(layoutManager);
        }

        private void SetupHelpContainer()
        {
            _helpTipTextView.SetText(LocalizationHelpers.GetString("BlockCard_ReportTitle"));
            // The same reporting heading and contact number that the block-card screen shows.
            _helpNumberTextView.SetText("555 01 234 5");
            _operatorImageView?.SetImageResourceEx(this, Resource.Drawable.ic_operate);
        }

        protected override void Cleanup()
        {
            _blockCardTitleTextView = null;
            _tipsRecyclerView = null;
            _cardsImageView = null;
            _operatorImageView = null;
            _helpTipTextView = null;
            _helpNumberTextView = null;

            base.Cleanup();
        }
    }
}
