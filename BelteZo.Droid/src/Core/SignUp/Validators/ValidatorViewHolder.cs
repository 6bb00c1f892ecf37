/*
 * Draws one row of a validator checklist, showing the validator's name. When the validator's state
 * is Valid the name is struck through and turned green; in any other state it is plain gray. The
 * holder listens to the cell view model's PropertyChanged, so a State change restyles the row
 * without rebinding it. It detaches that listener in UnsubscribeFromViewModelEvents, and Cleanup
 * drops the text view.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Core.SignUp.Validators
{
    public class ValidatorViewHolder : ViewHolderBase<ValidatorCellViewModel>
    {
        private TextView _validatorTextView;
        /// <summary>
        /// Both colors are resolved once in the constructor and reused on every restyle.
        /// </summary>
        private readonly Color _validColor;
        private readonly Color _defaultColor;

        public ValidatorViewHolder(Context context, View itemView) : base(itemView)
        {
            _validColor = ResourceHelpers.GetColor(context, Resource.Color.green);
            _defaultColor = ResourceHelpers.GetColor(context, Resource.Color.n_gray2);
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _validatorTextView = ItemView.FindViewById<TextView>(Resource.Id.validatorCellTextView);
        }
        protected override void SetupControls()
        {
            base.SetupControls();
            // The name must be set before UpdateCaptionSpan, because the span is built from the
            // text already in the view.
            _validatorTextView.SetText(CellViewModel.ValidatorName);
            UpdateCaptionSpan(CellViewModel.State);
        }

        protected override void SubscribeToViewModelEvents()
        {
            base.SubscribeToViewModelEvents();
            CellViewModel.PropertyChanged += ValidatorViewModelOnPropertyChanged;
        }

        protected override void UnsubscribeFromViewModelEvents()
        {
            base.UnsubscribeFromViewModelEvents();
            // Detaching here stops a recycled holder from restyling itself for a view model it no
            // longer shows.
            CellViewModel.PropertyChanged -= ValidatorViewModelOnPropertyChanged;
        }

        private void ValidatorViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only State changes affect styling. Other property changes are ignored.
            if (e.PropertyName == nameof(ValidatorCellViewModel.State))
                UpdateCaptionSpan(CellViewModel.State);
        }

        /// <summary>
        /// Builds a new SpannableString from the view's plain text each time, so a strikethrough
        /// from an earlier Valid state is dropped when the state changes. For example, "8
        /// characters" is struck through and green when Valid, and plain gray otherwise.
        /// </summary>
        private void UpdateCaptionSpan(ValidatorStates state)
        {
            if (_validatorTextView == null) return;
            var text = _validatorTextView.Text;
            if (text == null) return;
            var builder = new SpannableString(text);
            var color = state == ValidatorStates.Valid ? _validColor : _defaultColor;
            // Strikethrough is added only for Valid. The color span below is applied in every
            // state.
            if (state == ValidatorStates.Valid)
            {
                builder.SetSpan(new StrikethroughSpan(), 0, text.Length, SpanTypes.InclusiveInclusive);
            }
            builder.SetSpan(new ForegroundColorSpan(color), 0, text.Length, SpanTypes.InclusiveInclusive);
            _validatorTextView.TextFormatted = builder;
        }

        protected override void ClearControls()
        {
            base.ClearControls();
            _validatorTextView?.ClearText();
        }

        protected override void Cleanup()
        {
            _validatorTextView = null;
            base.Cleanup();
        }
    }
}
