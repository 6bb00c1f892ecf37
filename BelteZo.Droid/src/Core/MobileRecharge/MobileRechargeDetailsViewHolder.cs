/*
 * Draws one recharge detail row from a KeyValueDetailCellViewModel. The key and value texts come
 * from its Data entry, and three flags change the look. IsHighlighted swaps in description and
 * emphasis text styles, IsStrikethroughValue strikes through the value and shows the prefix text
 * in green, and IsValueEmphasized turns the value green. BindDetailsData is the adapter's entry
 * point and only forwards to BindData.
 */
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using BelteZo.Base.ViewModels;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models;
using Java.Lang;

namespace BelteZo.Droid.Core.MobileRecharge
{
    public class MobileRechargeDetailsViewHolder : ViewHolderBase
    {
        private readonly Context _context;
        private TextView _nameTextView;
        private TextView _valueTextView;
        private TextView _prefixValueTextView;

        public MobileRechargeDetailsViewHolder(View itemView, Context context) : base(itemView)
        {
            _context = context;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _nameTextView = view.FindViewById<TextView>(Resource.Id.lbl_name);
            _valueTextView = view.FindViewById<TextView>(Resource.Id.lbl_value);
            _prefixValueTextView = view.FindViewById<TextView>(Resource.Id.lbl_prefixValue);
        }

        public void BindDetailsData(object data)
        {
            BindData(data);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (Data is KeyValueDetailCellViewModel keyValueDetailCellViewModel)
            {
                // The entry may be null; the null-conditional reads then pass null to SetText for
                // both labels.
                var entry = keyValueDetailCellViewModel.Data;

                UIHelpers.SetText(_nameTextView, entry?.Key);
                UIHelpers.SetText(_valueTextView, entry?.Value);

                if (keyValueDetailCellViewModel.IsHighlighted)
                {
                    TextViewCompat.SetTextAppearance(_nameTextView, Resource.Style.DescriptionText);
                    TextViewCompat.SetTextAppearance(_valueTextView, Resource.Style.EmphasisText);
                }

                if (keyValueDetailCellViewModel.IsStrikethroughValue)
                {
                    // The span is built from the text just set and covers index 0 to its length.
                    // ExclusiveExclusive means text inserted later at either end is not struck
                    // through. For example, a value "10.00" is struck over characters 0 to 5.
                    var valueSpan = new SpannableString(_valueTextView.Text);
                    valueSpan.SetSpan(new StrikethroughSpan(), 0, _valueTextView.Text.Length, SpanTypes.ExclusiveExclusive);
                    _valueTextView.TextFormatted = valueSpan;

                    // The green prefix appears only with a struck-through value; otherwise the
                    // prefix view is cleared and hidden.
                    UIHelpers.SetText(_prefixValueTextView, keyValueDetailCellViewModel.PrefixValue);
                    _prefixValueTextView.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.c3GreenColor));
                    UIHelpers.SetVisible(_prefixValueTextView);
                }
                else
                {
                    UIHelpers.ClearText(_prefixValueTextView);
                    _prefixValueTextView.Visibility = ViewStates.Gone;
                }

                // This check runs after the highlight styles are applied, so the green color is
                // set last and replaces any color the emphasis style set.
                if (keyValueDetailCellViewModel.IsValueEmphasized)
                    _valueTextView.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.c3GreenColor));
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            // Only the name and value are cleared here; the prefix view is reset by the
            // non-strikethrough branch of SetupControls.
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
