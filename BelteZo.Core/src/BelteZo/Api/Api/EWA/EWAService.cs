/*
 * Wraps the EWA remote API: each public method turns its inputs into the API's request form,
 * awaits the call and turns the returned DTO into an app model through a matching adapter. Posting
 * a request also switches off two global card caches once the call returns. The labour-card lookup
 * never throws. It stores the resulting status in EWAHelpers.LabourCardStatus and logs a tracking
 * event on every call, whatever the outcome.
 */
using BelteZo.Api.Adapters;
using BelteZo.Api.Adapters.EWA;
using BelteZo.Api.Dtos.EWA;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Core.Helpers;
using BelteZo.Models.EWA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.EWA
{
    public class EWAService : IEWAService
    {
        private readonly IEWAApi _EWAApi;
        private readonly IEventTrackingManager _eventTrackingManager;

        public EWAService(IEWAApi EWAApi, IEventTrackingManager eventTrackingManager)
        {
            _EWAApi = EWAApi;
            _eventTrackingManager = eventTrackingManager;
        }

        /// <summary>
        /// The adapter output becomes the API request. Exceptions from the adapters or the API are
        /// not caught here and reach the caller unchanged.
        /// </summary>
        public async Task<EWAEligibilityResponse> GetUserEWAEligibilityAsync(EWAEligibilityRequest request, CancellationToken cancellationToken)
        {
            var adapter = new EWAEligibilityRequestAdapter();
            var eligibilityRequest = adapter.Adapt(request);

            var eligibilityResponseDto = await _EWAApi.GetUserEWAEligibilityAsync(eligibilityRequest, cancellationToken).ConfigureAwait(false);
            return new EWAEligibilityResponseAdapter().Adapt(eligibilityResponseDto);
        }

        public async Task<EWACriteria> GetEWACriteriaAsync(string nationality, CancellationToken cancellationToken)
        {
            var dto = await _EWAApi.GetEWACriteriaAsync(nationality, cancellationToken).ConfigureAwait(false);
            return new EWACriteriaAdapter().Adapt(dto);
        }

        public async Task<EWAFee> GetEWAFeeAsync(int amount, string corporateId, CancellationToken cancellationToken)
        {
            var dto = await _EWAApi.GetEWAFeeAsync(amount, corporateId, cancellationToken).ConfigureAwait(false);
            return new EWAFeeAdapter().Adapt(dto);
        }

        /// <summary>
        /// corporateId must hold integer text, because long.Parse throws on null or non-numeric
        /// input, and in that case nothing is sent.
        /// </summary>
        public async Task<EWAResponseBase> PostEWARequestAsync(string citizenId, string corporateId, decimal eligibileAmount, decimal amount, decimal fee, CancellationToken cancellationToken)
        {
            var postEligibilityRequest = new PostEWARequestDto
            {
                Amount = amount,
                CitizenId = citizenId,
                CorporateId = long.Parse(corporateId),
                EligibileAmount = eligibileAmount,
                Fee = fee,
            };

            EWAResponseBaseDto dto = await _EWAApi.PostEWARequestAsync(postEligibilityRequest, cancellationToken);
            // Both cache flags are cleared only after the post returns. If the API call throws,
            // they keep their previous values.
            BelteZo.Base.Services.Helpers.Globals.IsCardBalanceCacheEnabled = false;
            BelteZo.Base.Services.Helpers.Globals.IsCardTransactionsCacheEnabled = false;
            return new EWAResponseBaseAdapter().Adapt(dto);
        }

        public async Task<bool> IsEWAActiveAsync(string citizenId, CancellationToken cancellationToken)
        {
            var gsmStatusCheckResponse = await _EWAApi.GetEWAStatusAsync(citizenId, cancellationToken).ConfigureAwait(false);
            // Only an explicit true status counts as active; a null response or any other status
            // gives false.
            return gsmStatusCheckResponse?.Status == true;
        }

        /// <summary>
        /// A blank or null id skips the API call and returns null, but the finally block still
        /// stores the null status and logs the event.
        /// </summary>
        public async Task<Models.LabourCard> GetLabourCardDetailsAsync(string labourCardId)
        {
            Models.LabourCard labourCard = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(labourCardId))
                {
                    // CancellationToken.None means the caller cannot cancel this lookup.
                    var labourCardDto = await _EWAApi.GetLabourCardDetailsAsync(labourCardId, CancellationToken.None).ConfigureAwait(false);
                    labourCard = new LabourCardAdapter().Adapt(labourCardDto);
                }
            }
            catch (Exception e)
            {
                // Any failure yields null. The error is reported unless the id is one of the
                // values that GetCanLogErrorLabourCardCheck excludes.
                if (GetCanLogErrorLabourCardCheck(labourCardId))
                {
                    await _eventTrackingManager.ErrorAsync(e, null);
                }
                labourCard = null;
            }
            finally
            {
                EWAHelpers.LabourCardStatus = labourCard?.Status;
                var accountDetails = new Dictionary<string, string>
                {
                    { "labourCardId", labourCardId },
                    { "Labour Card Status", labourCard?.Status }
                };
                // The event is logged on success, on blank input and on failure alike; Status is
                // null whenever no card was obtained.
                _eventTrackingManager?.Log("EWA_LabourCardStatus", accountDetails);
            }
            return labourCard;
        }

        /// <summary>
        /// Returns true unless labourCardId exactly matches one of the two listed ids (the match is
        /// case-sensitive); a null id gives true.
        /// </summary>
        private bool GetCanLogErrorLabourCardCheck(string labourCardId)
        {
            string[] invalidIds = { "111", "12345678" };
            return !invalidIds.Contains(labourCardId);
        }
    }
}
