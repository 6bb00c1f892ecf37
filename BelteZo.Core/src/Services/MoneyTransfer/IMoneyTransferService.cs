/*
 * Declares the asynchronous money transfer contract. It covers transfer reasons, quoted and live
 * FX rates, sending and cancelling transfers, history and details, bank and branch lookups,
 * adding, listing, deleting and checking beneficiaries, limit checks, settings, countries,
 * corridors and multimedia. A further group serves method-driven beneficiaries, smart defaults,
 * repeat transfers and dynamic field groups, followed by incentive, fake-door and rate comparison
 * data.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.InputFields;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;

namespace BelteZo.Core.Services.MoneyTransfer
{
    public interface IMoneyTransferService
    {
        Task<IReadOnlyList<MoneyTransferReason>?> GetReasonsAsync(CancellationToken cancellationToken);

        Task<MoneyTransferRates?> GetFxRatesAsync(MoneyTransferGetFxRatesRequest request, CancellationToken cancellationToken);

        Task<MoneyTransferLiveRates?> GetFxRatesLiveAsync(MoneyTransferGetFxRatesLiveRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// transferMethod is optional and defaults to null. The return type is written out in full
        /// because MoneyTransfer also names namespaces in scope.
        /// </summary>
        Task<BelteZo.Models.MoneyTransfer.MoneyTransfer?> SendMoneyAsync(MoneyTransferPostRequest request, CancellationToken cancellationToken, string? transferMethod = null);

        /// <summary>
        /// forceRefresh comes first, and the request may be null. The returned list may also be
        /// null.
        /// </summary>
        Task<IReadOnlyList<BelteZo.Models.MoneyTransfer.MoneyTransfer>?> GetHistoryAsync(bool forceRefresh, MoneyTransferGetHistoryRequest? request, CancellationToken cancellationToken);

        Task<MoneyTransferDetails?> GetDetailsAsync(string moneyTransferId, CancellationToken cancellationToken);

        Task<MoneyTransferBankBranchFromIFSC> GetBankBranchByIFSCCodeAsync(string ifscCode, CancellationToken cancellationToken);

        /// <summary>
        /// Branches are looked up by a numeric bank id, banks by a country code string, and a
        /// single branch by an IFSC code string.
        /// </summary>
        Task<IReadOnlyList<MoneyTransferBankBranch>?> GetBankBranchesAsync(int bank_id, CancellationToken cancellationToken);

        Task<IReadOnlyList<MoneyTransferBank>?> GetBanksByCountryCode2Async(string countryCode, CancellationToken cancellationToken);

        Task<MoneyTransferBeneficiary?> PostMoneyTransferBeneficiaryAsync(MoneyTransferBeneficiaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// transferMethod defaults to null and comes after the CancellationToken, as it does in
        /// SendMoneyAsync.
        /// </summary>
        Task<IReadOnlyList<MoneyTransferBeneficiary>?> GetMoneyTransferBeneficiariesAsync(CancellationToken cancellationToken, string? transferMethod = default);

        Task DeleteMoneyTransferBeneficiaryAsync(string beneficiaryId, CancellationToken cancellationToken);

        /// <summary>
        /// CheckLimitAsync and CheckBeneficiaryDetailsAsync reduce their answers to a bool, while
        /// ValidateMoneyTransferAsync returns a nullable DTO.
        /// </summary>
        Task<bool> CheckLimitAsync(MoneyTransferCheckLimitRequest request, CancellationToken cancellationToken);

        Task<MoneyTransferValidateResponseDto?> ValidateMoneyTransferAsync(MoneyTransferValidateRequest request, CancellationToken cancellationToken);

        Task<bool> CheckBeneficiaryDetailsAsync(MoneyTransferCheckBeneficiaryDetailsRequest request, CancellationToken cancellationToken);

        Task<MoneyTransferLoyaltyDetails> GetMoneyTransferLoyaltyDetailsAsync(bool forceRefresh, CancellationToken cancellationToken);

        Task<DirectTransferSettings?> GetMoneyTransferSettingsAsync(CancellationToken cancellationToken);

        Task CancelDirectTransferAsync(string transferId, CancellationToken cancellationToken);
        Task<IReadOnlyList<Country>?> GetMoneyTransferCountriesAsync(CancellationToken cancellationToken);
        Task<IReadOnlyList<Corridor>> GetMoneyTransferCorridorsAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Unlike the other country lookups in this interface, GetCountryFromCurrencyAsync returns
        /// a non-nullable Country.
        /// </summary>
        Task<Country> GetCountryFromCurrencyAsync(string currency, CancellationToken cancellationToken);

        Task<IReadOnlyList<Multimedia>> GetMoneyTransferMultimediaAsync(CancellationToken cancellationToken, string? multimediaType = default);

        Task<bool> GetGuidedWalkthroughEligibilityAsync(CancellationToken cancellationToken);

        // Money Transfer Methods
        Task<MoneyTransferBeneficiary?> PostAddMoneyTransferBeneficiaryAsync(PostBeneficiaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// Takes the same PostBeneficiaryRequest as PostAddMoneyTransferBeneficiaryAsync but
        /// returns nullable ReviewScreenDetails, so one request object serves both calls.
        /// </summary>
        Task<ReviewScreenDetails?> ValidateBeneficiaryDetailsAsync(PostBeneficiaryRequest request, CancellationToken cancellationToken);

        Task<MoneyTransferSmartDefaultResponse?> GetSmartDefaultAsync(MoneyTransferSmartDefaultRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// cardBalance is a decimal passed alongside forceRefresh. The result is a non-nullable
        /// read-only list.
        /// </summary>
        Task<IReadOnlyList<RepeatTransfer>> GetRepeatTransfersAsync(bool forceRefresh, decimal cardBalance, CancellationToken cancellationToken);

        /// <summary>
        /// Field groups are keyed by an integer transferMethodTypeId.
        /// </summary>
        Task<IReadOnlyList<FieldGroup>> GetMoneyTransferFieldsAsync(int transferMethodTypeId, CancellationToken cancellationToken);

        Task<SpinTheWheelFakeDoor> GetSpinTheWheelFakeDoorDataAsync(CancellationToken cancellationToken);

        Task<WinGoldFakeDoor> GetWinGoldFakeDoorDataAsync(CancellationToken cancellationToken);

        Task<GoldIncentiveTicketInfo?> GetGoldIncentiveTicketInfoAsync(CancellationToken cancellationToken);

        Task<GoldIncentiveDetails?> GetGoldIncentiveDetailsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// The app's figures for a transfer next to an exchange house's for the same transfer.
        /// </summary>
        Task<MoneyTransferRateComparisonDetails?> GetMoneyTransferRateComparisonDetailsAsync(CancellationToken cancellationToken);
    }
}
