/*
 * Drives the life insurance nominee details screen, which shows the user profile, the policy with
 * its nominee, and actions to download the certificate, update the nominee, watch a help video,
 * preview a document or contact support. StartAsync gathers the cached profile, the policy details
 * and the relationship list; it falls back to a fresh service fetch when the shared details are
 * missing or the global cache flag is off. It closes the screen with an error dialog if any of the
 * three is still null. Data reaches other screens through the shared NavigationServiceParameters
 * object and NavigationService parameters rather than through return values. GetRelationshipName
 * depends on the relationship list that StartAsync loads, so it only gives names after the screen
 * has started.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.Commands;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models.Api;
using BelteZo.Models.QuavoZo;
using BelteZo.Models.Consts;
using BelteZo.Models;
using Newtonsoft.Json;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class NomineePolicyDetailsQuavoZoViewModel : ViewModelBase
    {
        private readonly IQuavoZoService _quavoZoService;
        private readonly IDialogService _dialogService;
        private readonly IUsersService _usersService;
        private LifeInsuranceRelationshipQuavoZo _lifeInsuranceRelationshipTypes;
        /// <summary>
        /// Filled only by DownloadCertificateAsync. It keeps the last reply even when that reply
        /// reports failure, but change notification is raised only on success.
        /// </summary>
        public LifeInsuranceCertificateDetails LifeInsuranceCertificateDetails { get; private set; }
        public readonly IAsyncCommand<string> NavigateToDocumentPreviewAsyncCommand;
        public readonly IAsyncCommand ContactUsAsyncCommand;
        public readonly IAsyncCommand NavigateToUpdateNomineeAsyncCommand;
        public readonly IAsyncCommand NavigateToHelpVideoAsyncCommand;
        public readonly IAsyncCommand DownloadCertificateAsyncCommand;

        public LifeInsurancePolicyDetails LifeInsurancePolicyDetails { get; private set; }
        public UserProfile UserProfile { get; private set; }
        /// <summary>
        /// Bound flag that is true only while a certificate download runs. Its setter does not
        /// notify, so each change is followed by an explicit RaisePropertyChanged.
        /// </summary>
        public bool IsDownloadPending { get; private set; } = false;
        public override string NavigationKey => "NomineePolicyDetailsQuavoZo";

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString(nameof(Strings.QuavoZo_Life_Insurance_Title));
        }
        public NomineePolicyDetailsQuavoZoViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            IQuavoZoService quavoZoService,
            IUsersService usersService
        )
            : base(taskManagerFactory, navigationService)
        {
            _quavoZoService = quavoZoService;
            _usersService = usersService;
            _dialogService = dialogService;
            ContactUsAsyncCommand = Command.Async(ExecuteContactUsAsyncCommand);
            NavigateToUpdateNomineeAsyncCommand = Command.Async(ExecuteNavigateToUpdateNomineeAsyncCommand);
            DownloadCertificateAsyncCommand = Command.Async(ExecuteDownloadCertificateAsyncCommand);
            NavigateToHelpVideoAsyncCommand = Command.Async(ExecuteNavigateToHelpVideoAsyncCommand);
            NavigateToDocumentPreviewAsyncCommand = Command<string>.Async(ExecuteNavigateToDocumentPreviewAsyncCommand);
        }

        private async Task ExecuteNavigateToDocumentPreviewAsyncCommand(string documentUrl)
        {
            // The preview screen reads its input from shared navigation parameters, so DocumentUrl
            // is cleared here to keep a value left by an earlier navigation from staying beside
            // the internal URL passed in.
            NavigationServiceParameters.DocumentUrl = null;
            NavigationServiceParameters.InternalDocumentUrl = documentUrl;
            NavigationServiceParameters.HR.Documents.DocumentName = LocalizationHelpers.GetString(nameof(Strings.QuavoZo_Life_Insurance_Preview_Title));
            await NavigateToAsync("DocumentPreview");
        }

        private async Task ExecuteNavigateToHelpVideoAsyncCommand()
        {
            EventTracker?.Log("Quavozo_lifeinsurance_nominee_details_screen_click_help_button");
            // Fetches the details again without a cancellation token and overwrites the shared
            // ValuePropsResponse, which the video screen then reads together with the video type.
            NavigationServiceParameters.QuavoZo.ValuePropsResponse = await _quavoZoService.GetQuavoZoDetails(CancellationToken.None);
            NavigationServiceParameters.QuavoZo.GenericVideoTypeQuavoZo = GenericVideoType.CNsurance;
            await NavigateToAsync("GenericVideoScreenQuavoZo");
        }

        private async Task ExecuteDownloadCertificateAsyncCommand()
        {
            // The task manager supplies the cancellation token that DownloadCertificateAsync
            // passes on to the service and to the error dialog.
            await TaskManager.ExecuteWithCancellationToken(DownloadCertificateAsync);
        }

        private async Task DownloadCertificateAsync(CancellationToken cancellationToken)
        {
            try
            {
                EventTracker?.Log("Quavozo_lifeinsurance_nominee_details_screen_click_download_button");
                // Raised before the service call so the view can show progress at once. The
                // finally block resets it on every path, including the early return.
                IsDownloadPending = true;
                RaisePropertyChanged(nameof(IsDownloadPending));

                LifeInsuranceCertificateDetails = await _quavoZoService.GetQuavoZoLifeInsuranceCertificate(cancellationToken);
                // A null reply and a reply with Successful set to false are treated alike: an
                // error event is logged, the failure dialog is shown, and the method returns
                // without raising a change for the certificate.
                if ((LifeInsuranceCertificateDetails == null) || (LifeInsuranceCertificateDetails.Successful == false))
                {
                    EventTracker?.Log("Quavozo_lifeinsurance_nominee_details_screen_click_download_button_response_error");
                    await _dialogService.ShowErrorAsync(LocalizationHelpers.GetString(nameof(Strings.QuavoZo_life_insurance_download_failed)), cancellationToken);
                    return;
                }
                EventTracker?.Log("Quavozo_lifeinsurance_nominee_details_screen_click_download_button_success");

                //// Upon success
                RaisePropertyChanged(nameof(LifeInsuranceCertificateDetails));
            }
            catch (Exception e)
            {
                // Exceptions are only logged, and no dialog is shown for them, unlike the
                // unsuccessful-reply path above.
                EventTracker?.Log("Quavozo_lifeinsurance_nominee_details_screen_click_download_button_response_error");
                MonitoringHelpers.LogError(e);
            }
            finally
            {
                IsDownloadPending = false;
                RaisePropertyChanged(nameof(IsDownloadPending));
            }
        }

        private async Task ExecuteContactUsAsyncCommand()
        {
            EventTracker?.Log("Quavozo_lifeinsurance_nominee_details_screen_click_contact_us_button");
            await NavigateToAsync("ContactUs");
        }
        private Task ExecuteNavigateToUpdateNomineeAsyncCommand()
        {
            try
            {
                // Without loaded policy details no parameters are added, but the method still
                // navigates to the add-nominee screen below.
                if (LifeInsurancePolicyDetails != null)
                {
                    NomineeDetails nomineeDetails = LifeInsurancePolicyDetails.NomineeDetails;
                    NavigationService.AddParameter("NomineeName", nomineeDetails.Name);
                    NavigationService.AddParameter("CountryCode", nomineeDetails.CountryCode);
                    NavigationService.AddParameter("NomineePhoneNumber", nomineeDetails.PhoneNumber);
                    // The relationship name is resolved from the list loaded in StartAsync. An id
                    // with no matching entry produces an empty name.
                    NavigationService.AddParameter("NomineeRelationship", GetRelationshipName(nomineeDetails.RelationshipTypeId));
                    NavigationService.AddParameter("NomineeRelationshipId", nomineeDetails.RelationshipTypeId.ToString());
                    NavigationService.AddParameter("NomineeId", nomineeDetails.Id.ToString());
                    // Builds the preselected relationship by reading back the id and name just
                    // stored, so the object matches what the next screen receives as separate
                    // parameters.
                    LifeInsuranceRelationshipQuavoZoResponse relationship = new LifeInsuranceRelationshipQuavoZoResponse
                    {
                        Id = NavigationService.GetParameter<int>("NomineeRelationshipId"),
                        Name = NavigationService.GetParameter<string>("NomineeRelationship"),
                    };
                    // Sets WizardFlow to this screen's navigation key before navigation.
                    NavigationServiceParameters.WizardFlow = "NomineePolicyDetailsQuavoZo";
                    NavigationService.AddParameter("SelectedNomineeRelationship", relationship);
                }
            }
            catch (Exception e)
            {
                // Any failure while filling the parameters, for example missing nominee details,
                // is logged and swallowed, so navigation below still takes place.
                MonitoringHelpers.LogError(e);
            }
            EventTracker?.Log("Quavozo_lifeinsurance_nominee_details_screen_click_update_button");
            return NavigateToAsync("LifeInsuranceAddNomineeQuavoZo");
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("Quavozo_lifeinsurance_nominee_details_screen_open");
            // The profile comes from the users service cache; a null result is handled later by
            // the combined check.
            UserProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            //This condition is used when a user clicks on a push notification when the app process is killed or terminated
            //The work around is to fetch the QuavoZo details new and updating the Global flag to false. 
            if (!BelteZo.Base.Services.Helpers.Globals.QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled)
            {
                await FetchQuavoZoDetailsCacheDisabled(cancellationToken);
            }

            // Reads the policy from the shared details. When the nominee is missing, the else
            // branch fetches fresh details, which also replace the shared response.
            LifeInsurancePolicyDetails = NavigationServiceParameters.QuavoZo.ValuePropsResponse.Data.LifeInsurancePolicyDetails;
            if (LifeInsurancePolicyDetails?.NomineeDetails != null)
            {
                LifeInsurancePolicyDetails = NavigationServiceParameters.QuavoZo.ValuePropsResponse.Data.LifeInsurancePolicyDetails;
            }
            else
            {
                await FetchQuavoZoDetailsCacheDisabled(cancellationToken);
            }

            // Relationship types are loaded on every start; GetRelationshipName needs them before
            // the update command runs.
            _lifeInsuranceRelationshipTypes = await _quavoZoService.GetQuavoZoLifeInsuranceRelationships(cancellationToken);

            // If any of the three values is missing, the user sees the subscription error dialog
            // and is sent back, and base.StartAsync is never reached.
            if (UserProfile == null
                || _lifeInsuranceRelationshipTypes == null
                || LifeInsurancePolicyDetails == null)
            {

                EventTracker?.Log("Quavozo_lifeinsurance_nominee_details_loading_error");
                await _dialogService.ShowErrorAsync(LocalizationHelpers.GetString(nameof(Strings.QuavoZo_Error_Subscription_Dialog_Message)), cancellationToken);
                await NavigationService.NavigateBackAsync();
                return;
            }

            RaisePropertyChanged(nameof(Title));
            RaisePropertyChanged(nameof(UserProfile));
            RaisePropertyChanged(nameof(LifeInsurancePolicyDetails));
            // Runs only after all three values are present and their change notifications have
            // been raised.
            await base.StartAsync(cancellationToken);
        }

        private async Task FetchQuavoZoDetailsCacheDisabled(CancellationToken cancellationToken)
        {
            // Turns the global cache flag off before fetching. Once it is off, every later start
            // of this screen also refetches unless other code sets it back.
            BelteZo.Base.Services.Helpers.Globals.QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled = false;
            // The reply replaces the shared ValuePropsResponse, so other screens that read it see
            // these fresh details.
            var valuePropsResponse = await _quavoZoService.GetQuavoZoDetails(cancellationToken);
            NavigationServiceParameters.QuavoZo.ValuePropsResponse = valuePropsResponse;
            LifeInsurancePolicyDetails = valuePropsResponse.Data.LifeInsurancePolicyDetails;
        }

        /// <summary>
        /// Builds a name from up to 10 characters of the holder name and the policy number with
        /// spaces turned into underscores. For example, "Ab Cdefghijk" with policy "P 12" gives "Ab
        /// Cdefghi" and then "Ab_Cdefghi_P_12". Any exception, such as a null name or number,
        /// returns "user".
        /// </summary>
        public string GetFileName()
        {
            try
            {
                string fileName = LifeInsurancePolicyDetails.PolicyHolderName;
                fileName = fileName.Length > 10 ? fileName.Substring(0, 10) : fileName;
                return (fileName.Trim() + "_" + LifeInsurancePolicyDetails.PolicyNumber.Trim()).Replace(" ", "_") ?? "user";
            }
            catch (Exception)
            {
                return "user";

            }
        }

        public string GetRelationshipName(int? typeId)
        {
            // Linear search through the list loaded in StartAsync. The first entry whose id
            // matches wins, and an empty string is returned when none match.
            foreach (var relationship in _lifeInsuranceRelationshipTypes.Data)
            {
                if (relationship.Id == typeId)
                {
                    return relationship.Name;
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// Back always goes to the onboarding screen rather than to whichever screen opened this
        /// one.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            EventTracker?.Log("Quavozo_lifeinsurance_nominee_details_screen_click_back_button");
            return NavigateToAsync("OnboardingQuavoZo");
        }
    }
}
