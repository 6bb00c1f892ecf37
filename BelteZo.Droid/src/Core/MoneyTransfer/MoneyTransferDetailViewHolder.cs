/*
 * Displays one name/value pair of a money transfer's details as a list row. The views found in
 * FindControls are kept in fields. SetupControls fills them from the holder's bound Data,
 * ClearControls blanks them and Cleanup releases them, so the lookup must come before the other
 * steps touch those fields.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferDetailViewHolder : ViewHolderBase
    {
		#region Members
        TextView _nameTextView;
        TextView _valueTextView;
        View _topSeparatorView;
        #endregion

		#region Constructor
        public MoneyTransferDetailViewHolder(View itemView) : base(itemView)
        {
        }
        #endregion
         
		#region Base methods
        protected override void FindControls(View view)
        {
			base.FindControls(view);

			_nameTextView = view.FindViewById<TextView>(Resource.Id.nameTextView);
			_valueTextView = view.FindViewById<TextView>(Resource.Id.valueTextView);
            _topSeparatorView = view.FindViewById<View>(Resource.Id.topSeparatorView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Data that is not a string pair, including null, leaves the row unchanged; a null key
            // is shown as empty text.
            if (Data is KeyValuePair<string, string> detailData)
            {
                UIHelpers.SetText(_nameTextView, detailData.Key ?? "");
                UIHelpers.SetText(_valueTextView, detailData.Value);
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            // Blanks both texts so a reused row does not keep the previous pair's values.
            _nameTextView.ClearText();
            _valueTextView.ClearText();
        }

        protected override void Cleanup()
        {
            _nameTextView = null;
            _valueTextView = null;

            base.Cleanup();
        }
        #endregion
    }
}
