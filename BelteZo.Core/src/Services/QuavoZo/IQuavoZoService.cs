/*
 * QuavoZo subscription and life insurance contract: details, subscribe and unsubscribe, lucky draw
 * winner, supported countries, nominee relationships and certificate. Adding and updating a
 * nominee return the same response type. The update also takes nomineeId separately from its
 * request body, so the caller must already hold that ID.
 */
using BelteZo.Models;
using BelteZo.Models.QuavoZo;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.QuavoZo
{
    public interface IQuavoZoService
    {
        Task<ValuePropsQuavoZo> GetQuavoZoDetails(CancellationToken cancellationToken);
        Task<SubscribeResponseQuavoZo> Subscribe(QuavoZoSubscribeRequest request, CancellationToken cancellationToken);
        /// <summary>
        /// Unsubscribe takes no request body, only the token.
        /// </summary>
        Task<UnSubscribeResponseQuavoZo> Unsubscribe(CancellationToken cancellationToken);
        Task<LuckyDrawWinnerQuavoZo> GetQuavoZoLuckyDrawWinnerDetails(CancellationToken cancellationToken);
        Task<PhoneNumberCountryResponse> GetQuavoZoInsuranceSupportedCountries(CancellationToken cancellationToken);
        Task<LifeInsuranceRelationshipQuavoZo> GetQuavoZoLifeInsuranceRelationships(CancellationToken cancellationToken);
        Task<LifeInsuranceCertificateDetails> GetQuavoZoLifeInsuranceCertificate(CancellationToken cancellationToken);
        Task<LifeInsuranceAddNomineeDataResponseQuavoZo> PostQuavoZoLifeInsuranceAddNomineeDetails(LifeInsuranceAddNomineeRequestQuavoZo request, CancellationToken cancellationToken);
        Task<LifeInsuranceAddNomineeDataResponseQuavoZo> PostQuavoZoLifeInsuranceUpdateNomineeDetails(string nomineeId, LifeInsuranceUpdateNomineeRequestQuavoZo request, CancellationToken cancellationToken);
    }
}
