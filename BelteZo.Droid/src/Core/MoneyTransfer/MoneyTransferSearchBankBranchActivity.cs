/*
 * Shows a searchable list of bank branches supplied by the view model, filters it by name or
 * address as the user types, and during a guided walkthrough lays a one-time tooltip over the
 * list. The view model pushes the full list by executing UpdateAllBranchesAsyncCommand, which this
 * activity assigns on subscribe and clears on unsubscribe. That list is copied into _branches.
 * Each search text change filters _branches after a short delay and hands the result, with the
 * current search text for highlighting, to the adapter. The empty-result labels are toggled from
 * the same list that goes to the adapter. Analytics events are logged for search, scroll, field
 * focus and tooltip close.
 */
using Android.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MoneyTransfer.BankSearch;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip.Settings;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using System.Threading.Tasks;

namespace BelteZo.Droid.Core.MoneyTransfer
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class MoneyTransferSearchBankBranchActivity : ActivityBase<MoneyTransferSearchBankBranchViewModel>, IOnCloseListener
	{
		#region Constants

		/// <summary>
		/// Delay in milliseconds between a search text change and applying it; each change posts
		/// its own delayed run with the text captured at that moment.
		/// </summary>
		private const int FilterTimerInterval = 200;

		#endregion

		#region Properties

		protected override int LayoutId => Resource.Layout.MoneyTransferSearchBankBranchActivity;

		protected override int StatusBarColorResourceId => Resource.Color.c34;

		protected override int BackgroundColorResourceId => Resource.Color.c34;

		#endregion

		#region Fields

		/// <summary>
		/// Unfiltered branch list from the view model; filtering starts from it and blank search
		/// text restores it. Null until the view model pushes data.
		/// </summary>
		private List<MoneyTransferBankBranch> _branches;
		private EditText _inputSearch;
		private NestedRecyclerView _branchesRecyclerView;
		private OffsetDecorator _offsetDecorator;
		private MoneyTransferSearchBankBranchAdapter _adapter;
		private Tooltip _tooltip;
		private TextView _tvNoResults;
		private TextView _tvNoBanksDes;
		private TextView _tvTitle;
		private ImageView _iconClose;
		private ElriFen _progressBar;
		private AppCompatImageView _helpImageView;

		#endregion

		#region Setup

		/// <summary>
		/// With stories enabled, a toolbar layout that holds the animated help image is used;
		/// otherwise the base toolbar is used.
		/// </summary>
		protected override int GetToolbarLayoutId()
		{
			if(NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
			{
				return Resource.Layout.MoneyTransferBankSearchToolbarLayout;
			}

			return base.GetToolbarLayoutId();
		}

		protected override void FindToolbarControls()
		{
			base.FindToolbarControls();

			// Toolbar
			_helpImageView = Toolbar?.FindViewById<AppCompatImageView>(Resource.Id.mt_help_ImageView);
		}

		protected override void SetupToolbarControls()
		{
			base.SetupToolbarControls();

			// Stories mode shows the help GIF and fixes the toolbar height to the image height;
			// otherwise the help image is hidden.
			if(NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
			{
				_helpImageView.SetVisible(true, false);
				_helpImageView.LoadGIF(this, Resource.Drawable.banks);

				// Set a fixed height for the toolbar.
				if(Toolbar?.LayoutParameters != null)
				{
					Toolbar.LayoutParameters.Height = (int) Resources.GetDimension(Resource.Dimension.toolbar_image_height);
				}
			}
			else
			{
				_helpImageView.SetVisible(false, false);
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// The tooltip is built only inside the money-transfer guided walkthrough, only if it
			// has not yet been marked shown on this screen, and only for the walkthrough's
			// country.
			if(!NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough
				|| Globals.GuidedWalkthrough.IsShownInSelectBankBranchScreen)
			{
				return;
			}

			// Comparing the result with true makes a null view model, country or code count as no
			// match, so no tooltip appears.
			bool isBeneficiaryCountry = ViewModel?.SelectedCountry?.Code3.EqualsCI(NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry) == true;

			if(!isBeneficiaryCountry)
			{
				return;
			}

			// Audio URL for this step, picked by identifier; an empty string when the multimedia
			// list or the matched URL is null.
			string audioFile = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia?.First(x => x.Identifier == "AddBeneficiary_SearchBankBranch")?.Url ?? string.Empty;
			string hintText = GuidedWalkthroughHelpers.GetHintText("AddBeneficiary_SearchBankBranch", NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
			string hintDesText = GuidedWalkthroughHelpers.GetHintDescriptionText("AddBeneficiary_SearchBankBranch", NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);

			// The tooltip is anchored to the branch list and drawn above it, with a rounded
			// highlight, a close button and this activity as close listener, so closing it reaches
			// OnClose.
			_tooltip = Tooltip.Make(this, new[] { _branchesRecyclerView }, hintText, hintDesText)
				.WithAudio(audioFile)
				.WithCustomSettings(new TooltipSettings
				{
					TextColor = Color.White,
					Gravity = GravityFlags.Top
				})
				.WithOverlay(new OverlaySettings
				{
					HighlightRadius = 8,
					HighlightShape = HighlightShapes.RectangularRounded,
					IsMatchParent = true,
					Offset = 0f,
					WindowBackgroundColor = Color.Black
				})
				.WithIndicator(new IndicatorSettings
				{
					Color = Color.Black,
					Type = IndicatorType.ArrowHeadPopup
				})
				.WithAnimation()
				.WithCloseButton()
				.WithDismiss(false, false, true)
				.WithExternalCloseListener(this)
				.Setup();

			_tooltip?.Show();

			// In the without-banner experiment the shown flag is left unset, so the guard above
			// lets the tooltip appear again on later visits.
			if(!Globals.GuidedWalkthrough.IsInGwWithoutBannerExperiment)
			{
				Globals.GuidedWalkthrough.IsShownInSelectBankBranchScreen = true;
			}

			var eventData = new Dictionary<string, string>
			{
				["Source"] = ViewModel?.NavigationKey ?? string.Empty
			};

			ViewModel?.EventTracker?.Log("v2_transfer_gw_seen", eventData);
		}

		protected override void FindControls()
		{
			base.FindControls();

			_branchesRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.mtsbb_Branches_RecyclerView);
			_iconClose = FindViewById<ImageView>(Resource.Id.mtsbb_iconClose);
			_inputSearch = FindViewById<EditText>(Resource.Id.mtsbb_EditText_Search);
			_tvNoResults = FindViewById<TextView>(Resource.Id.mtsbb_no_results_TextView);
			_tvNoBanksDes = FindViewById<TextView>(Resource.Id.mtsbb_no_banks_des_TextView);

			// Progress bar
			_progressBar = FindViewById<ElriFen>(Resource.Id.transaction_progress_bar);

			// Toolbar
			_tvTitle = FindViewById<TextView>(Resource.Id.mtsbb_textView_Title);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			SetupBranchesRecyclerView();
			SetupSearchEditText();
			SetupSearchViews();
		}

		/// <summary>
		/// Assigning the command hands the view model a way to push branch lists in; it is set to
		/// null again on unsubscribe, so no list can be pushed through it outside the subscribed
		/// period.
		/// </summary>
		protected override void SubscribeToViewModelEvents()
		{
			base.SubscribeToViewModelEvents();

			if(ViewModel != null)
			{
				ViewModel.UpdateAllBranchesAsyncCommand = Command<IReadOnlyList<MoneyTransferBankBranch>>.Async(UpdateBranchesAsync);
			}

			_helpImageView.BindClick(OnHelpImageViewClicked);
		}

		protected override void UnsubscribeFromViewModelEvents()
		{
			if(ViewModel != null)
			{
				ViewModel.UpdateAllBranchesAsyncCommand = null;
			}

			_helpImageView.UnbindClick(OnHelpImageViewClicked);

			base.UnsubscribeFromViewModelEvents();
		}

		/// <summary>
		/// A null busy state counts as not busy and hides the progress bar shown by
		/// SetupSearchViews.
		/// </summary>
		protected override void SetIsBusyViewState(bool? isBusy)
		{
			base.SetIsBusyViewState(isBusy);

			_progressBar?.SetVisible(isBusy ?? false);
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			if(_inputSearch != null)
				_inputSearch.TextChanged += OnInputTextChanged;

			if (_inputSearch != null)
				_inputSearch.FocusChange += OnInputFocusChange;

			if (_branchesRecyclerView != null)
				_branchesRecyclerView.ScrollChange += OnScrollChange;

			_iconClose.BindClick(ClearFilter);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			if(_inputSearch != null)
				_inputSearch.TextChanged -= OnInputTextChanged;

			if (_inputSearch != null)
				_inputSearch.FocusChange -= OnInputFocusChange;

			_iconClose.UnbindClick(ClearFilter);

			if(_branchesRecyclerView != null)
				_branchesRecyclerView.ScrollChange -= OnScrollChange;

			base.UnsubscribeFromViewEvents();
		}

		/// <summary>
		/// Pauses the walkthrough audio while the screen is not in the foreground.
		/// </summary>
		protected override void OnPause()
		{
			_tooltip?.GetAudioPlayer().Pause();

			base.OnPause();
		}

		protected override void OnStop()
		{
			// The tooltip is dismissed and dropped on stop; OnCreate is the only place that builds
			// one, so it does not reappear when the screen resumes.
			_tooltip?.Dismiss();
			_tooltip = null;

			base.OnStop();
		}

		protected override void Cleanup()
		{
			_tooltip?.Dismiss();
			_tooltip = null;

			base.Cleanup();
		}

		#endregion

		#region IOnCloseListener implementation

		/// <summary>
		/// Closing the tooltip logs a cancel event and marks the walkthrough as left and done; the
		/// status update runs without being awaited.
		/// </summary>
		public void OnClose(Tooltip tooltip)
		{
			var eventData = new Dictionary<string, string>
			{
				["CancelSource"] = ViewModel?.NavigationKey ?? string.Empty
			};

			ViewModel?.EventTracker?.Log("v2_transfer_gw_cancel", eventData);

			GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(isInMTGuidedWalkthrough: false, isMTGuidedWalkthroughDone: true).FireAndForgetSafeAsync();
		}

		#endregion

		#region Methods

		private void SetupSearchEditText()
		{
			if(_inputSearch != null)
			{
				// The handler is detached while the text is reset, so the reset neither logs a
				// search event nor posts a filter run.
				_inputSearch.TextChanged -= OnInputTextChanged;
				_inputSearch.Text = string.Empty;
				_inputSearch.TextChanged += OnInputTextChanged;

				// Hint text with the search icon drawn in front of it.
				_inputSearch.HintFormatted = this.GetFormattedText(Resource.Drawable.search, LocalizationHelpers.GetString("MoneyTransfer_BankSearch_Beneficiaries_Branch_Hint"), Resource.Color.c14, 14, isUnderlined: false);
			}

			_tvTitle?.SetText(LocalizationHelpers.GetString("MoneyTransfer_BankBranch_TitleLabel"));

			// The clear icon stays hidden until text is entered; OnInputTextChanged toggles it.
			_iconClose.SetVisible(false);
		}

		private void SetupBranchesRecyclerView()
		{
			if(_branchesRecyclerView == null)
				return;

			LinearLayoutManager linearLayoutManager = new LinearLayoutManager(this);
			_branchesRecyclerView.SetLayoutManager(linearLayoutManager);

			Drawable drawable = ResourceHelpers.GetDrawable(this, Resource.Drawable.recyclerview_divider_line);
			DividerItemDecoration divider = new DividerItemDecoration(this, linearLayoutManager.Orientation) { Drawable = drawable };
			_branchesRecyclerView.AddItemDecoration(divider);
			
			// The offset decorator is kept in a field and added only when that field is still
			// null.
			if(_offsetDecorator == null)
			{
				_offsetDecorator = new OffsetDecorator(this, 3);
				_branchesRecyclerView.AddItemDecoration(_offsetDecorator);
			}
		}

		/// <summary>
		/// The progress bar shows until the busy state turns false; the empty-result labels stay
		/// hidden until a list arrives.
		/// </summary>
		private void SetupSearchViews()
		{
			_progressBar.SetVisible(true);

			_tvNoResults.SetVisible(false);
			_tvNoBanksDes.SetVisible(false);
		}

		/// <summary>
		/// Each change logs a search event and updates the clear icon and the no-results caption.
		/// After 200 ms it shows the full list for blank text or a filtered one otherwise. Typing
		/// "a" then "ab" posts two runs, each applied 200 ms after its own keystroke and in that
		/// order, so "ab" is applied last.
		/// </summary>
		private void OnInputTextChanged(object sender, Android.Text.TextChangedEventArgs e)
		{
			string filter = _inputSearch?.Text?.Trim();

			var eventData = new Dictionary<string, string>
			{
				["ScreenName"] = ViewModel?.NavigationKey,
				["Screen Title"] = ViewModel?.Title,
				["Source"] = filter
			};

			ViewModel?.EventTracker?.Log("v3_mt_searched", eventData);

			_iconClose.SetVisible(!string.IsNullOrWhiteSpace(filter));
			// Caption shown under the no-results label, e.g. for "main" it reads: for "main".
			_tvNoBanksDes.SetText($"for \"{filter}\"");

			var handler = new Handler(Looper.MainLooper);
			handler.PostDelayed(() =>
			{
				if(string.IsNullOrWhiteSpace(filter))
				{
					UpdateBranches(_branches);
					UpdateSearchViews(_branches);
					return;
				}

				FilterBranches(filter);

			}, FilterTimerInterval);
		}

		/// <summary>
		/// Clearing the text raises TextChanged, whose delayed run restores the full list and hides
		/// the clear icon.
		/// </summary>
		private void ClearFilter(object sender, EventArgs e)
		{
			_inputSearch.Text = string.Empty;
		}

		/// <summary>
		/// _branches is reset to null and refilled with a copy of the incoming items, so filtering
		/// works on a list this activity owns. The adapter and empty-result labels are then
		/// refreshed.
		/// </summary>
		private Task UpdateBranchesAsync(IReadOnlyList<MoneyTransferBankBranch> branches)
		{
			_branches = null;
			if (branches.Any(null))
			{
				foreach (var branch in branches)
				{
					_branches ??= new List<MoneyTransferBankBranch>();
					_branches.Add(branch);
				}
			}

			UpdateBranches(_branches);
			UpdateSearchViews(_branches);

			return Task.CompletedTask;
		}

		private void UpdateSearchViews(IReadOnlyList<MoneyTransferBankBranch> branches)
		{
			bool hasResults = branches.Any(null);

			_tvNoResults.SetVisible(!hasResults, false);
			_tvNoBanksDes.SetVisible(!hasResults, false);
		}

		/// <summary>
		/// The adapter is created and attached on the first update and reused afterwards. Each
		/// update passes the list, the view model's selection command and the raw search text,
		/// which the view holder trims for highlighting.
		/// </summary>
		private void UpdateBranches(List<MoneyTransferBankBranch> branches)
		{
			if(_branchesRecyclerView != null)
			{
				if(_adapter == null)
				{
					_adapter = new MoneyTransferSearchBankBranchAdapter(this);
					_branchesRecyclerView.SetAdapter(_adapter);
				}

				_adapter.SetData(branches, ViewModel?.SelectBranchAsyncCommand, _inputSearch?.Text);
			}
		}

		/// <summary>
		/// Keeps branches whose name or address contains the filter according to ContainsCI; a null
		/// branch, name or address does not match. Filter "main" keeps a branch with address "12
		/// Main St" even if its name lacks the word.
		/// </summary>
		private void FilterBranches(string filter)
		{
			var filteredBranches = _branches
				.Where(branch =>
				{
					var matchedName = branch?.Name?.ContainsCI(filter) == true;
					var matchedAddress = branch?.Address?.ContainsCI(filter) == true;

					return matchedName || matchedAddress;
				})
				.ToList();

			UpdateBranches(filteredBranches);
			UpdateSearchViews(filteredBranches);
		}

		private void OnInputFocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
		{
			if (e.HasFocus)
			{
				ViewModel?.EventTracker?.Log("transfer_select_branch_type", null);
			}
		}

		/// <summary>
		/// Hides the keyboard, then opens the video help page for this screen's help code; errors
		/// go to the view model's error handler and the call is not awaited.
		/// </summary>
		private void OnHelpImageViewClicked(object sender, EventArgs e)
		{
			if(ViewModel == null)
			{
				return;
			}

			string helpCode = "AddBeneficiary_SearchBankBranch";
			KeyboardHelper.HideSoftKeyboard();

			ViewModel.NavigateToVideoHelpPageAsyncCommand.ExecuteAsync(helpCode).FireAndForgetSafeAsync(ViewModel.ErrorHandler);
		}
		
		private void OnScrollChange(object sender, View.ScrollChangeEventArgs e)
		{
			// Scroll changes with no vertical movement are not logged.
			if (e.OldScrollY == e.ScrollY)
				return;

			var eventData = new Dictionary<string, string>
			{
				["ScreenName"] = ViewModel?.NavigationKey,
				["Screen Title"] = ViewModel?.Title
			};

			ViewModel?.EventTracker?.Log("v3_mt_screen_scroll", eventData);
		}
		#endregion
	}
}
