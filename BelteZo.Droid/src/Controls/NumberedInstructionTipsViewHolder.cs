/*
 * Renders one numbered instruction tip as an index label and a styled description, and turns a tap
 * on the row into a dial request. The constructor stores the settings passed down from
 * NumberedInstructionTipsAdapter. FindControls looks up the two text views, and SetupControls
 * picks the text and styling from the tip held in Data. ClearControls empties both views, and
 * Cleanup drops the references this class holds. The styling depends on whether the tip is a
 * mobile recharge tip, on the activation flag and on the tip's index.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BaseStringHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;
using Myc3Resources = BelteZo.Droid.Resource;
using BelteZo.Droid.Core.Recharge;

namespace BelteZo.Droid.Controls
{
    public class NumberedInstructionTipsViewHolder : ViewHolderBase
    {
        private TextView _indexTextView;

        private TextView _descriptionTextView;

        private Context _context;

        private readonly bool _isActivation;

        private string _activationPhoneNumber;

        /// <summary>
        /// This command is optional; when it is null, a row tap does nothing.
        /// </summary>
        private IAsyncCommand<string> _dialAsyncCommand;

        #region Constructor

        public NumberedInstructionTipsViewHolder(Context context, View itemView, bool isActivation, string activationPhoneNumber, IAsyncCommand<string> dialAsyncCommand) : base(itemView)
        {
            _context = context;
            _isActivation = isActivation;
            _activationPhoneNumber = activationPhoneNumber;
            _dialAsyncCommand = dialAsyncCommand;
        }

        #endregion Constructor

        #region ViewHolderBase

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _indexTextView = view.FindViewById<TextView>(Myc3Resources.Id.txt_index);
            _descriptionTextView = view.FindViewById<TextView>(Myc3Resources.Id.txt_description);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Nothing is drawn unless Data holds an InstructionTip.
            if (Data is InstructionTip tip)
            {
                if (tip.IsMobileRechargeTip)
                {
                    // Activation tips use text size 18, while non-activation mobile recharge tips
                    // and non-recharge tips use 14.
                    if (_isActivation)
                    {
                        // Only the first activation step is built from pieces: a regular call
                        // label, then the activation phone number in bold accent, then the literal
                        // " (toll free)" unless the tip is a local calling card tip.
                        if (tip.Index == 1)
                        {
                            Java.Lang.ICharSequence call = SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.regular, LocalizationHelpers.GetString("CTA_Call"), Myc3Resources.Color.colorSecondaryText, 18, false);
                            Java.Lang.ICharSequence phoneNumber = SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.bold, _activationPhoneNumber, Myc3Resources.Color.colorAccent, 18, true);
                            Java.Lang.ICharSequence tollFree = SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.regular, " (toll free)", Myc3Resources.Color.colorSecondaryText, 18, false);

                            if (tip.IsLocalCallingCardTip)
                            {
                                UIHelpers.SetTextFormatted(_descriptionTextView, SpannableHelpers.Concat(call, phoneNumber));
                            }
                            else
                            {
                                UIHelpers.SetTextFormatted(_descriptionTextView, SpannableHelpers.Concat(call, phoneNumber, tollFree));
                            }
                        }
                        else
                        {
                            // Every other activation step shows the tip's own Description without
                            // changes.
                            UIHelpers.SetTextFormatted(_descriptionTextView, SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.regular, tip.Description, Myc3Resources.Color.colorSecondaryText, 18, false));
                        }

                        UIHelpers.SetTextFormatted(_indexTextView, SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.bold, tip.Index.ToString(), Myc3Resources.Color.colorAccent, 18, false));
                    }
                    else
                    {
                        // The third non-activation step is assembled from five localized pieces:
                        // the call label, the bold InternationalCallingCard_Tip_Number_Hello text,
                        // its explanation, the bold InternationalCallingCard_Tip_Number_Five text,
                        // and the HelpTips_ForFive text joined by a space to HelpTips_Description.
                        if (tip.Index == 3)
                        {
                            Java.Lang.ICharSequence call = SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.regular, LocalizationHelpers.GetString("CTA_Call"), Myc3Resources.Color.colorSecondaryText, 14, false);
                            Java.Lang.ICharSequence hello = SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.bold, LocalizationHelpers.GetString("InternationalCallingCard_Tip_Number_Hello"), Myc3Resources.Color.colorAccent, 14, true);
                            Java.Lang.ICharSequence helloForString = SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.regular, LocalizationHelpers.GetString("HelpTips_ForHello"), Myc3Resources.Color.colorSecondaryText, 14, false);
                            Java.Lang.ICharSequence five = SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.bold, LocalizationHelpers.GetString("InternationalCallingCard_Tip_Number_Five"), Myc3Resources.Color.colorAccent, 14, true);
                            Java.Lang.ICharSequence description = SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.regular, LocalizationHelpers.GetString("HelpTips_ForFive") + " " + LocalizationHelpers.GetString("HelpTips_Description"), Myc3Resources.Color.colorSecondaryText, 14, false);

                            UIHelpers.SetTextFormatted(_descriptionTextView, SpannableHelpers.Concat(call, hello, helloForString, five, description));
                        }
                        else
                        {
                            UIHelpers.SetTextFormatted(_descriptionTextView, SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.regular, tip.Description, Myc3Resources.Color.colorSecondaryText, 14, false));
                        }

                        UIHelpers.SetTextFormatted(_indexTextView, SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.bold, tip.Index.ToString(), Myc3Resources.Color.colorAccent, 14, false));
                    }
                }
                else
                {
                    // Tips that are not mobile recharge tips set the description in the light
                    // font, while the branches above use the regular font.
                    UIHelpers.SetTextFormatted(_descriptionTextView, SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.light, tip.Description, Myc3Resources.Color.colorSecondaryText, 14, false));
                    UIHelpers.SetTextFormatted(_indexTextView, SpannableHelpers.GetFormattedText(_context, Myc3Resources.Font.bold, tip.Index.ToString(), Myc3Resources.Color.colorAccent, 14, false));
                }

            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            // Both labels are emptied, so no text from the previous tip is left behind.
            UIHelpers.ClearText(_indexTextView);
            UIHelpers.ClearText(_descriptionTextView);
        }

        protected override void Cleanup()
        {
            // Releases the views, the context, the phone number and the command before the base
            // cleanup runs.
            _indexTextView = null;
            _descriptionTextView = null;
            _context = null;
            _activationPhoneNumber = null;
            _dialAsyncCommand = null;
            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            // Every row tap dials the same activation phone number, whichever tip the row shows.
            // The task is not awaited, and FireAndForgetSafeAsync gets no error handler here.
            _dialAsyncCommand?.ExecuteAsync(_activationPhoneNumber).FireAndForgetSafeAsync();
        }

        #endregion ViewHolderBase
    }
}
