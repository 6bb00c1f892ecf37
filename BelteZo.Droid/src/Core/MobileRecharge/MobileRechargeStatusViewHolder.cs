/*
 * Shows one dictionary entry as a name label and a value label, with the value placed on the left
 * or the right.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.MobileRecharge
{
    public class MobileRechargeStatusViewHolder : ViewHolderBase
    {
        private bool _alignTextOnTheLeft;
        private TextView _nameTextView;
        private TextView _valueTextView;

        public MobileRechargeStatusViewHolder(View itemView) : base(itemView)
        {
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _nameTextView = view.FindViewById<TextView>(Resource.Id.lbl_name);
            _valueTextView = view.FindViewById<TextView>(Resource.Id.lbl_value);
        }

        public void BindDetailsData(object data, bool alignTextOnTheLeft)
        {
            // The flag is stored before BindData, so SetupControls reads the value passed in this
            // call rather than one from an earlier binding.
            _alignTextOnTheLeft = alignTextOnTheLeft;
            BindData(data);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Data that is not a string KeyValuePair leaves the labels as they are.
            if (!(Data is KeyValuePair<string, string> detail))
            {
                return;
            }

            // A null key is shown as an empty string.
            UIHelpers.SetText(_nameTextView, detail.Key ?? "");

            if (_valueTextView != null)
            {
                UIHelpers.SetText(_valueTextView, detail.Value);
                // True aligns the value left and false aligns it right, matching the layout the
                // adapter chose with the same flag.
                _valueTextView.Gravity = _alignTextOnTheLeft ? GravityFlags.Left : GravityFlags.Right;
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            UIHelpers.ClearText(_nameTextView);
            UIHelpers.ClearText(_valueTextView);
        }

        protected override void Cleanup()
        {
            _nameTextView = null;
            _valueTextView = null;

            base.Cleanup();
        }
    }
}
