/*
 * Shows modal Android alert dialogs on the current activity and turns each button tap into the
 * completion of a returned task. Every alert path follows one order: build the dialog, create and
 * show it, then restyle the title, message and buttons, and return the TaskCompletionSource task
 * that a button's click handler completes. The custom KYC status dialogs receive the completion
 * source directly. The popup menu and gallery picker start their UI and return an already
 * completed task.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Text;
using Android.Text.Method;
using Android.Webkit;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using BelteZo.Base.ViewServices;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.Dialogs;
using BelteZo.Droid.Helpers;
using BelteZo.Models.Consts;
using BelteZo.Models.PopupMenu;
using BelteZo.Localization;
using AlertDialog = Android.App.AlertDialog;
using AndroidX.Fragment.App;

namespace BelteZo.Droid.ViewServices
{
    public class AndroidDialogService : IDialogService
    {
        public Task ShowAsync(
           string title,
           string message,
           string ok,
           CancellationToken ct)
        {
            // Without a current activity there is nowhere to attach the dialog, so an already
            // completed task is returned and the caller doesn't wait forever.
            var ctx = Application.CurrentActivity;
            if (ctx == null)
            {
                return Task.FromResult(false);
            }

            // The click handler uses TrySetResult, so a second result reaching the source is
            // ignored instead of throwing.
            var tcs = new TaskCompletionSource<bool>();
            var builder = new AlertDialog.Builder(ctx);
            if (!string.IsNullOrWhiteSpace(title))
            {
                builder = builder.SetTitle(title);
            }

            // The dialog can't be cancelled, so the back key or a touch outside can't close it;
            // the returned task completes only through the button handler.
            builder = builder.SetMessage(message)
                             .SetCancelable(false);

            if (!string.IsNullOrWhiteSpace(ok))
            {
                builder = builder.SetPositiveButton(ok, (sender, e) => tcs.TrySetResult(true));
            }

            var alert = builder.Create();
            // Styling runs after Show because AlertDialog.GetButton returns null until the dialog
            // has been shown, and the theme helpers would then skip the buttons.
            alert.Show();
            SetTitleTheme(alert, ctx, title);
            SetMessageTheme(alert, ctx, message);
            SetPositiveButtonTheme(alert, ctx, ok, false);
            return tcs.Task;
        }

        public Task ShowErrorAsync(
            string message,
            CancellationToken ct)
        {
            var ctx = Application.CurrentActivity;
            if (ctx == null)
            {
                return Task.FromResult(false);
            }

            // The task is completed with a boxed false; callers of this method only see that it
            // completed.
            var tcs = new TaskCompletionSource<object>();

            var builder = new AlertDialog.Builder(ctx);

            builder.SetMessage(message)
                   .SetCancelable(false)
                   .SetNeutralButton(Strings.CTA_Ok, (sender, e) => tcs.TrySetResult(false));


            var alert = builder.Create();
            alert.Show();
            SetMessageTheme(alert, ctx, message);
            SetNeutralButtonTheme(alert, ctx, Strings.CTA_Ok);
            return tcs.Task;
        }


        /// <summary>
        /// Completes with Ok or Cancel from the matching button, or with Error at once when no
        /// activity exists; isDestructive only changes the positive button's color.
        /// </summary>
        public Task<DialogResponse> ShowAsync(
           string title,
           string message,
           string cancel,
           string ok,
           bool isDestructive,
           CancellationToken ct)
        {
            var ctx = Application.CurrentActivity;
            if (ctx == null)
            {
                return Task.FromResult(DialogResponse.Error);
            }

            var tcs = new TaskCompletionSource<DialogResponse>();
            var builder = new AlertDialog.Builder(ctx);
            if (!string.IsNullOrWhiteSpace(title))
            {
                builder = builder.SetTitle(title);
            }

            builder = builder.SetMessage(message)
                             .SetCancelable(false);

            // A blank cancel or ok label leaves that button out, and the matching theme helper
            // hits the same blank check and does nothing.
            if (!string.IsNullOrWhiteSpace(cancel))
            {
                builder = builder.SetNegativeButton(cancel, (sender, e) => tcs.TrySetResult(DialogResponse.Cancel));
            }

            if (!string.IsNullOrWhiteSpace(ok))
            {
                builder = builder.SetPositiveButton(ok, (sender, e) => tcs.TrySetResult(DialogResponse.Ok));
            }


            var alert = builder.Create();
            alert.Show();
            SetTitleTheme(alert, ctx, title);
            SetMessageTheme(alert, ctx, message);
            SetNegativeButtonTheme(alert, ctx, cancel);
            SetPositiveButtonTheme(alert, ctx, ok, isDestructive);
            return tcs.Task;
        }

        public Task<DialogResponse> ShowAsync(
            string message,
            string cancel,
            string ok,
            bool isDestructive,
            CancellationToken ct)
        {
            // With an empty title the builder sets no title and SetTitleTheme returns early, so
            // the dialog has message and buttons only.
            return ShowAsync(string.Empty, message, cancel, ok, isDestructive, ct);
        }

        public Task ShowAsync(
          string message,
          string ok,
          CancellationToken ct)
        {
            return ShowAsync(string.Empty, message, ok, ct);
        }

        /// <summary>
        /// Request codes for StartActivityForResult, letting the activity's result callback tell
        /// which picker returned; only the gallery code is used in this class.
        /// </summary>
        public static int
                        SelectPictureFromGalleryResultId = 1000,
                        SelectPictureFromFilesResultId = 1001
        ;

        public Task<DialogResponse> ShowRmtDialogAsync(string rmtStatus, string kycReason)
        {
            var ctx = Application.CurrentActivity;
            if (ctx == null)
            {
                return Task.FromResult(DialogResponse.Error);
            }
            var tcs = new TaskCompletionSource<DialogResponse>();
            // The dialog is given the completion source, so the returned task completes only when
            // a result is set on it from within the dialog.
            var dialog = new RMTDialog(ctx, tcs, rmtStatus, kycReason);
            dialog.Show();
            return tcs.Task;
        }

        public Task<DialogResponse> ShowEmiratesIdStatusDialogAsync(string emiratesIdStatus, string kycReason)
        {
            var ctx = Application.CurrentActivity;
            if (ctx == null)
            {
                return Task.FromResult(DialogResponse.Error);
            }
            var tcs = new TaskCompletionSource<DialogResponse>();
            var dialog = new EmiratesIdStatusDialog(ctx, tcs, emiratesIdStatus, kycReason);
            dialog.Show();
            return tcs.Task;
        }

        public Task ShowPopupMenuAsync(List<PopupMenuOption> options, IPopupMenuDelegate @delegate)
        {
            var ctx = Application.CurrentActivity;
            // There is no check for a missing activity here, unlike the dialog methods.
            var menu = new BottomSheetDialogEx(ctx, Resource.Style.style_7f130115);
            // The sheet is shown only when Setup returns true. The returned task completes at once
            // and doesn't wait for an option to be chosen.
            if (menu.Setup(ctx, options, @delegate, true))
            {
                menu.Show();
            }

            return Task.CompletedTask;
        }

        public Task<string> SelectPictureFromGalleryAsync()
        {
            var imageIntent = new Intent(
                   Intent.ActionPick,
                   MediaStore.Images.Media.ExternalContentUri);

            // The chosen image is delivered to the activity's result callback under
            // SelectPictureFromGalleryResultId; the returned task completes at once with an empty
            // string and doesn't carry it.
            Application.CurrentActivity.StartActivityForResult(imageIntent, SelectPictureFromGalleryResultId);

            return Task.FromResult<string>(string.Empty);
        }

        void SetTitleTheme(AlertDialog dialog, Context context, string title)
        {
            if (dialog == null || context == null || string.IsNullOrWhiteSpace(title))
            {
                return;
            }

            // Replaces the plain title text with a bold, colored span at size 20, compared with
            // size 16 for the message and buttons.
            Java.Lang.ICharSequence titleText = SpannableHelpers.GetFormattedText(context, Resource.Font.montserrat_bold, title, Resource.Color.color_7f060027, 20);
            dialog.SetTitle(titleText);
        }

        void SetMessageTheme(AlertDialog dialog, Context context, string message)
        {
            if (dialog == null || context == null || string.IsNullOrWhiteSpace(message))
            {
                return;
            }

            Java.Lang.ICharSequence messageText = SpannableHelpers.GetFormattedText(context, Resource.Font.montserrat_regular, message, Resource.Color.color_7f0600a4, 16);
            dialog.SetMessage(messageText);
        }

        void SetPositiveButtonTheme(AlertDialog dialog, Context context, string buttonText, bool isDestructive)
        {
            if (dialog == null || context == null || string.IsNullOrWhiteSpace(buttonText))
            {
                return;
            }

            var button = dialog.GetButton((int)DialogButtonType.Positive);
            if (button == null)
            {
                return;
            }

            // Destructive actions use a separate color resource for the positive label; the
            // neutral button in SetNeutralButtonTheme reuses the non-destructive color.
            int titleColor = isDestructive ? Resource.Color.color_7f0602ca : Resource.Color.color_7f060025;

            button.TextFormatted = SpannableHelpers.GetFormattedText(
                context,
                Resource.Font.montserrat_bold,
                buttonText,
                titleColor,
                16);
            // The styled label is kept in its given case instead of being uppercased by the
            // default button style.
            button.SetAllCaps(false);
        }

        void SetNegativeButtonTheme(AlertDialog dialog, Context context, string buttonText)
        {
            if (dialog == null || context == null || string.IsNullOrWhiteSpace(buttonText))
            {
                return;
            }

            var button = dialog.GetButton((int)DialogButtonType.Negative);
            if (button == null)
            {
                return;
            }

            button.TextFormatted = SpannableHelpers.GetFormattedText(
                context,
                Resource.Font.montserrat_bold,
                buttonText,
                Resource.Color.color_7f0600a2,
                16);
            button.SetAllCaps(false);
        }

        void SetNeutralButtonTheme(AlertDialog dialog, Context context, string buttonText)
        {
            if (dialog == null || context == null || string.IsNullOrWhiteSpace(buttonText))
            {
                return;
            }

            var button = dialog.GetButton((int)DialogButtonType.Neutral);
            if (button == null)
            {
                return;
            }

            button.TextFormatted = SpannableHelpers.GetFormattedText(
                context,
                Resource.Font.montserrat_bold,
                buttonText,
                Resource.Color.color_7f060025,
                16);
            button.SetAllCaps(false);
        }
    }
}
