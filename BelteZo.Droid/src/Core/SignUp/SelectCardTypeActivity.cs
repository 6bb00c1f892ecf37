/*
 * Lets the user pick a card plastic type from a vertical list during signup.
 * SelectCardTypeActivity waits for the view model to raise a CardTypes change, then builds a
 * CardTypesAdapter from that list and the view model's SelectCardTypeCommand. The adapter inflates
 * one Items_CardType row per entry and hands the same command to each CardTypeViewHolder. The
 * holder shows a label and card image for its type, and a tap runs the command with that type
 * without awaiting it. In the SignUp flow the activity uses the stepper toolbar with a close
 * button.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Core.SignUp
{
    /// <summary>
    /// RecyclerView adapter over CardPlasticType values; SetData replaces the list and the
    /// selection command together.
    /// </summary>
    public class CardTypesAdapter : RecyclerView.Adapter
    {
        private IAsyncCommand<CardPlasticType> _itemSelectedAsyncCommand;
        private IList<CardPlasticType> _cardTypes;
        private Context _context;

        /// <summary>
        /// Counts zero while no list is set, so the recycler shows no rows before SetData or after
        /// disposal.
        /// </summary>
        public override int ItemCount => _cardTypes?.Count ?? 0;

        public CardTypesAdapter(Context context)
        {
            _context = context;
        }

        public CardTypesAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Ignores positions outside the current list, and binds only CardTypeViewHolder
            // instances; any other holder is left as it is.
            if (position >= 0 && position < ItemCount)
            {
                if (holder is CardTypeViewHolder cardTypeViewHolder)
                {
                    cardTypeViewHolder.BindData(_cardTypes[position]);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflates without attaching to the parent so RecyclerView can attach the row itself.
            // Each holder keeps the command stored at the time it is created.
            var cardTypeItemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.Items_CardType, parent, false);
            return new CardTypeViewHolder(_context, cardTypeItemView, _itemSelectedAsyncCommand);
        }

        public void SetData(IList<CardPlasticType> cardTypes, IAsyncCommand<CardPlasticType> selectItemAsyncCommand)
        {
            _cardTypes = cardTypes;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;
            // Signals a full data-set change so RecyclerView rebinds every visible row.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            // References are dropped only on an explicit dispose, not on the finalizer path where
            // disposing is false.
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _cardTypes = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Row for one card type, which it reads from Data and casts to CardPlasticType when tapped.
    /// </summary>
    public class CardTypeViewHolder : ViewHolderBase
    {
        private TextView _cardTextView;
        private AppCompatImageView _cardImageView;
        private IAsyncCommand<CardPlasticType> _itemSelectedAsyncCommand;
        private Context _context;

        public CardTypeViewHolder(Context context, View itemView, IAsyncCommand<CardPlasticType> itemSelectedCommand) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _cardTextView = view.FindViewById<TextView>(Resource.Id.cardTextView);
            _cardImageView = view.FindViewById<AppCompatImageView>(Resource.Id.cardImageView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // Both black variants share the BlackCard label and image. A type with no case here
            // sets neither text nor image.
            switch (Data)
            {
                case CardPlasticType.BusinessBlack:
                case CardPlasticType.PersonalBlack:
                UIHelpers.SetText(_cardTextView, LocalizationHelpers.GetString("BlackCard"));
                _cardImageView?.SetImageResourceEx(_context, Resource.Drawable.SignUp_card_black);
                break;
                case CardPlasticType.PersonalBlue:
                UIHelpers.SetText(_cardTextView, LocalizationHelpers.GetString("BlueCard"));
                _cardImageView?.SetImageResourceEx(_context, Resource.Drawable.SignUp_card_blue);
                break;
                case CardPlasticType.OtherCard:
                UIHelpers.SetText(_cardTextView, LocalizationHelpers.GetString("OtherCards"));
                _cardImageView?.SetImageResourceEx(_context, Resource.Drawable.SignUp_card_other);
                break;
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();
            // Only the label is cleared here; the image view is not reset.
            UIHelpers.ClearText(_cardTextView);
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _cardTextView = null;
            _cardImageView = null;
            _context = null;
            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            // Runs the selection command with this row's card type without awaiting it; a null
            // command makes the tap do nothing.
            _itemSelectedAsyncCommand?.ExecuteAsync((CardPlasticType)Data).FireAndForgetSafeAsync();
        }
    }

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SelectCardTypeActivity : WizardStepActivityBase<SelectCardTypeViewModel>
    {
        private CardTypesAdapter _cardsAdapter;
        private RecyclerView _recyclerView;
        protected override int LayoutId => Resource.Layout.Page_SelectCardType;

        protected override void FindControls()
        {
            base.FindControls();

            _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (_recyclerView != null)
            {
                // The layout manager and an OffsetDecorator built with 6 are set once here, and
                // the adapter is attached later when CardTypes changes.
                _recyclerView.SetLayoutManager(new LinearLayoutManager(this));
                _recyclerView.AddItemDecoration(new OffsetDecorator(this, 6));
            }
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == nameof(SelectCardTypeViewModel.CardTypes))
            {
                SetupCardTypesList();
            }
        }

        private void SetupCardTypesList()
        {
            // Each CardTypes change builds a new adapter and replaces the recycler's current one,
            // so the new list and the current command take effect together.
            _cardsAdapter = new CardTypesAdapter(this);
            _cardsAdapter.SetData(ViewModel?.CardTypes, ViewModel?.SelectCardTypeCommand);
            _recyclerView.SetAdapter(_cardsAdapter);
        }

        protected override void Cleanup()
        {
            _cardsAdapter = null;
            _recyclerView = null;
            base.Cleanup();
        }

        protected override int GetToolbarLayoutId()
        {
            var wizardFlow = NavigationServiceParameters.WizardFlow;

            // Any flow other than SignUp uses the base toolbar layout.
            if (wizardFlow == "SignUp")
            {
                return Resource.Layout.Toolbar_Stepper_CloseButton;
            }

            return base.GetToolbarLayoutId();
        }
    }
}
