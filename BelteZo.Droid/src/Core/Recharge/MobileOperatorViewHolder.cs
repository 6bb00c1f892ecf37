/*
 * Shows one mobile operator as a list row with its name, its description and two operator-specific
 * images, and forwards a tap on the row to an async command. MobileOperatorsAdapter creates each
 * holder with a context and the selection command, then binds a MobileOperator as Data. The
 * overrides are hooks from ViewHolderBase. Views are looked up in FindControls, filled in
 * SetupControls, emptied in ClearControls and dropped in Cleanup. Both images are chosen from the
 * same Operator value.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models;

namespace BelteZo.Droid.Core.Recharge
{
    public class MobileOperatorViewHolder : ViewHolderBase
    {
        private AppCompatImageView _imageView1;
        private AppCompatImageView _imageView2;
        private TextView _nameTextView;
        private TextView _descriptionTextView;

        private IAsyncCommand<MobileOperator> _itemSelectedAsyncCommand;

        /// <summary>
        /// Needed by SetImageResourceEx when resolving the drawables. It is kept for the holder's
        /// lifetime and is not cleared in Cleanup.
        /// </summary>
        private readonly Context _context;

        public MobileOperatorViewHolder(Context context, View itemView, IAsyncCommand<MobileOperator> itemSelectedCommand) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _imageView1 = view.FindViewById<AppCompatImageView>(Resource.Id.imageView1);
            _imageView2 = view.FindViewById<AppCompatImageView>(Resource.Id.imageView2);
            _nameTextView = view.FindViewById<TextView>(Resource.Id.nameTextView);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.descriptionTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // If Data is null or is not a MobileOperator, the previous texts and images stay as
            // they are.
            if (Data is MobileOperator data)
            {
                _nameTextView.SetText(data.Name);
                _descriptionTextView.SetText(data.Description);

                SetupImageViews(data.Operator);
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            _nameTextView.ClearText();
            _descriptionTextView.ClearText();
        }

        /// <summary>
        /// After this, clicks do nothing, because OnItemViewClick returns when the command is null.
        /// </summary>
        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _nameTextView = null;
            _descriptionTextView = null;

            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            // Copied to a local so that the null check and the call both use the same reference.
            var asyncCommand = _itemSelectedAsyncCommand;
            if (asyncCommand == null)
                return;

            // The handler returns at once without awaiting the command. The cast expects Data to
            // hold the MobileOperator that the adapter bound.
            TaskUtilities.FireAndForgetSafeAsync(asyncCommand.ExecuteAsync((MobileOperator)Data), null);
        }

        /// <summary>
        /// Both image views are set from the one operator value, so they always show the same
        /// operator's pair of drawables.
        /// </summary>
        private void SetupImageViews(MobileOperators @operator)
        {
            SetupImageView1(@operator);
            SetupImageView2(@operator);
        }

        private void SetupImageView1(MobileOperators @operator)
        {
            // Zero means no drawable. Operators other than Du and Etisalat get resource id 0, and
            // the effect of that depends on SetImageResourceEx.
            var drawableResourceId = 0;
            switch (@operator)
            {
                case MobileOperators.Du:
                    drawableResourceId = Resource.Drawable.digi_pastila;
                    break;
                case MobileOperators.Etisalat:
                    drawableResourceId = Resource.Drawable.orange_pastila;
                    break;
            }

            // The null-conditional skips the call when the layout has no imageView1.
            _imageView1?.SetImageResourceEx(_context, drawableResourceId);
        }

        /// <summary>
        /// Uses the same mapping as SetupImageView1 but with the oblong drawables. For example,
        /// Etisalat maps to orange_oblong and Du to digi_oblong, while any other operator passes 0.
        /// </summary>
        private void SetupImageView2(MobileOperators @operator)
        {
            var drawableResourceId = 0;
            switch (@operator)
            {
                case MobileOperators.Du:
                    drawableResourceId = Resource.Drawable.digi_oblong;
                    break;
                case MobileOperators.Etisalat:
                    drawableResourceId = Resource.Drawable.orange_oblong;
                    break;
            }

            _imageView2?.SetImageResourceEx(_context, drawableResourceId);
        }
    }
}
