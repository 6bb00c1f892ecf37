/*
 * Wraps the salary-advance remote API in the same way as the EWA service: each public call adapts
 * its input, awaits the API and adapts the DTO back into a model. An advance request that returns
 * from the API turns off the global card balance and card transaction caches. The labour-card
 * lookup swallows any failure, stores the resulting status in
 * SalaryAdvanceHelpers.LabourCardStatus and logs an SA_LabourCardStatus event on every call.
 */
using BelteZo.Api.Adapters;
using BelteZo.Api.Adapters.SalaryAdvance;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.SalaryAdvance;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Core.Helpers;
using BelteZo.Models;
using BelteZo.Models.SalaryAdvance;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.SalaryAdvance
{
    public class SalaryAdvanceService : ISalaryAdvanceService
    {
        private readonly ISalaryAdvanceApi _salaryAdvanceApi;
        private readonly IEventTrackingManager _eventTrackingManager;

        public SalaryAdvanceService(ISalaryAdvanceApi salaryAdvanceApi, IEventTrackingManager eventTrackingManager)
        {
            _salaryAdvanceApi = salaryAdvanceApi;
            _eventTrackingManager = eventTrackingManager;
        }

        /// <summary>
        /// Errors from the adapters or the API are not caught here and reach the caller.
        /// </summary>
        public async Task<SalaryAdvanceEligibilityResponse> GetUserSalaryAdvanceEligibilityAsync(SalaryAdvanceEligibilityRequest request, CancellationToken cancellationToken)
        {
            var adapter = new SalaryAdvanceEligibilityRequestAdapter();
            var eligibilityRequest = adapter.Adapt(request);

            var eligibilityResponseDto = await _salaryAdvanceApi.GetUserSalaryAdvanceEligibilityAsync(eligibilityRequest, cancellationToken).ConfigureAwait(false);
            return new SalaryAdvanceEligibilityResponseAdapter().Adapt(eligibilityResponseDto);
        }

        public async Task<SalaryAdvanceCriteria> GetSalaryAdvanceCriteriaAsync(string nationality, CancellationToken cancellationToken)
        {
            var dto = await _salaryAdvanceApi.GetSalaryAdvanceCriteriaAsync(nationality, cancellationToken).ConfigureAwait(false);
            return new SalaryAdvanceCriteriaAdapter().Adapt(dto);
        }

        /// <summary>
        /// Unlike the EWA fee lookup, this fee depends only on the amount; no corporate id is sent.
        /// </summary>
        public async Task<SalaryAdvanceFee> GetSalaryAdvanceFeeAsync(int amount, CancellationToken cancellationToken)
        {
            var dto = await _salaryAdvanceApi.GetSalaryAdvanceFeeAsync(amount, cancellationToken).ConfigureAwait(false);
            return new SalaryAdvanceFeeAdapter().Adapt(dto);
        }

        /// <summary>
        /// corporateId arrives already numeric, so building the request involves no parsing step
        /// that could throw.
        /// </summary>
        public async Task<SalaryAdvanceResponseBase> PostSalaryAdvanceRequestAsync(string citizenId, long corporateId, decimal eligibileAmount, decimal amount, decimal fee, CancellationToken cancellationToken)
        {
            var postEligibilityRequest = new PostSalaryAdvanceRequestDto
            {
                Amount = amount,
                CitizenId = citizenId,
                CorporateId = corporateId,
                EligibileAmount = eligibileAmount,
                Fee = fee,
            };

            SalaryAdvanceResponseBaseDto dto = await _salaryAdvanceApi.PostSalaryAdvanceRequestAsync(postEligibilityRequest, cancellationToken);
            // Cleared only after the API returns; an exception from the post leaves both flags as
            // they were.
            BelteZo.Base.Services.Helpers.Globals.IsCardBalanceCacheEnabled = false;
            BelteZo.Base.Services.Helpers.Globals.IsCardTransactionsCacheEnabled = false;

            return new SalaryAdvanceResponseBaseAdapter().Adapt(dto);
        }

        /// <summary>
        /// Returns null for a blank id (no API call is made) or for any failure. In every case the
        /// finally block records the status and logs the event.
        /// </summary>
        public async Task<LabourCard> GetLabourCardDetailsAsync(string labourCardId)
        {
            LabourCard labourCard = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(labourCardId))
                {
                    // Uses CancellationToken.None, so the caller cannot abort this call.
                    var labourCardDto = await _salaryAdvanceApi.GetLabourCardDetailsAsync(labourCardId, CancellationToken.None).ConfigureAwait(false);
                    labourCard = new LabourCardAdapter().Adapt(labourCardDto);
                }
            }
            catch (Exception e)
            {
                // Ids excluded by GetCanLogErrorLabourCardCheck fail silently; other ids are
                // reported through ErrorAsync before null is returned.
                if (GetCanLogErrorLabourCardCheck(labourCardId))
                {
                    await _eventTrackingManager.ErrorAsync(e, null);
                }
                labourCard = null;
            }
            finally
            {
                // The status is null when no card was obtained, so a failed or blank lookup
                // overwrites any earlier stored status with null.
                SalaryAdvanceHelpers.LabourCardStatus = labourCard?.Status;
                var accountDetails = new Dictionary<string, string>
                {
                    { "labourCardId", labourCardId },
                    { "Labour Card Status", labourCard?.Status }
                };
                _eventTrackingManager?.Log("SA_LabourCardStatus", accountDetails);
            }
          return labourCard;
        }

        public async Task<bool> IsSalaryAdvanceActiveAsync(string citizenId, CancellationToken cancellationToken)
        {
            var saStatusCheckResponse = await _salaryAdvanceApi.GetSalaryAdvanceStatusAsync(citizenId, cancellationToken).ConfigureAwait(false);
            // A null response is treated as inactive; only a Status equal to true returns true.
            return saStatusCheckResponse?.Status == true;
        }

        /// <summary>
        /// Uses default string equality, so only an exact, case-sensitive match against the two
        /// listed ids returns false; null returns true.
        /// </summary>
        private bool GetCanLogErrorLabourCardCheck(string labourCardId)
        {
            string[] invalidIds = { "111", "12345678" };
            return !invalidIds.Contains(labourCardId);
        }
    }
}
