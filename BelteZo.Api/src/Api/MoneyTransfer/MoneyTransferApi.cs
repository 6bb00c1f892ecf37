/*
 * Maps each money transfer operation onto one request under this module's UrlBase and returns the
 * deserialized body. Lookups such as reasons, countries, corridors, banks and screen content use
 * GetAsync, while transfers, beneficiaries, checks and smart defaults post JSON bodies. Optional
 * filters (transfer method, multimedia type) are added only when they are not null, empty or
 * whitespace, so the server gets no parameter at all rather than an empty one. Decimal values are
 * formatted with the invariant culture so the query reads the same whatever the device locale. The
 * class keeps no fields of its own, and every await uses ConfigureAwait(false).
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.Countries;
using BelteZo.Api.Dtos.InputFields;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
using BelteZo.Api.Dtos.MoneyTransfer.Details;
using BelteZo.Api.Dtos.MoneyTransfer.FxRates;
using BelteZo.Api.Dtos.MoneyTransfer.Post;
using BelteZo.Api.Dtos.MoneyTransfer.SmartDefaults;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Models;

namespace BelteZo.Api.Api.MoneyTransfer
{
    /// <summary>
    /// Client for the "moneytransfer" module: rates, transfers, beneficiaries, banks and the
    /// content of the transfer screens. Every call is authenticated.
    /// </summary>
    public class MoneyTransferApi : ApiBase, IMoneyTransferApi
    {
        protected internal override string Module => "moneytransfer";

        public MoneyTransferApi(IApiClient apiClient,
            ITokenManager tokenManager,
            ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        public async Task<IReadOnlyList<MoneyTransferReasonDto>> GetMoneyTransferReasonsAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/reasons";
            return await GetAsync<IReadOnlyList<MoneyTransferReasonDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The amount is formatted with CultureInfo.InvariantCulture, so a value of 1500.5 goes out
        /// as 1500.5 even where the device culture would write 1500,5; the three string values pass
        /// through Escape.
        /// </summary>
        public async Task<MoneyTransferRatesDto> GetFxRatesAsync(MoneyTransferGetFxRatesRequest request, CancellationToken cancellationToken)
        {
            var url = UrlHelpers.AddQueryParameters(UrlBase + "/fx-rates",
                ("userId", request.UserId.Escape()),
                ("toCurrency", request.ToCurrency.Escape()),
                ("amount", request.Amount.ToString(CultureInfo.InvariantCulture)),
                ("transferMethod", request.TransferMethod.Escape()));
            return await GetAsync<MoneyTransferRatesDto>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Unlike GetFxRatesAsync, the live rate is keyed by country and target currency with no
        /// user, and Amount is passed through Escape as text rather than formatted, so its format
        /// is whatever the caller supplies.
        /// </summary>
        public async Task<MoneyTransferRatesLiveDto> GetFxRatesLiveAsync(MoneyTransferGetFxRatesLiveRequest request, CancellationToken cancellationToken)
        {
            var url = UrlHelpers.AddQueryParameters(UrlBase + "/fx-rates/live",
                ("countryCode", request.CountryCode.Escape()),
                ("targetCurrency", request.TargetCurrency.Escape()),
                ("amount", request.Amount.Escape()),
                ("transferMethod", request.TransferMethod.Escape()));
            return await GetAsync<MoneyTransferRatesLiveDto>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Without a transfer method the server applies its default one.
        /// </summary>
        public async Task<MoneyTransferDto> SendMoneyAsync(MoneyTransferPostRequestDto request, string transferMethod, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/transfers";
            // IsNullOrWhiteSpace treats a value of " " the same as null, so the query parameter is
            // left out in both cases.
            if (!string.IsNullOrWhiteSpace(transferMethod))
                url = UrlHelpers.AddQueryParameters(url, ("transferMethod", transferMethod.Escape()));
            return await PostJsonAsync<MoneyTransferDto>(url, request, null, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<MoneyTransferDto>> GetHistoryAsync(MoneyTransferGetHistoryRequestDto request, CancellationToken cancellationToken)
        {
            // The transfer method filter is optional, but pageNumber and pageSize are always
            // appended after it; with no method, page 1 and size 20 the query holds only those two
            // values.
            var url = UrlBase + "/users/" + request.UserId.Escape() + "/transfers";
            if (!string.IsNullOrWhiteSpace(request.TransferMethod))
                url = UrlHelpers.AddQueryParameters(url, ("transferMethod", request.TransferMethod.Escape()));
            url = UrlHelpers.AddQueryParameters(url,
                ("pageNumber", request.PageNumber.ToString()),
                ("pageSize", request.PageSize.ToString()));
            return await GetAsync<IReadOnlyList<MoneyTransferDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<MoneyTransferDetailsDto> GetDetailsAsync(string moneyTransferId, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/transfers/" + moneyTransferId.Escape();
            return await GetAsync<MoneyTransferDetailsDto>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The IFSC code is itself a path segment, so this branch lookup needs no bank id, unlike
        /// GetBankBranchesByBankIdAsync.
        /// </summary>
        public async Task<MoneyTransferBankBranchFromIFSCDto> GetBankBranchByIFSCCodeAsync(string ifscCode, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/banks/branches/ifsc/" + ifscCode.Escape();
            return await GetAsync<MoneyTransferBankBranchFromIFSCDto>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<MoneyTransferBankBranchDto>> GetBankBranchesByBankIdAsync(int bankId, CancellationToken cancellationToken)
        {
            // bankId is an int concatenated directly without Escape; bank 42 gives
            // /banks/42/branches.
            var url = UrlBase + "/banks/" + bankId + "/branches";
            return await GetAsync<IReadOnlyList<MoneyTransferBankBranchDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Banks are keyed by CountryCode2 in the path; GetBankBranchesByBankIdAsync lists the
        /// branches of one bank.
        /// </summary>
        public async Task<IReadOnlyList<MoneyTransferBankDto>> GetBanksByCountryCode2Async(string countryCode2, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/countries/" + countryCode2.Escape() + "/banks";
            return await GetAsync<IReadOnlyList<MoneyTransferBankDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Creates a beneficiary from MoneyTransferBeneficiaryRequestDto on /beneficiaries;
        /// PostAddMoneyTransferBeneficiaryAsync does the same from PostBeneficiaryRequestDto on
        /// /beneficiaries/fields.
        /// </summary>
        public async Task<MoneyTransferBeneficiaryDto> PostMoneyTransferBeneficiaryAsync(MoneyTransferBeneficiaryRequestDto request, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/beneficiaries";
            return await PostJsonAsync<MoneyTransferBeneficiaryDto>(url, request, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Without a transfer method the beneficiaries of every method are listed.
        /// </summary>
        public async Task<IReadOnlyList<MoneyTransferBeneficiaryDto>> GetMoneyTransferBeneficiariesAsync(string userId, string transferMethod, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/users/" + userId.Escape() + "/beneficiaries";
            // Same rule as SendMoneyAsync: a null, empty or whitespace method leaves the filter
            // out.
            if (!string.IsNullOrWhiteSpace(transferMethod))
                url = UrlHelpers.AddQueryParameters(url, ("transferMethod", transferMethod.Escape()));
            return await GetAsync<IReadOnlyList<MoneyTransferBeneficiaryDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends no body and reads no result; any exception from DeleteAsync reaches the caller
        /// through the await.
        /// </summary>
        public async Task DeleteMoneyTransferBeneficiaryAsync(string beneficiaryId, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/beneficiaries/" + beneficiaryId.Escape();
            await DeleteAsync(url, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Posts the limit request and returns only the bool read from the response body.
        /// </summary>
        public async Task<bool> CheckLimitAsync(MoneyTransferCheckLimitRequest request, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/limits/check";
            return await PostJsonAsync<bool>(url, request, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The validate route sits under /transfers and returns a response DTO rather than a bool,
        /// unlike the limit and beneficiary checks.
        /// </summary>
        public async Task<MoneyTransferValidateResponseDto> ValidateMoneyTransferAsync(MoneyTransferValidateRequest request, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/transfers/validate";
            return await PostJsonAsync<MoneyTransferValidateResponseDto>(url, request, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Posts the request to /beneficiaries/check and reads the body as a bool, the same shape
        /// as the mobile recharge beneficiary check.
        /// </summary>
        public async Task<bool> CheckBeneficiaryDetailsAsync(MoneyTransferCheckBeneficiaryDetailsRequestDto request, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/beneficiaries/check";
            return await PostJsonAsync<bool>(url, request, null, cancellationToken).ConfigureAwait(false);
        }

        public async Task<MoneyTransferLoyaltyDetailsDto> GetMoneyTransferLoyaltyDetailsAsync(string userId, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/users/" + userId.Escape() + "/loyalty";
            return await GetAsync<MoneyTransferLoyaltyDetailsDto>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Here transferMethod is a path segment that is always inserted, not an optional query
        /// value as in SendMoneyAsync and GetHistoryAsync.
        /// </summary>
        public async Task<DirectTransferSettingsDto> GetMoneyTransferSettings(string transferMethod, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/settings/" + transferMethod.Escape();
            return await GetAsync<DirectTransferSettingsDto>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Cancellation is a POST with no body through PostAsync; the path names the user first and
        /// then the transaction.
        /// </summary>
        public async Task CancelDirectTransferAsync(string transactionId, string userId, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/users/" + userId.Escape() + "/transfers/" + transactionId.Escape() + "/cancel";
            await PostAsync(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<CountryDto>> GetMoneyTransferCountriesAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/countries";
            return await GetAsync<IReadOnlyList<CountryDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<CorridorDto>> GetMoneyTransferCorridorsAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/corridors";
            return await GetAsync<IReadOnlyList<CorridorDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// transferMethodTypeId is an int appended without Escape; 3 gives /fields/3, and the
        /// result is a list of field groups.
        /// </summary>
        public async Task<IReadOnlyList<FieldGroupDto>> GetMoneyTransferFieldsAsync(int transferMethodTypeId, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/fields/" + transferMethodTypeId;
            return await GetAsync<IReadOnlyList<FieldGroupDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Without a type every multimedia item of the feature is listed.
        /// </summary>
        public async Task<IReadOnlyList<MultimediaDto>> GetMoneyTransferMultimediaAsync(string multimediaType, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/multimedia";
            if (!string.IsNullOrWhiteSpace(multimediaType))
                url = UrlHelpers.AddQueryParameters(url, ("type", multimediaType.Escape()));
            return await GetAsync<IReadOnlyList<MultimediaDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the bool read from the response body; no parameters are sent.
        /// </summary>
        public async Task<bool> GetGuidedWalkthroughEligibilityAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/guided-walkthrough/eligibility";
            return await GetAsync<bool>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<MoneyTransferBeneficiaryDto> PostAddMoneyTransferBeneficiaryAsync(PostBeneficiaryRequestDto moneyTransferPostBeneficiaryRequestDto, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/beneficiaries/fields";
            return await PostJsonAsync<MoneyTransferBeneficiaryDto>(url, moneyTransferPostBeneficiaryRequestDto, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Takes the same PostBeneficiaryRequestDto as PostAddMoneyTransferBeneficiaryAsync but
        /// posts it to the validate route, which returns a ReviewScreenDto rather than a
        /// beneficiary.
        /// </summary>
        public async Task<ReviewScreenDto> ValidateBeneficiaryDetailsAsync(PostBeneficiaryRequestDto request, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/beneficiaries/fields/validate";
            return await PostJsonAsync<ReviewScreenDto>(url, request, null, cancellationToken).ConfigureAwait(false);
        }

        public async Task<MoneyTransferSmartDefaultResponseDto> GetSmartDefaultAsync(MoneyTransferSmartDefaultRequestDto request, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/smart-default";
            return await PostJsonAsync<MoneyTransferSmartDefaultResponseDto>(url, request, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// cardBalance is a decimal written with the invariant culture, so 250.75 stays 250.75 on a
        /// device whose culture uses a decimal comma.
        /// </summary>
        public async Task<IReadOnlyList<RepeatTransferDto>> GetRepeatTransfersAsync(decimal cardBalance, CancellationToken cancellationToken)
        {
            var url = UrlHelpers.AddQueryParameters(UrlBase + "/repeat-transfers",
                ("cardBalance", cardBalance.ToString(CultureInfo.InvariantCulture)));
            return await GetAsync<IReadOnlyList<RepeatTransferDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// This and the remaining methods take no parameters and each return one DTO from a fixed
        /// route: fake doors, gold incentive and rate comparison.
        /// </summary>
        public async Task<SpinTheWheelFakeDoorDto> GetSpinTheWheelFakeDoorDataAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/fake-doors/spin-the-wheel";
            return await GetAsync<SpinTheWheelFakeDoorDto>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<WinGoldFakeDoorDto> GetWinGoldFakeDoorDataAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/fake-doors/win-gold";
            return await GetAsync<WinGoldFakeDoorDto>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<GoldIncentiveTicketInfoDto> GetGoldIncentiveTicketInfoAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/gold-incentive/ticket";
            return await GetAsync<GoldIncentiveTicketInfoDto>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<GoldIncentiveDetailsDto> GetGoldIncentiveDetailsAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/gold-incentive";
            return await GetAsync<GoldIncentiveDetailsDto>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<MoneyTransferRateComparisonDto> GetMoneyTransferRateComparisonAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/rate-comparison";
            return await GetAsync<MoneyTransferRateComparisonDto>(url, cancellationToken).ConfigureAwait(false);
        }
    }
}
