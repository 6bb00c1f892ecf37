/*
 * Turns errors into a tracking event and a one-button localized dialog. For a message key,
 * HandleErrorAsync normalizes the key, resolves text through ErrorResource, tracks it, and shows
 * it unless showDialog is false. For an exception, cancellations are dropped silently. Offline,
 * timeout and token failures get a fixed localized message and no tracking. Every other exception
 * takes its Message as the key, is tracked unless its exact type is one of five excluded API
 * types, and is always shown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using BelteZo.Base.ErrorManagement;
using BelteZo.Base.ErrorManagement.Exceptions;
using BelteZo.Base.Services.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.ViewServices;
using BelteZo.Core.ErrorManagement;
using BelteZo.Localization;

namespace BelteZo.Core.Helpers
{
    public class ErrorHandler : IErrorHandler
    {
        private readonly IDialogService _dialogService;

        public IEventTrackingManager EventTracker { get; }

        public ErrorHandler(IDialogService dialogService, IEventTrackingManager eventTracker)
        {
            _dialogService = dialogService;
            EventTracker = eventTracker;
        }

        /// <summary>
        /// Used for custom error, ex: Phone number not verified => "PhoneNumberNotVerified"
        /// </summary>
        public async Task HandleErrorAsync(string message, CancellationToken cancellationToken, IDictionary<string, string> optionalParams = null, bool showDialog = true)
        {
            // Matched case-insensitively and replaced by the key before both the lookup and the
            // tracking call, so the tracked message is the key, not the raw text.
            if (BelteZo.Base.Services.Helpers.StringsHelpers.EqualsCI(message, "INVALID CARD NUMBER"))
            {
                message = "InvalidCardNumber";
            }

            var error = ErrorResource.New(message);

            // Tracking is awaited before the dialog, so the dialog opens only after the tracking
            // task completes.
            await EventTracker?.ErrorAsync(message, optionalParams)!;

            if (showDialog)
            {
                await DisplayDialogAsync(error.Message, cancellationToken).ConfigureAwait(false);
            }
        }

        public async Task HandleErrorAsync(Exception exception, CancellationToken cancellationToken, IDictionary<string, string> optionalParams = null)
        {
            // Cases are tried in order and the first type match wins. The three cancellation types
            // produce neither a dialog nor a tracking event.
            switch (exception)
            {
                case TaskCanceledException _:
                case TaskCanceledByUserException _:
                case OperationCanceledException _:
                    // ignored
                    break;
                // These three types get a fixed localized message and are not sent to the event
                // tracker.
                case OfflineException _:
                    await DisplayDialogAsync(LocalizationHelpers.GetError("NoNetwork", true), cancellationToken).ConfigureAwait(false);
                    break;
                case TimeoutException _:
                    await DisplayDialogAsync(LocalizationHelpers.GetError("Timeout", true), cancellationToken).ConfigureAwait(false);
                    break;
                case VeltalixConnectTokenException _:
                    await DisplayDialogAsync(LocalizationHelpers.GetError("AuthFailureMessage", true), cancellationToken).ConfigureAwait(false);
                    break;
                default:
                    await HandleGenericExceptionAsync(exception, cancellationToken, optionalParams).ConfigureAwait(false);
                    break;
            }
        }

        /// <summary>
        /// Ex: Network error, authentication error, etc...
        /// </summary>
        private Task DisplayDialogAsync(string content, CancellationToken cancellationToken)
        {
            // Every dialog here has a single button labelled Strings.CTA_Ok.
            return _dialogService.ShowAsync(content, Strings.CTA_Ok, cancellationToken);
        }

        /// <summary>
        /// Ex : NullReference, property null, etc...
        /// </summary>
        private async Task HandleGenericExceptionAsync(Exception exception, CancellationToken cancellationToken, IDictionary<string, string> optionalParams = null)
        {
            // The exception text doubles as the localization key. A message that names an error
            // key gets its localized text; anything else falls back to the generic error.
            var message = exception.Message;

            if (BelteZo.Base.Services.Helpers.StringsHelpers.EqualsCI(message, "INVALID CARD NUMBER"))
            {
                message = "InvalidCardNumber";
            }

            var error = ErrorResource.New(message);

            // Uses exact GetType comparison, so subclasses of these types are still tracked; only
            // instances of exactly these five types are skipped.
            if (exception.GetType() != typeof(ApiException)
                && exception.GetType() != typeof(VeltalixConnectTokenException)
                && exception.GetType() != typeof(InternalServerErrorException)
                && exception.GetType() != typeof(OfflineException)
                && exception.GetType() != typeof(UnauthorizedException))
            {
                await EventTracker?.ErrorAsync(exception, optionalParams)!;
            }

            // Shown whether or not tracking ran.
            await DisplayDialogAsync(error.Message, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Pairs the display text with the key it was resolved from. Instances come only from New,
        /// because the constructor is private.
        /// </summary>
        private class ErrorResource
        {
            public string Message { get; }
            public string Error { get; }

            public static ErrorResource New(string key)
            {
                // Null, empty or whitespace keys yield Errors.Generic as the message.
                if (string.IsNullOrWhiteSpace(key))
                {
                    return new ErrorResource(Errors.Generic, key);
                }

                // The four card-failure keys collapse case-insensitively to one key,
                // nameof(Errors.InvalidCardNumber). For example, "invalidcard" becomes
                // "InvalidCardNumber" and shares its text.
                if (key.EqualsCI("InvalidUserCardCombination") ||
                    key.EqualsCI("InvalidCard") ||
                    key.EqualsCI("InvalidCardNumber") ||
                    key.EqualsCI("InvalidCardSerialNumber"))
                {
                    key = nameof(Errors.InvalidCardNumber);
                }

                var content = LocalizationHelpers.GetError(key, false);

                // A key with no localized text still gets a message, Errors.Generic, while the key
                // itself is kept as Error.
                if (string.IsNullOrWhiteSpace(content))
                {
                    return new ErrorResource(Errors.Generic, key);
                }

                return new ErrorResource(content, key);
            }

            private ErrorResource(string message, string error)
            {
                Message = message;
                Error = error;
            }
        }
    }
}
