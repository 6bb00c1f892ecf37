/*
 * Wraps the sign-up API for registration, identity-document checks, email change, subscription and
 * card sign-up. Most calls follow one pattern: format the phone number for the API, read the user
 * id or profile from the users repository, build OTP verification headers with GetHeaders, call
 * the API, and adapt the returned DTO into a model. The OTP code and phone number travel as
 * headers on each verified call. Registration status and card verification are the only calls sent
 * without these headers.
 */
using BelteZo.Api;
using BelteZo.Api.Adapters;
using BelteZo.Api.Adapters.EmiratesId;
using BelteZo.Api.Api.SignUp;
using BelteZo.Api.Dtos.EID;
using BelteZo.Core.Helpers;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.EmiratesId;
using BelteZo.Models.KYC;
using BelteZo.Repository.Users;
namespace BelteZo.Core.Services.SignUp;

public class SignUpService(ISignUpApi signUpApi, IUsersRepository usersRepository) : ISignUpService
{
    private readonly ISignUpApi _signUpApi = signUpApi;
    private readonly IUsersRepository _usersRepository = usersRepository;
    /// <summary>
    /// Sends only the formatted number, without verification headers.
    /// </summary>
    public async Task<RegistrationStatusResponse> GetPhoneNumberRegistrationStatusAsync(string phoneNumber, CancellationToken cancellationToken)
    {
        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);
        var dataDto = await _signUpApi.GetPhoneNumberRegistrationStatusAsync(phoneNumber, cancellationToken).ConfigureAwait(false);
        var adapter = new RegistrationStatusResponseAdapter();
        return adapter.Adapt(dataDto);
    }

    /// <summary>
    /// The user id comes from the local users repository, not from the request, and goes to the API
    /// beside the adapted request.
    /// </summary>
    public async Task<ImageQualityResponse> CheckImageQualityAsync(ImageQualityRequest request, string otpCode, string phoneNumber, CancellationToken cancellationToken)
    {
        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);
        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        var requestDto = new ImageQualityRequestAdapter().Adapt(request);
        var headers = GetHeaders(otpCode, phoneNumber);

        var responseDto = await _signUpApi.CheckImageQualityAsync(requestDto, userId, headers, cancellationToken).ConfigureAwait(false);
        var adapter = new ImageQualityResponseAdapter();
        return adapter.Adapt(responseDto);
    }

    /// <summary>
    /// Images are passed by file name only; the API receives them together with the stored user id
    /// and the OTP headers.
    /// </summary>
    public async Task<FaceMatchResponse> MatchFaceAsync(string frontScanFileName, string selfieFileName, string otpCode, string phoneNumber, CancellationToken cancellationToken)
    {
        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);
        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        var headers = GetHeaders(otpCode, phoneNumber);

        var responseDto = await _signUpApi.MatchFaceAsync(frontScanFileName, selfieFileName, userId, headers, cancellationToken).ConfigureAwait(false);
        var adapter = new FaceMatchResponseAdapter();
        return adapter.Adapt(responseDto);
    }

    /// <summary>
    /// documentType goes to the API together with both scan file names.
    /// </summary>
    public async Task<ScanEmiratesIdResponse> ExtractDataAsync(string frontScanFileName, string backScanFileName, string otpCode, string phoneNumber, 
        IdentificationDocumentType documentType, CancellationToken cancellationToken)
    {
        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);
        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        var headers = GetHeaders(otpCode, phoneNumber);

        var responseDto = await _signUpApi.ExtractDataAsync(frontScanFileName, backScanFileName, userId, documentType, headers, cancellationToken).ConfigureAwait(false);
        var adapter = new ScanEmiratesIdResponseAdapter();
        return adapter.Adapt(responseDto);
    }

    public async Task SaveEmiratesIdAsync(SaveEmiratesIdRequest request, string otpCode, string phoneNumber, CancellationToken cancellationToken)
    {
        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);

        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        var requestDto = new SaveEmiratesIdRequestAdapter().Adapt(request);
        var headers = GetHeaders(otpCode, phoneNumber);

        await _signUpApi.SaveEmiratesIdAsync(requestDto, userId, headers, cancellationToken).ConfigureAwait(false);
    }

    public async Task UpdateEmiratesIdAsync(UpdateEmiratesIdRequest request, string otpCode, string phoneNumber, IdentificationDocumentType documentType, CancellationToken cancellationToken)
    {
        // A null request ends the call with no API request and no error.
        if (request is null)
        {
            return;
        }

        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);
        // The user id is written into the caller's request before adapting, so the DTO carries it
        // instead of a separate argument.
        request.UserId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
        var requestDto = new UpdateEmiratesIdRequestAdapter().Adapt(request);
        var headers = GetHeaders(otpCode, phoneNumber);

        await _signUpApi.UpdateEmiratesIdAsync(requestDto, documentType, headers, cancellationToken).ConfigureAwait(false);
    }

    public async Task UpdateEmailAsync(string email, string otpCode, string phoneNumber, CancellationToken cancellationToken)
    {
        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);
        var userProfile = await _usersRepository.GetUserProfileAsync(cancellationToken).ConfigureAwait(false);
        var headers = GetHeaders(otpCode, phoneNumber);

        // The local profile is changed only after this call returns without throwing, so a failed
        // update leaves the stored email as it was.
        await _signUpApi.UpdateEmailAsync(userProfile.Id, email, headers, cancellationToken).ConfigureAwait(false);

        userProfile.Email = email;
        await _usersRepository.SetUserProfileAsync(userProfile, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Header names are read from configuration keys, while the values are fixed. The token type is
    /// "OTP", the OTP code is the token, and the phone number is the identifier, so every call
    /// yields exactly three entries.
    /// </summary>
    private Dictionary<string, string> GetHeaders(string otpCode, string phoneNumber)
    {
        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);
        return new Dictionary<string, string>
        {
            [ApiConfigurationManager.Settings["Headers:Keys:VerificationTokenType"]] = "OTP",
            [ApiConfigurationManager.Settings["Headers:Keys:VerificationToken"]] = otpCode,
            [ApiConfigurationManager.Settings["Headers:Keys:VerificationTokenIdentifier"]] = phoneNumber
        };
    }

    /// <summary>
    /// Headers are built before the user id is read; both go to the API with the subscription id.
    /// </summary>
    public async Task SubscribeAsync(string subscriptionId, string otpCode, string phoneNumber, CancellationToken cancellationToken)
    {
        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);
        var headers = GetHeaders(otpCode, phoneNumber);

        var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);

        await _signUpApi.SubscribeAsync(userId, subscriptionId, headers, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Card details, password and device token go to the API with OTP headers, and the returned DTO
    /// becomes the user profile model; nothing is saved to the repository here.
    /// </summary>
    public async Task<UserProfile> SignupV2Async(string cardNumber, string cvv, string phoneNumber, string password, string otpCode, string deviceToken, CancellationToken cancellationToken)
    {
        phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);
        var headers = GetHeaders(otpCode, phoneNumber);

        var userProfileDto = await _signUpApi.SignupV2Async(cardNumber, cvv, phoneNumber, password, deviceToken, headers, cancellationToken).ConfigureAwait(false);
        return new UserProfileAdapter().Adapt(userProfileDto);
    }

    /// <summary>
    /// Card number and CVV are sent without OTP headers, and the reply is adapted into the same
    /// registration status model.
    /// </summary>
    public async Task<RegistrationStatusResponse> VerifyCardDetailsAsync(string cardNumber, string cvv, CancellationToken cancellationToken)
    {
        var verifyCardDetails = await _signUpApi.VerifyCardDetailsAsync(cardNumber, cvv, cancellationToken);
        var verifyCardAdapter = new RegistrationStatusResponseAdapter();
        return verifyCardAdapter.Adapt(verifyCardDetails);
    }
}
