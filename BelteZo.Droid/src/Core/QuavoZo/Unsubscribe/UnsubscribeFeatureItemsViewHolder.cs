/*
 * A recycler row that shows one feature string next to a blue check icon. It uses the context
 * given to its constructor to load the icon.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.QuavoZo.Unsubscribe
{
    public class UnsubscribeFeatureItemsViewHolder : ViewHolderBase
    {
        #region private Data Members

        private readonly Context _context;

        #endregion

        #region Controls

        private TextView _titleTextView;
        private AppCompatImageView _imageView;

        #endregion
        /// <summary>
        /// The context is kept because SetImageResourceEx needs it when the row is filled.
        /// </summary>
        public UnsubscribeFeatureItemsViewHolder(Context context, View itemView) : base(itemView)
        {
            _context = context;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _titleTextView = view.FindViewById<TextView>(Resource.Id.UnsubscribeFeatureItemsViewHolder_TitleTextView);
            _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.UnsubscribeFeatureItemsViewHolder_ImageView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // Only string data fills the row. Any other data leaves the views as they were, which
            // on a reused row means the previous item's text.
            if (Data is string item)
            {
                _titleTextView.Text = item;
                // Asks for the check icon at 32 by 32.
                _imageView.SetImageResourceEx(_context, Resource.Drawable.icon_check_blue, 32, 32);
            }
        }
    }
}
