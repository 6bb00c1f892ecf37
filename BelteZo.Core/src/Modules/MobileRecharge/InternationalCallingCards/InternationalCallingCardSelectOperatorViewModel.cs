/*
 * Offers a fixed list of two operators and three instruction tips for calling cards, and passes
 * the chosen operator on to the amount screen. StartAsync builds both lists from localized strings
 * after the base start finishes, with nothing fetched. Choosing an operator stores it as the
 * "SelectedMobileOperator" navigation parameter, which
 * InternationalCallingCardSelectAmountViewModel reads to decide which cards to load. Going back
 * always leads to the mobile recharge main screen.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.ViewModels;
using BelteZo.Models;
using BelteZo.Droid.Core.Recharge;
using BelteZo.Localization;

namespace BelteZo.Core.Modules.MobileRecharge.InternationalCallingCards
{
    public class
        InternationalCallingCardSelectOperatorViewModel : BelteZo.Base.ViewModels.ViewModelBase
    {
        private IList<InstructionTip> _tips;
        public IList<InstructionTip> Tips
        {
            get => this._tips;
            set => this.Set(ref this._tips, value);
        }

        private IList<MobileOperator> _operators;
        public IList<MobileOperator> Operators
        {
            get => this._operators;
            private set => this.Set(ref this._operators, value);
        }

        protected override string GetTitle() =>
            LocalizationHelpers.GetString("Recharge_MethodType_CallingCards");
        public override string NavigationKey =>
            "InternationalCallingCardSelectOperator";

        public IAsyncCommand<MobileOperator> SelectOperatorAsyncCommand { get; }

        public InternationalCallingCardSelectOperatorViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            SelectOperatorAsyncCommand =
                Command<MobileOperator>.Async(ExecuteSelectOperatorCommandAsync);
        }
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            this.InitializeOperators();
            this.SetupTips();
        }
        /// <summary>
        /// Back always goes to the "MobileRechargeMain" screen, whichever screen came before this
        /// one.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            return NavigateToAsync("MobileRechargeMain", NavigationLink.Simple);
        }

        private Task ExecuteSelectOperatorCommandAsync(MobileOperator @operator)
        {
            // Navigation goes ahead even for a null operator; the amount screen then finds no
            // operator and loads no products.
            this.CanContinue = @operator != null;
            this.NavigationService.AddParameter("SelectedMobileOperator", @operator);
            return this.NavigateToAsync("InternationalCallingCardSelectAmount", NavigationLink.Simple);
        }

        private void InitializeOperators()
        {
            // The amount screen takes the text inside parentheses in Name as the short name it
            // sends, so these localized names decide which calling cards are requested.
            this.Operators = new List<MobileOperator>()
            {
                new MobileOperator
                {
                    // Both entries share the same localized description, so only Operator and Name
                    // tell them apart.
                    Operator = MobileOperators.Du,
                    Name = LocalizationHelpers.GetString("MobileOperator_Du"),
                    Description = LocalizationHelpers.GetString("InternationalCallingCardOperators_Description")
                },
                new MobileOperator
                {
                    Operator = MobileOperators.Etisalat,
                    Name = LocalizationHelpers.GetString("MobileOperator_Etisalat"),
                    Description = LocalizationHelpers.GetString("InternationalCallingCardOperators_Description")
                }
            };
        }

        private void SetupTips()
        {
            // Index values run 1 to 3 in list order, and every tip is flagged as a mobile recharge
            // tip.
            this.Tips = new List<InstructionTip>()
            {
                new InstructionTip{Index =1, Description = LocalizationHelpers.GetString("InternationalCallingCard_Tip_1"), IsMobileRechargeTip = true},
                new InstructionTip{Index =2, Description = LocalizationHelpers.GetString("InternationalCallingCard_Tip_2"), IsMobileRechargeTip = true},
                new InstructionTip{Index =3, Description = LocalizationHelpers.GetString("InternationalCallingCard_Tip_3"), IsMobileRechargeTip = true}
            };
        }
    }
}
