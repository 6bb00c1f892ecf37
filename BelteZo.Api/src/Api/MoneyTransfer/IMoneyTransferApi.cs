/*
 * Declares the asynchronous contract for money transfers: exchange rates, sending and listing
 * transfers, bank and branch lookups, beneficiary management, limit and detail checks, settings,
 * countries and corridors, form fields, media and incentive data. Every member returns a Task and
 * takes a CancellationToken, so callers can await and cancel each request. The interface keeps no
 * state and imposes no call order. Requests and results use types from the Dtos namespaces
 * imported above.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.Countries;
using BelteZo.Api.Dtos.InputFields;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
using BelteZo.Api.Dtos.MoneyTransfer.Details;
using BelteZo.Api.Dtos.MoneyTransfer.FxRates;
using BelteZo.Api.Dtos.MoneyTransfer.Post;
using BelteZo.Api.Dtos.MoneyTransfer.SmartDefaults;
using BelteZo.Models;

namespace BelteZo.Api.Api.MoneyTransfer
{
    public interface IMoneyTransferApi
    {
        Task<IReadOnlyList<MoneyTransferReasonDto>> GetMoneyTransferReasonsAsync(CancellationToken cancellationToken);

        Task<MoneyTransferRatesDto> GetFxRatesAsync(MoneyTransferGetFxRatesRequest request, CancellationToken cancellationToken);
        Task<MoneyTransferRatesLiveDto> GetFxRatesLiveAsync(MoneyTransferGetFxRatesLiveRequest request, CancellationToken cancellationToken);
        Task<MoneyTransferRateComparisonDto> GetMoneyTransferRateComparisonAsync(CancellationToken cancellationToken);
        /// <summary>
        /// The transfer method travels as a separate string next to the request body rather than
        /// inside it. The beneficiary listing and settings calls take the same kind of string.
        /// </summary>
        Task<MoneyTransferDto> SendMoneyAsync(MoneyTransferPostRequestDto request, string transferMethod, CancellationToken cancellationToken);
        Task<IReadOnlyList<MoneyTransferDto>> GetHistoryAsync(MoneyTransferGetHistoryRequestDto request, CancellationToken cancellationToken);
        Task<MoneyTransferDetailsDto> GetDetailsAsync(string moneyTransferId, CancellationToken cancellationToken);

        /// <summary>
        /// Looks up a single branch from an IFSC code. The next two members look up by a numeric
        /// bank id and by the countryCode2 string, and return lists.
        /// </summary>
        Task<MoneyTransferBankBranchFromIFSCDto> GetBankBranchByIFSCCodeAsync(string ifscCode, CancellationToken cancellationToken);
        Task<IReadOnlyList<MoneyTransferBankBranchDto>> GetBankBranchesByBankIdAsync(int bankId, CancellationToken cancellationToken);
        Task<IReadOnlyList<MoneyTransferBankDto>> GetBanksByCountryCode2Async(string countryCode2, CancellationToken cancellationToken);
        Task<MoneyTransferBeneficiaryDto> PostMoneyTransferBeneficiaryAsync(MoneyTransferBeneficiaryRequestDto request, CancellationToken cancellationToken);
        Task<IReadOnlyList<MoneyTransferBeneficiaryDto>> GetMoneyTransferBeneficiariesAsync(string userId, string transferMethod, CancellationToken cancellationToken);
        Task DeleteMoneyTransferBeneficiaryAsync(string beneficiaryId, CancellationToken cancellationToken);

        /// <summary>
        /// Yields only a bool, so a caller learns whether the limit check passed but gets no amount
        /// or reason back.
        /// </summary>
        Task<bool> CheckLimitAsync(MoneyTransferCheckLimitRequest request, CancellationToken cancellationToken);

        Task<MoneyTransferValidateResponseDto> ValidateMoneyTransferAsync(MoneyTransferValidateRequest request, CancellationToken cancellationToken);
        Task<bool> CheckBeneficiaryDetailsAsync(MoneyTransferCheckBeneficiaryDetailsRequestDto request, CancellationToken cancellationToken);

        Task<MoneyTransferLoyaltyDetailsDto> GetMoneyTransferLoyaltyDetailsAsync(string userId, CancellationToken cancellationToken);

        Task<DirectTransferSettingsDto> GetMoneyTransferSettings(string transferMethod, CancellationToken cancellationToken);
        /// <summary>
        /// Takes both a transaction id and a user id and returns no data. Completion of the Task is
        /// the only result.
        /// </summary>
        Task CancelDirectTransferAsync(string transactionId, string userId, CancellationToken cancellationToken);
        Task<IReadOnlyList<CountryDto>> GetMoneyTransferCountriesAsync(CancellationToken cancellationToken);
        Task<IReadOnlyList<CorridorDto>> GetMoneyTransferCorridorsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Selects field groups by a numeric transfer method type id, not by the string
        /// transferMethod used by the other members.
        /// </summary>
        Task<IReadOnlyList<FieldGroupDto>> GetMoneyTransferFieldsAsync(int transferMethodTypeId, CancellationToken cancellationToken);

        Task<IReadOnlyList<MultimediaDto>> GetMoneyTransferMultimediaAsync(string multimediaType, CancellationToken cancellationToken);
        Task<bool> GetGuidedWalkthroughEligibilityAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Takes the same PostBeneficiaryRequestDto as ValidateBeneficiaryDetailsAsync below, so
        /// one request object can be turned into a ReviewScreenDto and also posted.
        /// PostMoneyTransferBeneficiaryAsync above takes a different request type.
        /// </summary>
        Task<MoneyTransferBeneficiaryDto> PostAddMoneyTransferBeneficiaryAsync(PostBeneficiaryRequestDto moneyTransferPostBeneficiaryRequestDto, CancellationToken cancellationToken);

        Task<ReviewScreenDto> ValidateBeneficiaryDetailsAsync(PostBeneficiaryRequestDto request, CancellationToken cancellationToken);

        Task<MoneyTransferSmartDefaultResponseDto> GetSmartDefaultAsync(MoneyTransferSmartDefaultRequestDto request, CancellationToken cancellationToken);
        /// <summary>
        /// This is the only member that receives a card balance, passed as a decimal.
        /// </summary>
        Task<IReadOnlyList<RepeatTransferDto>> GetRepeatTransfersAsync(decimal cardBalance,CancellationToken cancellationToken);

        /// <summary>
        /// The two fake door members and the two gold incentive members take no argument besides
        /// the token, so this contract carries no per-user selection for them.
        /// </summary>
        Task<SpinTheWheelFakeDoorDto> GetSpinTheWheelFakeDoorDataAsync(CancellationToken cancellationToken);

        Task<WinGoldFakeDoorDto> GetWinGoldFakeDoorDataAsync(CancellationToken cancellationToken);
        Task<GoldIncentiveTicketInfoDto> GetGoldIncentiveTicketInfoAsync(CancellationToken cancellationToken);

        Task<GoldIncentiveDetailsDto> GetGoldIncentiveDetailsAsync(CancellationToken cancellationToken);
    }
}
