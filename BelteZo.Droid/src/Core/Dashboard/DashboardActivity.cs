/*
 * Runs the portrait home dashboard. The screen is a scroll view of frame-layout containers, and
 * each container holds a card fragment that is added, replaced or removed through the support
 * fragment manager. FindControls caches the views. SetupControls loads the fixed set of cards and
 * registers for display units. OnViewModelPropertyChanged then sends each property name to a
 * loader that uses user role, nationality and eligibility flags to decide whether that card's
 * fragment is present. The balance passed to UpdateBalance is kept in _cardBalance and combined
 * with the scroll-derived _balanceViewCollapsed flag to choose between two collapsed balance
 * strips. Display units from the SDK become carousel view models handed to the view model, and
 * Cleanup calls Cleanup on the card fragments in a fixed list of containers.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Com.Evvador.Android.Sdk.Displayunits;
using Com.Evvador.Android.Sdk.Displayunits.Model;
using BelteZo.Core.Modules.Dashboard.Cards.Carousel;
using BelteZo.Core.Modules.MainMenu;
using BelteZo.Droid.Base;
using BelteZo.Droid.Core.Dashboard.Carousel;
using BelteZo.Droid.Core.Dashboard.Cards;
using BelteZo.Droid.Core.Dashboard.Cards.MoneyTransfer;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Monitoring;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using Debug = System.Diagnostics.Debug;

using static BelteZo.Base.Services.Helpers.EnumerableHelpers;
using static BelteZo.Base.Services.Helpers.StringsHelpers;
using static BelteZo.Base.Utilities.TaskUtilities;
using static BelteZo.Droid.Helpers.UIHelpers;

namespace BelteZo.Droid.Core.Dashboard
{
    /// <summary>
    /// Exported = true lets intents from outside the app start this activity, and the screen is
    /// locked to portrait.
    /// </summary>
    [Activity(
        ScreenOrientation = ScreenOrientation.Portrait,
        Exported = true)]
    public class DashboardActivity : ActivityBase<DashboardViewModel>, 
        View.IOnScrollChangeListener, IDisplayUnitListener
    {
        /// <summary>
        /// True when no part of the balance card container is visible inside the scroll view.
        /// SetBalanceViewCollapsed recomputes it on every scroll. UpdateBalance reads it to pick
        /// the compact or full balance format, and UpdateBalanceViews reads it to decide which
        /// strip gets alpha 1.
        /// </summary>
        private bool _balanceViewCollapsed;
        /// <summary>
        /// Holds the last value passed to UpdateBalance and starts as null, because SetupControls
        /// passes null. UpdateBalanceViews and UpdateCarouselCards both read it, so carousel
        /// eligibility depends on whatever balance was set before CarouselCards changes.
        /// </summary>
        private CardBalanceDetails _cardBalance;
        
        /// <summary>
        /// Scrolling this view drives the collapse check. SetBalanceViewCollapsed uses its hit
        /// rectangle as the buffer that GetLocalVisibleRect fills.
        /// </summary>
        private ScrollView _scrollView;

        // Gets a reference to the money transfer rates card fragment to allow to pass on the comparison screen
        private MoneyTransferRatesCardFragment _moneyTransferRatesCardFragment;
        /// <summary>
        /// Assigned only when GetDashboardCardTypeFromContainerId builds the fragment for its
        /// container, and replaced by a new instance each time that container is freshly loaded.
        /// </summary>
        private MoneyTransferChargeFragment _moneyTransferChargeFragment;
        /// <summary>
        /// Assigned the same way for the Philippines charge container.
        /// </summary>
        private MoneyTransferChargePhillipinesFragment _moneyTransferChargePhillipinesFragment;

        // Balance available
        private FrameLayout _balanceCardContainer;
        /// <summary>
        /// Strip that shows the balance value once the balance card has scrolled away. It starts at
        /// alpha 0 in SetupControls.
        /// </summary>
        private LinearLayout _balanceAvailableCollapsedLinearLayout;
        private TextView _balanceAvailableCollapsedTitleTextView;
        private TextView _balanceAvailableCollapsedValueTextView;

        // Balance unavailable
        private LinearLayout _balanceUnavailableCollapsedLinearLayout;
        /// <summary>
        /// Title and image of the strip shown instead of the value. UpdateBalance fills them from
        /// the card status whenever a balance arrives.
        /// </summary>
        private TextView _balanceUnavailableCollapsedTitleTextView;
        private AppCompatImageView _balanceUnavailableCollapsedImageView;

        private TextView _atmPinTitleTextView;
        private TextView _directTransferTitleTextView;
        /// <summary>
        /// Toolbar image. It shows the partner logo when a partner logo URL exists and the
        /// corporate icon otherwise, and it opens the profile only in the second case.
        /// </summary>
        private AppCompatImageView _profileImageView;

        // Referal Program Card Components
        private LinearLayout _referralProgramLightRootLayout;
        private TextView _referralProgramLightTitleTextView;

        /// <summary>
        /// These containers are cached so their visibility can be toggled directly. Fragment
        /// loading and removal work on the matching resource ids instead.
        /// </summary>
        private FrameLayout _tipsCardContainerFrameLayout;
        private FrameLayout _carouselContainerFrameLayout;
        private FrameLayout _quickActionsContainerFrameLayout;
        private FrameLayout _moneyTransferProgressBarContainer;

        private FrameLayout _loyaltyCardContainerFrameLayout;
        private FrameLayout _repeatTransfersContainerFrameLayout;
        private FrameLayout _expiringCardRenewalContainer;
        private FrameLayout _freeTransferExpiryContainerFrameLayout;
        private FrameLayout _moneyTransferRatesCardContainerFrameLayout;
        private FrameLayout _goldIncentiveContainerFrameLayout;
        
        protected sealed override int LayoutId => Resource.Layout.activity_dashboard;
        protected sealed override int StatusBarColorResourceId => Resource.Color.dashboardBackground;
        protected sealed override int BackgroundColorResourceId => Resource.Color.dashboardBackground;

        protected sealed override string MainMenuItem => "/home";

        /// <summary>
        /// Public flag that starts true and is recomputed on every scroll change. It is true only
        /// while the vertical scroll offset is below a quarter of the display height.
        /// </summary>
        public bool IsCarouselInSight = true;

        // ReSharper disable once UnusedMember.Global
        public DashboardActivity()
        {
        }

        // ReSharper disable once UnusedMember.Global
        public DashboardActivity(System.IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// Every activity result is forwarded, with the Result enum cast to int, to the money
        /// transfer rates card fragment if one has been created. If none exists, nothing here
        /// receives the result.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            _moneyTransferRatesCardFragment?.OnActivityResult(requestCode, (int)resultCode, data);
        }

        /// <summary>
        /// The base call runs first so views owned by the base class are resolved. Any id missing
        /// from the layout leaves its field null.
        /// </summary>
        protected override void FindControls()
        {
            base.FindControls();

            _scrollView = FindViewById<ScrollView>(Resource.Id.dashboardScrollView);

            // Balance available
            _balanceCardContainer = FindViewById<FrameLayout>(Resource.Id.balanceCardContainer);
            _balanceAvailableCollapsedLinearLayout = FindViewById<LinearLayout>(Resource.Id.balanceAvailableCollapsedLinearLayout);
            _balanceAvailableCollapsedTitleTextView = FindViewById<TextView>(Resource.Id.balanceAvailableCollapsedTitleTextView);
            _balanceAvailableCollapsedValueTextView = FindViewById<TextView>(Resource.Id.balanceAvailableCollapsedValueTextView);

            // Balance unavailable
            _balanceUnavailableCollapsedLinearLayout = FindViewById<LinearLayout>(Resource.Id.balanceUnavailableCollapsedLinearLayout);
            _balanceUnavailableCollapsedImageView = FindViewById<AppCompatImageView>(Resource.Id.balanceUnavailableCollapsedImageView);
            _balanceUnavailableCollapsedTitleTextView = FindViewById<TextView>(Resource.Id.balanceUnavailableCollapsedTitleTextView);

            _atmPinTitleTextView = FindViewById<TextView>(Resource.Id.atmPinTitleTextView);
            _directTransferTitleTextView = FindViewById<TextView>(Resource.Id.directTransferTitleTextView);
            _referralProgramLightRootLayout = FindViewById<LinearLayout>(Resource.Id.referralProgramLightRootLayout);
            _referralProgramLightTitleTextView = FindViewById<TextView>(Resource.Id.referralProgramLightTitleTextView);
            _profileImageView = FindViewById<AppCompatImageView>(Resource.Id.ivProfileImage);

            _tipsCardContainerFrameLayout = FindViewById<FrameLayout>(Resource.Id.tipsCardContainerFrameLayout);
            _quickActionsContainerFrameLayout = FindViewById<FrameLayout>(Resource.Id.quickActionsCardContainer);
            _carouselContainerFrameLayout = FindViewById<FrameLayout>(Resource.Id.carouselContainerFrameLayout);
            _moneyTransferProgressBarContainer = FindViewById<FrameLayout>(Resource.Id.moneyTransferProgressBarContainer);

            _loyaltyCardContainerFrameLayout = FindViewById<FrameLayout>(Resource.Id.loyaltyCardContainerFrameLayout);
            _repeatTransfersContainerFrameLayout = FindViewById<FrameLayout>(Resource.Id.repeatTransfersContainerFrameLayout);
            _expiringCardRenewalContainer = FindViewById<FrameLayout>(Resource.Id.expiringCardRenewalContainer);
            _freeTransferExpiryContainerFrameLayout = FindViewById<FrameLayout>(Resource.Id.freeTransferExpiryContainerFrameLayout);
            _moneyTransferRatesCardContainerFrameLayout = FindViewById<FrameLayout>(Resource.Id.moneyTransferRatesCardContainer);
            _goldIncentiveContainerFrameLayout = FindViewById<FrameLayout>(Resource.Id.goldIncentiveContainerFrameLayout);
        }

        /// <summary>
        /// Card fragments are loaded before the strips are initialised. Both strips start at alpha
        /// 0, so neither shows until scrolling collapses the balance card.
        /// </summary>
        protected override void SetupControls()
        {
            base.SetupControls();

            // Loads the role-dependent card set once. Further cards arrive later through
            // OnViewModelPropertyChanged.
            LoadDashboardCards();

            // Balance Available
            _balanceAvailableCollapsedTitleTextView?.SetText(LocalizationHelpers.GetString("CurrentBalance"));

            if (_balanceAvailableCollapsedLinearLayout != null)
                _balanceAvailableCollapsedLinearLayout.Alpha = 0;

            // Balance Unavailable
            if (_balanceUnavailableCollapsedLinearLayout != null)
                _balanceUnavailableCollapsedLinearLayout.Alpha = 0;

            _referralProgramLightTitleTextView?.SetText(LocalizationHelpers.GetString("RP_Dashboard_BannerTitle"));

            // Hide these cards until more logic is implemented for them.
            _carouselContainerFrameLayout.SetVisible(false, false);
            _repeatTransfersContainerFrameLayout.SetVisible(false, false);
            _moneyTransferProgressBarContainer.SetVisible(false, false);

            // Sets _cardBalance to null before any real balance exists. That null makes the
            // subscribed-and-active check in UpdateBalanceViews false, so the layout starts in the
            // unavailable-balance state.
            UpdateBalance(null);

            // Registers this activity for EvvaDor display units, which feed the carousel through
            // OnDisplayUnitsLoaded.
            AndroidEvvaDorEventTracker.EvvaDorApiInstance?.SetDisplayUnitListener(this);

            // Decides from the partner logo URL whether the toolbar shows the logo or the default
            // corporate icon.
            SetupToolbarIcon(NavigationServiceParameters.PartnerLogoUrl);
        }

        /// <summary>
        /// The base handler runs first, then each property name triggers the loader for the card it
        /// affects. Names not listed here are ignored by this switch.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.UserHasMoneyTransferTransactions):
                    LoadMoneyTransferHistoryCard();
                    break;

                case nameof(ViewModel.CanShowSecurityAlertsCard):
                    LoadSecurityAlertsCard();
                    break;

                case nameof(ViewModel.DashboardSections):
                    LoadQuickActionsCard();
                    break;

                case nameof(ViewModel.IsUserEligibleForBnpl):
                    UpdateOfferCards();
                    break;

                case nameof(ViewModel.IsUserEligibleForILOE):
                    UpdateILOECard();
                    break;

                // A nationality change reloads three cards because all of them read view-model
                // values at that moment. LoadLoyaltyCard also reads
                // UserHasMoneyTransferTransactions, so the loyalty card reflects the history flag
                // as it stands when nationality changes.
                case nameof(ViewModel.UserNationality):
                    LoadRepeatTransfersCard();
                    LoadLoyaltyCard();
                    LoadMoneyTransferChargeCard();
                    break;

                case nameof(ViewModel.CarouselCards):
                    UpdateCarouselCards();
                    break;

                case nameof(ViewModel.IsUserEligibleForProgressBanner):
                    LoadMoneyTransferProgressBarBanner();
                    break;

                case nameof(ViewModel.CardRenewalInfo):
                    LoadExpiringCardRenewalCard();
                    break;

                case nameof(ViewModel.IsFreeTransferExpiryEnabled):
                    LoadFreeTransferExpiryCard();
                    break;

                // This flag and UserHasMoneyTransferTransactions both drive the recent transfer
                // container with the same load-or-remove logic.
                case nameof(ViewModel.IsUserHasMoneyTransferHistory):
                    UpdateRecentTransferView();
                    break;
                case nameof(ViewModel.IsGoldIncentiveEnabled):
                    LoadGoldIncentiveCard();
                    break;
            }
        }

        /// <summary>
        /// Stores the balance, then picks an icon and message from the card status using
        /// case-insensitive comparison. For example, status "active" with a balance-enquiry
        /// subscription gives the user_eye icon and writes the formatted amount into the available
        /// strip. The message stays at the default, but UpdateBalanceViews hides the unavailable
        /// strip anyway. A status matching no branch keeps the eye-hide icon and the subscribe
        /// message.
        /// </summary>
        public void UpdateBalance(CardBalanceDetails cardBalance)
        {
            _cardBalance = cardBalance;

            var cardImageResourceId = Resource.Drawable.ic_eye_hide;
            var cardStatusMessage = LocalizationHelpers.GetString("Subscribe_To_View_Balance");

            // Becomes null when no balance is given.
            var cardStatus = cardBalance?.CardStatus;

            if (cardStatus.EqualsCI("Issued"))
            {
                cardImageResourceId = Resource.Drawable.user_eye;
                cardStatusMessage = LocalizationHelpers.GetString("KYC_IdRequirements_Description_2");
            }
            else if (cardStatus.EqualsCI("Validating"))
            {
                cardImageResourceId = Resource.Drawable.user_eye;
                cardStatusMessage = LocalizationHelpers.GetString("Validating_Card");
            }
            else if (cardStatus.EqualsCI("Blocked") || cardStatus.EqualsCI("HardBlocked"))
            {
                cardImageResourceId = Resource.Drawable.ic_lock_background;
                cardStatusMessage = LocalizationHelpers.GetString("BlockedBalance_BlockedCard");
            }
            else if (cardStatus.EqualsCI("Active"))
            {
                // Reads _cardBalance, which was set to cardBalance at the top of this method.
                var isBalanceModuleSubscribed = _cardBalance?.IsSubscribedToBalanceEnquiry ?? false;

                if (isBalanceModuleSubscribed)
                {
                    cardImageResourceId = Resource.Drawable.user_eye;
                    
                    // The value text is written only here, formatted to two decimals in AED, in
                    // compact form when the balance card is collapsed and full form otherwise.
                    // Scrolling calls UpdateBalanceViews, not this method, so the text keeps the
                    // format chosen at the last UpdateBalance call.
                    _balanceAvailableCollapsedValueTextView?.SetTextFormatted(_balanceViewCollapsed
                        ? CardBalanceHelpers.GetFormattedDashboardCollapsedCardBalance(this, cardBalance?.BalanceAmount, 2, "AED")
                        : CardBalanceHelpers.GetFormattedDashboardCardBalance(this, cardBalance?.BalanceAmount, 2, "AED"));
                }
                else
                {
                    cardImageResourceId = Resource.Drawable.ic_eye_hide;
                    cardStatusMessage = LocalizationHelpers.GetString("Subscribe_To_View_Balance");
                }
            }

            _balanceUnavailableCollapsedImageView?.SetImageResourceEx(this, cardImageResourceId);
            _balanceUnavailableCollapsedTitleTextView?.SetText(cardStatusMessage);

            // Reapplies strip visibility and alpha using the newly stored balance.
            UpdateBalanceViews();
        }

        /// <summary>
        /// Registers view listeners after the base class.
        /// </summary>
        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // View.SetOnScrollChangeListener exists only from API 23, so on older devices the
            // balance never collapses and IsCarouselInSight stays at its last value.
            if (SdkVersionHelpers.RunningAboveApi23())
                _scrollView?.SetOnScrollChangeListener(this);

            _referralProgramLightRootLayout?.BindClick(ReferralLayoutClick);

            // The profile tap is bound only when there is no partner logo, matching the icon
            // chosen in SetupToolbarIcon.
            if (string.IsNullOrWhiteSpace(NavigationServiceParameters.PartnerLogoUrl))
                _profileImageView.BindClick(OnProfileClick);
        }

        /// <summary>
        /// Releases the listeners in reverse order and calls the base class last.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            _referralProgramLightRootLayout?.UnbindClick(ReferralLayoutClick);

            if (SdkVersionHelpers.RunningAboveApi23())
                _scrollView?.SetOnScrollChangeListener(null);

            _profileImageView?.UnbindClick(OnProfileClick);

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Drops the stored balance and the strip references, then asks each listed container's
        /// card fragment to clean itself up before the base cleanup runs.
        /// </summary>
        protected override void Cleanup()
        {
            _cardBalance = null;

            _balanceAvailableCollapsedValueTextView.ClearText();
            _balanceAvailableCollapsedLinearLayout?.SetVisible(false, false);
            _balanceAvailableCollapsedLinearLayout = null;

            _balanceUnavailableCollapsedLinearLayout = null;
            _balanceUnavailableCollapsedTitleTextView = null;
            _balanceUnavailableCollapsedImageView = null;

            // Each call skips containers that hold no fragment or a fragment that is not a
            // FragmentBase.
            CleanupDashboardCard(Resource.Id.balanceCardContainer);
            CleanupDashboardCard(Resource.Id.salaryAdvanceCardContainer);
            CleanupDashboardCard(Resource.Id.loyaltyCardContainerFrameLayout);
            CleanupDashboardCard(Resource.Id.moneyTransferRatesCardContainer);
            CleanupDashboardCard(Resource.Id.moneyTransferChargeCardContainer);
            CleanupDashboardCard(Resource.Id.moneyTransferChargePhCardContainer);
            CleanupDashboardCard(Resource.Id.moneyTransferProgressBarContainer);
            CleanupDashboardCard(Resource.Id.recentTransferCardContainer);
            CleanupDashboardCard(Resource.Id.rechargeCardContainer);
            CleanupDashboardCard(Resource.Id.tipsCardContainerFrameLayout);
            CleanupDashboardCard(Resource.Id.contactUsCardContainer);
            CleanupDashboardCard(Resource.Id.smsServicesCardContainer);
            CleanupDashboardCard(Resource.Id.billPaymentsCardContainer);
            CleanupDashboardCard(Resource.Id.atmPinCardContainer);
            CleanupDashboardCard(Resource.Id.directTransferCardContainer);
            CleanupDashboardCard(Resource.Id.referralProgramCardContainer);
            CleanupDashboardCard(Resource.Id.bnplCardContainerFrameLayout);
            CleanupDashboardCard(Resource.Id.quickActionsCardContainer);
            CleanupDashboardCard(Resource.Id.repeatTransfersContainerFrameLayout);
            CleanupDashboardCard(Resource.Id.expiringCardRenewalContainer);
            CleanupDashboardCard(Resource.Id.freeTransferExpiryContainerFrameLayout);
            CleanupDashboardCard(Resource.Id.goldIncentiveContainerFrameLayout);

            base.Cleanup();
        }

        /// <summary>
        /// Chooses the initial card set by user role. The light referral banner starts hidden and
        /// can be shown later by UpdateOfferCards.
        /// </summary>
        private void LoadDashboardCards()
        {
            // Load referral
            _referralProgramLightRootLayout?.SetVisible(false, false);
            LoadDashboardCard(Resource.Id.balanceCardContainer);

            // Exchange-house users get the money transfer, loyalty, salary advance and referral
            // containers hidden instead of loaded. LoadDashboardCard would also refuse to fill
            // them.
            if (NavigationServiceParameters.Configuration.UserRole.EqualsCI("ExchangeHouseUser"))
            {
                // ReSharper disable once PossibleNullReferenceException
                FindViewById<FrameLayout>(Resource.Id.loyaltyCardContainerFrameLayout).SetVisible(false, false);
                FindViewById<FrameLayout>(Resource.Id.moneyTransferRatesCardContainer).SetVisible(false, false);
                FindViewById<FrameLayout>(Resource.Id.moneyTransferChargeCardContainer).SetVisible(false, false);
                FindViewById<FrameLayout>(Resource.Id.moneyTransferChargePhCardContainer).SetVisible(false, false);
                FindViewById<FrameLayout>(Resource.Id.recentTransferCardContainer).SetVisible(false, false);
                FindViewById<FrameLayout>(Resource.Id.salaryAdvanceCardContainer).SetVisible(false, false);
                FindViewById<FrameLayout>(Resource.Id.referralProgramCardContainer).SetVisible(false, false);
            }
            else
            {
                LoadDashboardCard(Resource.Id.salaryAdvanceCardContainer);
                LoadDashboardCard(Resource.Id.moneyTransferRatesCardContainer);
                LoadDashboardCard(Resource.Id.referralProgramCardContainer);
            }

            LoadDashboardCard(Resource.Id.atmPinCardContainer);
            LoadDashboardCard(Resource.Id.directTransferCardContainer);

            // The contact-us card is loaded only for the DirectUser role.
            if (NavigationServiceParameters.Configuration.UserRole.EqualsCI("DirectUser"))
                LoadDashboardCard(Resource.Id.contactUsCardContainer);

            LoadDashboardCard(Resource.Id.rechargeCardContainer);
            LoadDashboardCard(Resource.Id.tipsCardContainerFrameLayout);
            LoadDashboardCard(Resource.Id.billPaymentsCardContainer);
        }

        /// <summary>
        /// Does nothing when the container already holds a fragment. Repeated property changes
        /// therefore keep the existing card instead of recreating it, and the stored fragment
        /// fields keep their earlier instances. For exchange-house users, seven money-transfer and
        /// offer containers are also refused, and ids with no fragment mapping return early.
        /// </summary>
        private void LoadDashboardCard(int cardContainerId)
        {
            if (SupportFragmentManager.FindFragmentById(cardContainerId) != null)
                return;

            if (NavigationServiceParameters.Configuration.UserRole.EqualsCI("ExchangeHouseUser"))
            {
                switch (cardContainerId)
                {
                    case Resource.Id.loyaltyCardContainerFrameLayout:
                    case Resource.Id.moneyTransferChargeCardContainer:
                    case Resource.Id.moneyTransferChargePhCardContainer:
                    case Resource.Id.recentTransferCardContainer:
                    case Resource.Id.moneyTransferRatesCardContainer:
                    case Resource.Id.referralProgramCardContainer:
                    case Resource.Id.salaryAdvanceCardContainer:
                        return;
                }
            }

            var fragment = GetDashboardCardTypeFromContainerId(cardContainerId);

            if (fragment == null)
                return;

            // Replace swaps in the fragment. CommitAllowingStateLoss avoids the exception a normal
            // commit throws after the activity state is saved, but the change may then be lost on
            // restore. The using block disposes the transaction wrapper after the commit.
            using (var transaction = SupportFragmentManager.BeginTransaction())
            {
                transaction.Replace(cardContainerId, fragment);
                transaction.CommitAllowingStateLoss();
            }
        }

        /// <summary>
        /// Loads the recent transfer card when history exists. Otherwise it hides the container and
        /// removes the fragment. Loading does not set the container visible again.
        /// </summary>
        private void UpdateRecentTransferView()
        {
            if (ViewModel?.IsUserHasMoneyTransferHistory ?? false)
            {
                LoadDashboardCard(Resource.Id.recentTransferCardContainer);
                return;
            }

            FindViewById<FrameLayout>(Resource.Id.recentTransferCardContainer).SetVisible(false, false);
            RemoveDashboardCard(Resource.Id.recentTransferCardContainer);
        }

        /// <summary>
        /// Maps a container id to a fresh card fragment. The rates card and the two charge
        /// fragments are also stored in fields. Unknown ids return null, and so does the loyalty
        /// container for exchange-house users.
        /// </summary>
        private FragmentBase GetDashboardCardTypeFromContainerId(int cardContainerId)
        {
            switch (cardContainerId)
            {
                case Resource.Id.balanceCardContainer:
                    return new BalanceCardFragment();

                case Resource.Id.rechargeCardContainer:
                    return new RechargeCardFragment();

                case Resource.Id.loyaltyCardContainerFrameLayout:
                    return NavigationServiceParameters.Configuration.UserRole.EqualsCI("ExchangeHouseUser")
                        ? null
                        : new LoyaltyCardFragment();

                case Resource.Id.repeatTransfersContainerFrameLayout:
                    return new RepeatTransfersCardFragment();

                case Resource.Id.moneyTransferRatesCardContainer:
                    _moneyTransferRatesCardFragment = new MoneyTransferRatesCardFragment();
                    return _moneyTransferRatesCardFragment;

                case Resource.Id.moneyTransferChargeCardContainer:
                    _moneyTransferChargeFragment = new MoneyTransferChargeFragment();
                    return _moneyTransferChargeFragment;

                case Resource.Id.moneyTransferChargePhCardContainer:
                    _moneyTransferChargePhillipinesFragment = new MoneyTransferChargePhillipinesFragment();
                    return _moneyTransferChargePhillipinesFragment;

                case Resource.Id.moneyTransferProgressBarContainer:
                    return new MoneyTransferProgressBarFragment();

                case Resource.Id.recentTransferCardContainer:
                    return new RecentTransferCardFragment();

                case Resource.Id.smsServicesCardContainer:
                    return new SmsServicesCardFragment();

                case Resource.Id.tipsCardContainerFrameLayout:
                    return new TipsCardFragment();

                case Resource.Id.carouselContainerFrameLayout:
                    return new CarouselCardFragment();

                case Resource.Id.contactUsCardContainer:
                    return new ContactUsCardFragment();

                case Resource.Id.atmPinCardContainer:
                    return new AtmPinCardFragment();

                case Resource.Id.directTransferCardContainer:
                    return new DirectTransferCardFragment();

                case Resource.Id.salaryAdvanceCardContainer:
                    return new SalaryAdvanceCardFragment();

                case Resource.Id.billPaymentsCardContainer:
                    return new BillPaymentsCardFragment();
                
                case Resource.Id.referralProgramCardContainer:
                    return new ReferralProgramCardFragment();

                case Resource.Id.bnplCardContainerFrameLayout:
                    return new BNPLCardFragment();

                case Resource.Id.iloeCardContainerFrameLayout:
                    return new ILOECardFragment();

                case Resource.Id.quickActionsCardContainer:
                    return new QuickActionsCardFragment();

                case Resource.Id.expiringCardRenewalContainer:
                    return new ExpiringCardRenewalFragment();

                case Resource.Id.freeTransferExpiryContainerFrameLayout:
                    return new FreeTransferExpiryCardFragment();

                case Resource.Id.goldIncentiveContainerFrameLayout:
                    return new GoldIncentiveCardFragment();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Calls Cleanup only when the container holds a FragmentBase. Empty containers and other
        /// fragment types are skipped.
        /// </summary>
        private void CleanupDashboardCard(int containerId) => (SupportFragmentManager.FindFragmentById(containerId) as FragmentBase)?.Cleanup();

        /// <summary>
        /// Chooses the money transfer card from nationality, and the order of the cases matters.
        /// For PAK with the Pakistan fee enabled, the send-money card wins even if the transfer fee
        /// is also enabled. PAK, IND or NPL with only the transfer fee get the charge card, and PHL
        /// with the transfer fee gets the Philippines card. Any other nationality, including null,
        /// falls to the default send-money path.
        /// </summary>
        private void LoadMoneyTransferChargeCard()
        {
            // Makes the rates container visible first. LoadSendMoneyCardView hides it again when
            // the country is not eligible.
            _moneyTransferRatesCardContainerFrameLayout.SetVisible(true, false);

            switch (ViewModel.UserNationality)
            {
                case "PAK" when ViewModel.IsPakistanFeeEnabled:
                    LoadSendMoneyCardView();
                    break;
                case "PAK" when ViewModel.IsTransferFeeEnabled:
                    LoadMoneyTransferChargeContainer();
                    break;
                case "IND" when ViewModel.IsTransferFeeEnabled:
                case "NPL" when ViewModel.IsTransferFeeEnabled:
                    LoadMoneyTransferChargeContainer();
                    break;
                case "PHL" when ViewModel.IsTransferFeeEnabled:
                    // Loads the Philippines card and removes the other two cards so only one money
                    // transfer card remains.
                    LoadDashboardCard(Resource.Id.moneyTransferChargePhCardContainer);
                    RemoveDashboardCard(Resource.Id.moneyTransferChargeCardContainer);
                    RemoveDashboardCard(Resource.Id.moneyTransferRatesCardContainer);
                    break;
                // Reached only when the flags above are false, so no card is loaded or removed for
                // these nationalities.
                case "PAK":
                case "IND":
                case "NPL":
                case "PHL":
                    break;
                default:
                    LoadSendMoneyCardView();
                    break;
            }
        }

        /// <summary>
        /// Shows the general charge card and removes the Philippines and rates cards, leaving one
        /// money transfer card.
        /// </summary>
        private void LoadMoneyTransferChargeContainer()
        {
            LoadDashboardCard(Resource.Id.moneyTransferChargeCardContainer);
            RemoveDashboardCard(Resource.Id.moneyTransferChargePhCardContainer);
            RemoveDashboardCard(Resource.Id.moneyTransferRatesCardContainer);
        }

        /// <summary>
        /// Removes both charge cards, then loads the rates card only for eligible countries.
        /// Otherwise it hides the rates container, which may still hold an earlier fragment.
        /// </summary>
        private void LoadSendMoneyCardView()
        {
            RemoveDashboardCard(Resource.Id.moneyTransferChargeCardContainer);
            RemoveDashboardCard(Resource.Id.moneyTransferChargePhCardContainer);
            var isEligible = ViewModel?.IsEligibleCountryForSendMoneyCard ?? false;

            if (isEligible)
            {
                LoadDashboardCard(Resource.Id.moneyTransferRatesCardContainer);
                return;
            }

            _moneyTransferRatesCardContainerFrameLayout.SetVisible(false, false);
        }

        /// <summary>
        /// Makes the container visible before loading the banner, because SetupControls hid it.
        /// When the user is ineligible, it hides the container and removes the banner.
        /// </summary>
        private void LoadMoneyTransferProgressBarBanner()
        {
            var isEligibleForBanner = ViewModel?.IsUserEligibleForProgressBanner ?? false;

            if (isEligibleForBanner)
            {
                _moneyTransferProgressBarContainer?.SetVisible(true, false);
                LoadDashboardCard(Resource.Id.moneyTransferProgressBarContainer);
                return;
            }

            _moneyTransferProgressBarContainer?.SetVisible(false, false);
            RemoveDashboardCard(Resource.Id.moneyTransferProgressBarContainer);
        }

        /// <summary>
        /// Same rule as UpdateRecentTransferView, driven by UserHasMoneyTransferTransactions. A
        /// null view model counts as no history.
        /// </summary>
        private void LoadMoneyTransferHistoryCard()
        {
            var userHasTransferHistory = ViewModel?.UserHasMoneyTransferTransactions ?? false;

            if (userHasTransferHistory)
            {
                LoadDashboardCard(Resource.Id.recentTransferCardContainer);
                return;
            }
            
            FindViewById<FrameLayout>(Resource.Id.recentTransferCardContainer).SetVisible(false, false);
            RemoveDashboardCard(Resource.Id.recentTransferCardContainer);
        }

        /// <summary>
        /// Shows the container, which SetupControls hid, and loads the card when repeat transfers
        /// are enabled. Otherwise it hides the container and removes the card.
        /// </summary>
        private void LoadRepeatTransfersCard()
        {
            var isEligible = ViewModel?.IsRepeatTransfersEnabled ?? false;

            if (isEligible)
            {
                _repeatTransfersContainerFrameLayout?.SetVisible(true, false);
                LoadDashboardCard(Resource.Id.repeatTransfersContainerFrameLayout);
                return;
            }

            _repeatTransfersContainerFrameLayout?.SetVisible(false, false);
            RemoveDashboardCard(Resource.Id.repeatTransfersContainerFrameLayout);
        }

        /// <summary>
        /// Both conditions must hold. For example, a user with transfer history and the no-loyalty
        /// flag false gets the card, while a user with history but the no-loyalty flag true has the
        /// card removed and the container hidden.
        /// </summary>
        private void LoadLoyaltyCard()
        {
            var noLoyalty = ViewModel?.IsNoLoyaltyEnabled ?? false;
            var userHasTransferHistory = ViewModel?.UserHasMoneyTransferTransactions ?? false;

            if (userHasTransferHistory && !noLoyalty)
            {
                _loyaltyCardContainerFrameLayout?.SetVisible(true, false);
                LoadDashboardCard(Resource.Id.loyaltyCardContainerFrameLayout);
                return;
            }
            
            _loyaltyCardContainerFrameLayout?.SetVisible(false, false);
            RemoveDashboardCard(Resource.Id.loyaltyCardContainerFrameLayout);
        }

        /// <summary>
        /// The combined flag is true only for a subscribed card whose status is Active, and a null
        /// balance gives false. Neither strip reaches alpha 1 while the balance card is still in
        /// view. Once collapsed, exactly one strip becomes opaque: the value strip for subscribed
        /// active cards, the status strip otherwise.
        /// </summary>
        private void UpdateBalanceViews()
        {
            var balanceModuleIsSubscribedAndCardActive = (_cardBalance?.IsSubscribedToBalanceEnquiry ?? false)
                                                         && _cardBalance?.CardStatus.EqualsCI("Active") == true;

            // Value Available
            _balanceAvailableCollapsedLinearLayout?.SetVisible(balanceModuleIsSubscribedAndCardActive, !_balanceViewCollapsed);
            // SetDuration(0) applies the alpha at once. SetListener(null) clears any listener left
            // on the shared view animator.
            _balanceAvailableCollapsedLinearLayout
                ?.Animate().Alpha(_balanceViewCollapsed && balanceModuleIsSubscribedAndCardActive ? 1 : 0)
                .SetDuration(0).SetListener(null);

            // Value Unavailable
            _balanceUnavailableCollapsedLinearLayout?.SetVisible(!balanceModuleIsSubscribedAndCardActive, false);
            _balanceUnavailableCollapsedLinearLayout
                ?.Animate().Alpha(_balanceViewCollapsed && !balanceModuleIsSubscribedAndCardActive ? 1 : 0)
                .SetDuration(0).SetListener(null);
        }

        /// <summary>
        /// Loads the SMS services card only when the flag is exactly true. A null view model
        /// removes it.
        /// </summary>
        private void LoadSecurityAlertsCard()
        {
            if (ViewModel?.CanShowSecurityAlertsCard == true)
            {
                LoadDashboardCard(Resource.Id.smsServicesCardContainer);
                return;
            }

            RemoveDashboardCard(Resource.Id.smsServicesCardContainer);
        }


        /// <summary>
        /// Any null in the chain from view model to QuickActionResponse counts as inactive and
        /// removes the card.
        /// </summary>
        private void LoadQuickActionsCard()
        {
            if (ViewModel?.DashboardSections?.QuickActionResponse?.IsActive == true)
                LoadDashboardCard(Resource.Id.quickActionsCardContainer);
            else
                RemoveDashboardCard(Resource.Id.quickActionsCardContainer);
        }
        /// <summary>
        /// Starts the referral command without awaiting the returned task.
        /// </summary>
        private void ReferralLayoutClick(object sender, System.EventArgs e)
        {
            ViewModel?.ReferralProgramAsyncCommand?.ExecuteAsync();
        }

        /// <summary>
        /// Runs on every scroll step. It recomputes collapse, then strip visibility. For a display
        /// 2000 px high, the threshold is 500, so scrollY 499 gives true and 500 gives false. A
        /// null display size makes the lifted comparison null, which gives false.
        /// </summary>
        public void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
        {
            SetBalanceViewCollapsed();
            UpdateBalanceViews();

            IsCarouselInSight = scrollY < DisplayHelpers.GetDisplaySize(this)?.Height / 4 == true;
        }

        /// <summary>
        /// Starts the profile command and hands the task to FireAndForgetSafeAsync rather than
        /// awaiting it.
        /// </summary>
        private void OnProfileClick(object sender, System.EventArgs e)
        {
            ViewModel?.OnProfileAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();
        }

        /// <summary>
        /// A BNPL-eligible user gets the BNPL card, and the light referral banner is shown only for
        /// DirectUser accounts that are not BNPL-eligible. For example, a DirectUser who becomes
        /// eligible sees the banner hidden. This method does not remove the BNPL card when the user
        /// is ineligible.
        /// </summary>
        private void UpdateOfferCards()
        {
            var isBNPLEligible = ViewModel?.IsUserEligibleForBnpl ?? false;

            if (isBNPLEligible)
                LoadDashboardCard(Resource.Id.bnplCardContainerFrameLayout);

            _referralProgramLightRootLayout?.SetVisible(NavigationServiceParameters.Configuration.UserRole.EqualsCI("DirectUser") && !isBNPLEligible, false);
        }

        /// <summary>
        /// Loads the renewal card whenever renewal info exists. A null value leaves any existing
        /// card in place.
        /// </summary>
        private void LoadExpiringCardRenewalCard()
        {
            var isEligibleExpiringCard = ViewModel?.CardRenewalInfo != null;

            if (isEligibleExpiringCard)
                LoadDashboardCard(Resource.Id.expiringCardRenewalContainer);
        }

        /// <summary>
        /// Loads the ILOE card only when the user is eligible. Nothing is removed otherwise.
        /// </summary>
        private void UpdateILOECard()
        {
            var isEligibleILOE = ViewModel?.IsUserEligibleForILOE ?? false;

            if (isEligibleILOE)
            {
                LoadDashboardCard(Resource.Id.iloeCardContainerFrameLayout);
            }
        }

        /// <summary>
        /// The carousel is shown for exchange-house users, whose role is read from UserProfile, or
        /// for subscribed cards with Active status. It is not hidden again here. Because the
        /// balance check uses _cardBalance, the result depends on whether UpdateBalance ran before
        /// CarouselCards changed.
        /// </summary>
        public void UpdateCarouselCards()
        {
            var balanceModuleIsSubscribed = _cardBalance?.IsSubscribedToBalanceEnquiry ?? false;
            // When _cardBalance is null, the null-conditional chain yields null and the check
            // becomes false.
            var cardStatusIsActive = _cardBalance?.CardStatus.EqualsCI("Active") ?? false;
            var showCarouselForExchangeUser = ViewModel?.UserProfile?.Role.EqualsCI("ExchangeHouseUser") ?? false;

            if (showCarouselForExchangeUser || (balanceModuleIsSubscribed && cardStatusIsActive))
            {
                LoadDashboardCard(Resource.Id.carouselContainerFrameLayout);
                _carouselContainerFrameLayout.SetVisible(true, false);
            }
        }

        /// <summary>
        /// Starts from not collapsed. GetLocalVisibleRect returns false only when no part of the
        /// balance container is on screen, and it overwrites scrollBounds with the visible area.
        /// When the container is null, the flag stays false.
        /// </summary>
        private void SetBalanceViewCollapsed()
        {
            _balanceViewCollapsed = false;

            var scrollBounds = new Rect();
            _scrollView.GetHitRect(scrollBounds);

            if (_balanceCardContainer != null)
            {
                var balanceContainerBounds = new Rect();
                _balanceCardContainer.GetGlobalVisibleRect(balanceContainerBounds);

                _balanceViewCollapsed = !_balanceCardContainer.GetLocalVisibleRect(scrollBounds);
            }
        }

        /// <summary>
        /// Does nothing when the container is empty. The using declaration disposes the transaction
        /// when the method returns, after the commit.
        /// </summary>
        private void RemoveDashboardCard(int cardContainerId)
        {
            var cardFragmentToRemove = SupportFragmentManager.FindFragmentById(cardContainerId);

            if (cardFragmentToRemove is null)
                return;

            using var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Remove(cardFragmentToRemove);
            transaction.CommitAllowingStateLoss();
        }

        /// <summary>
        /// Callback from the display-unit SDK, ignored for a null view model or an empty or null
        /// list. If carousel cards already exist, the current cards are resent to the update
        /// command and the new units are not read. Otherwise each unit's contents are flattened
        /// into carousel card view models. For example, units with 3 and 2 items give 5 cards, and
        /// the first three carry the first unit's id.
        /// </summary>
        public void OnDisplayUnitsLoaded(IList<EvvaDorDisplayUnit> p0)
        {
            if (ViewModel == null || p0 == null || p0.Count <= 0)
                return;

            if (ViewModel.CarouselCards.Any())
            {
                if (ViewModel == null)
                    return;

                ViewModel.UpdateCarouselCardsAsyncCommand.ExecuteAsync(ViewModel?.CarouselCards)
                    .FireAndForgetSafeAsync();

                return;
            }

            var carouselCards = new List<CarouselCardViewModel>();

            foreach (var displayUnit in p0)
            {
                // Units with null contents add no cards.
                if (displayUnit?.Contents != null)
                {
                    foreach (var displayUnitItem in displayUnit.Contents)
                    {
                        carouselCards.Add(new CarouselCardViewModel(displayUnitItem.Title, displayUnitItem.Media, displayUnitItem.ActionUrl, displayUnit.UnitID));
                    }
                }
            }

            // The update command runs only when at least one card was built.
            if (ViewModel != null && carouselCards.Any())
            {
                ViewModel.UpdateCarouselCardsAsyncCommand.ExecuteAsync(carouselCards)
                    .FireAndForgetSafeAsync();
            }
        }

        /// <summary>
        /// With a logo URL, the image gets fixed 300 by 150 LinearLayout parameters and loads the
        /// logo from the URL. Otherwise it shows the corporate icon drawable. Nothing happens if
        /// the image view was not found.
        /// </summary>
        private void SetupToolbarIcon(string partnerLogoUrl)
        {
            if (_profileImageView != null)
            {
                if (!string.IsNullOrWhiteSpace(partnerLogoUrl))
                {
                    _profileImageView.LayoutParameters = new LinearLayout.LayoutParams(300, 150);
                    _profileImageView.SetImageResourceEx(this, partnerLogoUrl, ImageUrlTypes.Url, 0, 0, false);
                }
                else
                    _profileImageView.SetImageDrawable(GetDrawable(Resource.Drawable.ic_corporate_icon));
            }
        }

        /// <summary>
        /// Returns early without a view model. When enabled, it shows the container before loading
        /// the card. Otherwise it removes the card, then hides the container.
        /// </summary>
        private void LoadFreeTransferExpiryCard()
        {
            if (ViewModel == null)
                return;

            if (ViewModel.IsFreeTransferExpiryEnabled)
            {
                _freeTransferExpiryContainerFrameLayout?.SetVisible(true, false);
                LoadDashboardCard(Resource.Id.freeTransferExpiryContainerFrameLayout);
            }
            else
            {
                RemoveDashboardCard(Resource.Id.freeTransferExpiryContainerFrameLayout);
                _freeTransferExpiryContainerFrameLayout?.SetVisible(false, false);
            }
        }

        /// <summary>
        /// Follows the same order as LoadFreeTransferExpiryCard, driven by IsGoldIncentiveEnabled.
        /// </summary>
        private void LoadGoldIncentiveCard()
        {
            if (ViewModel == null)
                return;

            if (ViewModel.IsGoldIncentiveEnabled)
            {
                _goldIncentiveContainerFrameLayout?.SetVisible(true, false);
                LoadDashboardCard(Resource.Id.goldIncentiveContainerFrameLayout);
            }
            else
            {
                RemoveDashboardCard(Resource.Id.goldIncentiveContainerFrameLayout);
                _goldIncentiveContainerFrameLayout?.SetVisible(false, false);
            }
        }
    }
}
