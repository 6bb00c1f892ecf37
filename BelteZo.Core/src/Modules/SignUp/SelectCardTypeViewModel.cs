/*
 * Lets the user pick a card plastic type as a wizard step. StartAsync fills CardTypes with
 * STANDARD then PLATINUM, and in the SignUp flow sets progress to 16. Picking a type runs through
 * the TaskManager with a cancellation token. The choice is stored both locally and in the shared
 * NavigationServiceParameters.CardPlasticType, where later steps can read it. The step then
 * enables continuing, logs a tracking event in the SignUp flow only, and moves straight on to
 * "CardNumberV2".
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.SignUp
{
    public class SelectCardTypeViewModel : WizardStepViewModelBase
    {
        /// <summary>
        /// Written on selection but never read back by this class; the shared parameter is the copy
        /// other steps can see.
        /// </summary>
        private CardPlasticType _selectedCardType;
        private IList<CardPlasticType> _cardTypes;

        public IList<CardPlasticType> CardTypes
        {
            get => _cardTypes;
            private set => Set(ref _cardTypes, value);
        }

        public override string NavigationKey => "SelectCardType";

        /// <summary>
        /// The setter is public, so a caller can swap the command the view binds to.
        /// </summary>
        public IAsyncCommand<CardPlasticType> SelectCardTypeCommand { get; set; }

        public SelectCardTypeViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            this.SelectCardTypeCommand = Command<CardPlasticType>.Async(this.ExecuteSelectCardTypeCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // The list is rebuilt on every start, so the offered choices and their order are fixed
            // here.
            CardTypes = new List<CardPlasticType>
            {
                CardPlasticType.STANDARD,
                CardPlasticType.PLATINUM
            };

            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                StepsProgress = 16;
            }
        }

        protected override string GetTitle()
        {
            // Only the "ChangeMobileNumber" flow gets a title; every other flow, SignUp included,
            // gets null.
            if (NavigationServiceParameters.WizardFlow == "ChangeMobileNumber")
            {
                return Localization.LocalizationHelpers.GetString("UpdateMobileNumber");
            }

            return null;
        }

        protected override string GetStepWizardTitle()
        {
            return Localization.LocalizationHelpers.GetString("Select_CardType_Title");
        }

        private Task ExecuteSelectCardTypeCommandAsync(CardPlasticType cardType)
        {
            // The TaskManager supplies the cancellation token for the overload below, which does
            // the selection work.
            return this.TaskManager.ExecuteWithCancellationToken(ct => this.ExecuteSelectCardTypeCommandAsync(cardType, ct));
        }

        private Task ExecuteSelectCardTypeCommandAsync(CardPlasticType cardType, CancellationToken cancellationToken)
        {
            // Continuing is enabled as soon as any type is chosen, before navigation is requested.
            this.CanContinue = true;

            _selectedCardType = cardType;

            // This must be set before navigating so the next step already sees the chosen type.
            NavigationServiceParameters.CardPlasticType = _selectedCardType;

            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                // The event parameter value is the selected type's ToString() text.
                var trackingParams = new Dictionary<string, string>
                {
                    { "Card Colour", _selectedCardType.ToString() }
                };

                this.EventTracker?.Log("v2_signup_which_card", trackingParams);
            }

            // Selecting a card both records it and advances, so no separate continue action is
            // needed.
            return this.NavigateNextAsync("CardNumberV2", cancellationToken);
        }
    }
}
