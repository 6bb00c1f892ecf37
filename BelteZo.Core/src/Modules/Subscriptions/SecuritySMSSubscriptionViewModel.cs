/*
 * Shows one SMS security-alert subscription with its default video, and lets the user subscribe or
 * unsubscribe after a confirmation dialog. StartAsync reads the Subscription from the navigation
 * parameters, picks its default video and enables continuing. The subscribe command runs through
 * the task manager with a cancellation token. In the "SignUp" wizard flow it calls the sign-up
 * service with the stored OTP and phone number and returns to the onboarding root. In other flows
 * it calls the subscriptions service, updates IsActive, stores the subscription back as a
 * navigation parameter and pushes a profile property. The open time recorded at start is read on
 * back, skip and sign-up subscribe to log how long the screen was active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.SignUp;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.Consts;
using BelteZo.Models.Navigation;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.Subscriptions
{
     public class SecuritySMSSubscriptionViewModel : FullScreenVideoViewModelBase
     {
          private readonly IDialogService _dialogService;
          private readonly IUsersService _usersService;
          private readonly ISubscriptionsService _subscriptionsService;
          private readonly ISignUpService _signUpService;
          /// <summary>
          /// Set at the start of StartAsync and read by LogTotalScreenActiveTimeEvent, which
          /// subtracts it from the current local time.
          /// </summary>
          private DateTime _screenOpenTime;
          /// <summary>
          /// Backing field for Subscription; LogConfirm, UpdateUserSubscriptionAsync and
          /// UpdateEvvaDorProfileAsync read it directly rather than through the property.
          /// </summary>
          private Subscription _subscription;

          public Subscription Subscription
          {
               get => _subscription;
               private set => Set(ref _subscription, value);
          }

          private bool _isUnsubscribing;

          /// <summary>
          /// True while an unsubscribe request is in progress; the subscribe path signals progress
          /// through the busy counter instead.
          /// </summary>
          public bool IsUnsubscribing
          {
               get => _isUnsubscribing;
               private set => Set(ref _isUnsubscribing, value);
          }

          public override string NavigationKey => NavigationKeys.SecuritySMSSubscription;

          public SecuritySMSSubscriptionViewModel(IUsersService usersService,
                                                  ISubscriptionsService subscriptionsService,
                                                  IDialogService dialogService,
                                                  ISignUpService signUpService,
                                                  ITaskManagerFactory taskManagerFactory,
                                                  INavigationService navigationService)
               : base(taskManagerFactory, navigationService)
          {
               _dialogService = dialogService;
               _usersService = usersService;
               _subscriptionsService = subscriptionsService;
               _signUpService = signUpService;

               // One command serves both actions: the bool argument is true to subscribe and false
               // to unsubscribe.
               SubscribeAsyncCommand = Command<bool>.Async(ExecuteSubscribeCommandAsync);
               SkipAsyncCommand = Command.Async(this.ExecuteSkipCommandAsync);
          }

          public IAsyncCommand<bool> SubscribeAsyncCommand { get; }

          public IAsyncCommand SkipAsyncCommand { get; }

          public override void Cleanup()
          {
               // Clears the field directly, so no property-change notification is raised for
               // Subscription.
               _subscription = null;

               base.Cleanup();
          }

          protected override string GetTitle()
          {
               return LocalizationHelpers.GetString("Profile_ManageSubscriptions");
          }

          protected override async Task StartAsync(CancellationToken cancellationToken)
          {
               // Base start runs first; the open time is recorded after it, so any time spent in
               // the base start is not counted.
               await base.StartAsync(cancellationToken);

               _screenOpenTime = DateTime.Now;
               try
               {
                    var login = new Dictionary<string, string>
                    {
                         { EventKey.MarketingPlatformName, Globals.MarketingPlatformName }
                    };

                    EventTracker?.Log("v2_security_summary_screen_opens", login);

                    // With no subscription parameter the method returns before CanContinue is set,
                    // so this method does not enable continuing.
                    Subscription = NavigationService.GetParameter<Subscription>(NavigationServiceParameters.Subscription);
                    if (Subscription == null)
                    {
                         return;
                    }

                    // Uses the first video flagged as default; if none is, VideoDetails keeps
                    // whatever value it already had.
                    var video = Subscription.Video?.AsQueryable().FirstOrDefault(p => p.IsDefault == true);
                    if (video != null)
                    {
                         VideoDetails = video;
                         RaisePropertyChanged(nameof(VideoDetails));
                    }

                    CanContinue = true;
               }
               catch (Exception ex)
               {
                    // Failures while loading are only reported to the event tracker, so the screen
                    // stays open with whatever state was set before the exception.
                    await EventTracker?.ErrorAsync(ex, null);
               }
          }

          protected override Task ExecuteGoBackCommandAsync()
          {
               // Active time is logged before base navigation leaves the screen.
               LogTotalScreenActiveTimeEvent();

               return base.ExecuteGoBackCommandAsync();
          }

          public override void OnPlayVideo(int length = 0)
          {
               // The length argument is ignored and 0 is always passed to the base.
               base.OnPlayVideo(0);

               var eventName = NavigationServiceParameters.WizardFlow == "SignUp" ? "security_sms_signup_video_start" : "security_sms_dashboard_video_start";
               EventTracker?.Log(eventName, null);
          }

          private async Task ExecuteSkipCommandAsync()
          {
               LogTotalScreenActiveTimeEvent();

               // Removes the parameter stored under this screen's key before resetting navigation
               // to the onboarding root.
               NavigationService.DeleteParameter(NavigationKey);

               await NavigateToAsync("Onboarding", NavigationLink.Root);
          }

          protected override Task ExecuteToggleVideoLanguageCommandAsync()
          {
               if (VideoDetails != null)
               {
                    // Picks the first video whose language differs from the current one. With
                    // videos in languages A and B, showing A selects B and showing B selects A. If
                    // every video has the same language, nothing changes.
                    var video = Subscription.Video?.AsQueryable().FirstOrDefault(p => p.LanguageCode.Equals(VideoDetails.LanguageCode) == false);
                    if (video != null)
                    {
                         VideoDetails = video;
                         RaisePropertyChanged(nameof(VideoDetails));
                    }
               }

               return Task.CompletedTask;
          }

          private Task ExecuteSubscribeCommandAsync(bool subscribe)
          {
               // Runs the real handler with a token supplied by the task manager, so the dialog
               // wait and the service calls can be cancelled.
               return TaskManager.ExecuteWithCancellationToken(ct => ExecuteSubscribeCommandAsync(subscribe, ct));
          }

          private async Task ExecuteSubscribeCommandAsync(bool subscribe, CancellationToken cancellationToken)
          {
               // A second tap while a subscribe is already running is ignored, before the try, so
               // the finally does not undo a flag this call never set. The busy counter is raised
               // only on the subscribe path, so this guard does not cover overlapping unsubscribe
               // taps.
               if (IsBusy)
               {
                    return;
               }

               try
               {
                    if (subscribe)
                    {
                         EventTracker.Log("v2_manage_subs_security");
                         IncrementBusyCounter();
                    }
                    else
                    {
                         IsUnsubscribing = true;
                    }

                    // unusual outcomes, but can be handled anyway
                    if (Subscription == null)
                    {
                         return;
                    }

                    // The requested state already holds, for example subscribe is true and
                    // IsActive is already true, so no dialog or request is made.
                    if (Subscription.IsActive == subscribe)
                    {
                         return;
                    }

                    // prepare dialog
                    var agree = subscribe
                         ? LocalizationHelpers.GetString("CTA_Subscribe")
                         : LocalizationHelpers.GetString("CTA_Unsubscribe");
                    // The subscribe text is formatted with the fixed currency "AED", the fee and
                    // the fee iteration, with an empty string when the iteration is null. The
                    // unsubscribe text uses the lower-cased title.
                    var message = subscribe
                         ? string.Format(LocalizationHelpers.GetString("Subscriptions_Subscribe_ConfirmationMessage"), "AED", Subscription.Fee, Subscription.FeeIteration ?? string.Empty)
                         : string.Format(LocalizationHelpers.GetString("Subscriptions_Unsubscribe_ConfirmationMessage"), Subscription.Title.ToLowerInvariant());

                    // ask for confirmation
                    var dlgResult = await _dialogService.ShowAsync(message, LocalizationHelpers.GetString("CTA_NotNow"), agree, false, cancellationToken);

                    if (dlgResult == DialogResponse.Ok)
                    {
                         LogConfirm(subscribe);

                         if (subscribe == false)
                         {
                              IsUnsubscribing = true;
                         }

                         // The wizard flow decides whether this is part of sign-up or a change
                         // made from an existing account.
                         switch (NavigationServiceParameters.WizardFlow)
                         {
                              case "SignUp":
                                   {
                                        // Values stored earlier in the sign-up flow; the sign-up
                                        // service subscribes by subscription Id with them.
                                        var otp = NavigationService.GetParameter("OtpCode");
                                        var phonenumber = NavigationService.GetParameter("PhoneNumber");
                                        await _signUpService.SubscribeAsync(Subscription?.Id, otp, phonenumber, cancellationToken);

                                        // In this branch IsActive is not updated locally, because
                                        // the screen is left straight away for the onboarding
                                        // root.
                                        LogTotalScreenActiveTimeEvent();

                                        NavigationService.DeleteParameter(NavigationKey);

                                        await NavigateToAsync("Onboarding", NavigationLink.Root);

                                        break;
                                   }
                              default:
                                   // The account path updates the local state and the profile
                                   // after the service call.
                                   await UpdateUserSubscriptionAsync(subscribe, cancellationToken);
                                   break;
                         }
                    }
                    else
                    {
                         EventTracker?.Log("v2_security_sms_notnow");
                    }
               }
               catch (Exception ex)
               {
                    // A failure in the dialog, a service or navigation is passed to the error
                    // handler, and the finally block still clears the progress state.
                    await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
               }
               finally
               {
                    // Mirrors the setup above: the counter is decremented only when the subscribe
                    // path incremented it.
                    if (subscribe)
                    {
                         DecrementBusyCounter();
                    }
                    else
                    {
                         IsUnsubscribing = false;
                    }
               }
          }

          /// <summary>
          /// Logs a confirm event only when a subscription is loaded.
          /// </summary>
          private void LogConfirm(bool subscribe)
          {
               if (_subscription == null)
               {
                    return;
               }

               string eventName = string.Empty;
               if (subscribe)
               {
                    // Both confirm events apply only to the "T" subscription. Any other code
                    // leaves eventName empty, so nothing is logged.
                    if (_subscription.Code.EqualsCI("T"))
                    {
                         eventName = "v2_subscribe_security";
                    }
               }
               else
               {
                    if (_subscription.Code.EqualsCI("T"))
                    {
                         eventName = "v2_unsubcribe_security";
                    }
               }

               if (!string.IsNullOrWhiteSpace(eventName))
               {
                    EventTracker?.Log(eventName);
               }
          }

          /// <summary>
          /// IsActive changes only after the service call returns. If the call throws, the old
          /// state stays and the exception reaches the caller's catch.
          /// </summary>
          private async Task UpdateUserSubscriptionAsync(bool subscribe, CancellationToken cancellationToken)
          {
               if (_subscription == null)
               {
                    return;
               }

               if (subscribe)
               {
                    await _subscriptionsService.SubscribeAsync(_subscription, cancellationToken);
               }
               else
               {
                    await _subscriptionsService.UnsubscribeAsync(_subscription, cancellationToken);
               }

               _subscription.IsActive = subscribe;
               // IsActive is changed on the existing object rather than through the setter, so the
               // change is announced explicitly.
               RaisePropertyChanged(nameof(Subscription));

               // Stores the updated subscription, so later reads of this parameter see the new
               // state.
               NavigationService.AddParameter(NavigationServiceParameters.Subscription, _subscription);

               await UpdateEvvaDorProfileAsync();
          }

          /// <summary>
          /// Pushes the subscription state to the user profile as text.
          /// </summary>
          private async Task UpdateEvvaDorProfileAsync()
          {
               if (string.IsNullOrWhiteSpace(_subscription?.Code))
               {
                    return;
               }

               string identity = string.Empty;
               // Only the subscription whose code matches "T" maps to a profile property. Any
               // other code leaves identity empty and nothing is sent.
               if (_subscription.Code.EqualsCI("T"))
               {
                    identity = "SecurityAlertsSubscription";
               }

               if (string.IsNullOrWhiteSpace(identity))
               {
                    return;
               }

               // The bool is sent as its string form, for example "False" after an unsubscribe.
               await EventTracker?.UpdateUserProfileAsync(identity, _subscription?.IsActive.ToString());
          }

          private void LogTotalScreenActiveTimeEvent()
          {
               try
               {
                    // Example: opened at 10:00:00 and left 12.3456 seconds later gives 12.35, sent
                    // as text formatted with the current culture.
                    var screenDuration = DateTime.Now - _screenOpenTime;
                    var screenActiveTimeInSeconds = Math.Round(screenDuration.TotalSeconds, 2);

                    var time = new Dictionary<string, string>
                    {
                         [EventKey.Time] = screenActiveTimeInSeconds.ToString()
                    };

                    // The event name depends on the wizard flow, matching the naming used for the
                    // video start event.
                    var eventName = NavigationServiceParameters.WizardFlow == "SignUp" ? "security_sms_signup_screenactivetime" : "security_sms_dashboard_screenactivetime";
                    EventTracker?.Log(eventName, time);
               }
               catch (Exception ex)
               {
                    // An error here is passed to the error handler, so a logging failure does not
                    // stop the navigation that follows.
                    ErrorHandler.HandleErrorAsync(ex, CancellationToken.None);
               }
          }
     }
}
