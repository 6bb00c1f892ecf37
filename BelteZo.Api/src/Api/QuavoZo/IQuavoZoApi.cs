/*
 * Declares the QuavoZo calls: value props, subscribing and unsubscribing, the lucky draw winner,
 * and life insurance relationships, supported countries, the certificate, and adding or updating a
 * nominee.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.QuavoZo
{
    public interface IQuavoZoApi
    {
        Task<ValuePropsQuavoZoDto> GetQuavoZoDetails(CancellationToken cancellationToken);

        Task<SubscribeQuavoZoResponseDto> Subscribe(QuavoZoSubscribeRequestDto request, CancellationToken cancellationToken);

        /// <summary>
        /// Unsubscribe takes no request body, unlike Subscribe.
        /// </summary>
        Task<UnSubscribeQuavoZoResponseDto> UnSubscribe(CancellationToken cancellationToken);

        Task<LuckyDrawWinnerQuavoZoDto> GetQuavoZoLuckyDrawWinner(CancellationToken cancellationToken);

        Task<LifeInsuranceRelationshipQuavoZoDto> GetQuavoZoLifeInsuranceRelationships(CancellationToken cancellationToken);

        Task<PhoneNumberCountryResponseDto> GetQuavoZoInsuranceSupportedCountries(CancellationToken cancellationToken);

        Task<LifeInsuranceCertificateDetailsDto> GetQuavoZoLifeInsuranceCertificate(CancellationToken cancellationToken);

        Task<LifeInsuranceAddNomineeDataResponseQuavoZoDto> PostQuavoZoLifeInsuranceAddNomineeDetails(LifeInsuranceAddNomineeRequestQuavoZoDto request, CancellationToken cancellationToken);

        /// <summary>
        /// Updating needs the nomineeId as well as the request body, and it returns the same
        /// response type as adding a nominee.
        /// </summary>
        Task<LifeInsuranceAddNomineeDataResponseQuavoZoDto> PostQuavoZoLifeInsuranceUpdateNomineeDetails(string nomineeId, LifeInsuranceUpdateNomineeRequestQuavoZoDto request, CancellationToken cancellationToken);
    }
}
