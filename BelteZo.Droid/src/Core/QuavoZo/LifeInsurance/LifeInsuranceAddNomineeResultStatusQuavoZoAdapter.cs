/*
 * Feeds a list of strings into a RecyclerView, one row per string, with each row showing the text
 * beside a check-bullet image. The adapter holds the list set through SetData and hands the item
 * at each bound position to the view holder. The view holder looks up its label and image views,
 * fills them only when its data is a string, and drops them on cleanup. SetData replaces the whole
 * list and redraws every row, so callers pass the full list each time.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using System;
using System.Collections.Generic;

namespace BelteZo.Droid.Core.QuavoZo.LifeInsurance
{
    public class LifeInsuranceAddNomineeResultStatusQuavoZoAdapter : RecyclerView.Adapter
    {
        readonly Context _context;
        /// <summary>
        /// Null until SetData is called; ItemCount treats null as an empty list, so nothing is
        /// bound before data arrives.
        /// </summary>
        IReadOnlyList<string> _lifeInsuranceAddNomineeSuccessfulDetails;

        public LifeInsuranceAddNomineeResultStatusQuavoZoAdapter(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Constructor the Xamarin runtime uses to wrap an existing Java object; it leaves both the
        /// context and the list unset.
        /// </summary>
        public LifeInsuranceAddNomineeResultStatusQuavoZoAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override int ItemCount => _lifeInsuranceAddNomineeSuccessfulDetails?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside 0 to ItemCount - 1 are skipped, so a list that is null or shorter
            // than the position binds nothing.
            if (position >= 0 && position < ItemCount)
            {
                (holder as ViewHolderBase)?.BindData(_lifeInsuranceAddNomineeSuccessfulDetails?[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated with attachToRoot false because the RecyclerView attaches rows itself;
            // every view type uses this same layout.
            var itemView = LayoutInflater.From(_context)?.Inflate(BelteZo.Droid.Resource.Layout.list_item_lifeinsurance_available_details_quavozo, parent, false);
            return new LifeInsuranceAddNomineeResultStatusQuavoZoViewHolder(_context, itemView);
        }

        public void SetData(IReadOnlyList<string> lifeInsuranceSuccessfullDetails)
        {
            _lifeInsuranceAddNomineeSuccessfulDetails = lifeInsuranceSuccessfullDetails;
            // A full refresh: old and new lists are not compared, every row is rebound.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only an explicit dispose drops the list reference; the finalizer path goes
                // straight to the base.
                _lifeInsuranceAddNomineeSuccessfulDetails = null;
            }

            base.Dispose(disposing);
        }
    }

    public class LifeInsuranceAddNomineeResultStatusQuavoZoViewHolder : ViewHolderBase
    {
        readonly Context _context;
        Android.Widget.TextView _lifeInsuranceDetailsTitleLabelTextView;
        AppCompatImageView _lifeInsuranceDetailsPrefixImageView;

        public LifeInsuranceAddNomineeResultStatusQuavoZoViewHolder(Context context, View itemView) : base(itemView)
        {
            _context = context;
        }

        protected override void FindControls(View view)
        {

            base.FindControls(view);

            _lifeInsuranceDetailsPrefixImageView = view.FindViewById<AppCompatImageView>(Resource.Id.lifeInsuranceDetailsPrefixImage);
            _lifeInsuranceDetailsTitleLabelTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.lifeInsuranceDetailsTitleLabel);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Data of any other type leaves both views as they were.
            if (Data is string lifeInsuranceNomineeSuccessfulDetailsData)
            {
                _lifeInsuranceDetailsTitleLabelTextView.SetText(lifeInsuranceNomineeSuccessfulDetailsData);
                // The same bullet drawable is used for every row.
                _lifeInsuranceDetailsPrefixImageView.SetImageResourceEx(context: _context, imageResourceId: Resource.Drawable.life_insurance_bullet_points_check);

            }
        }

        protected override void Cleanup()
        {
            base.Cleanup();

            _lifeInsuranceDetailsTitleLabelTextView = null;
            _lifeInsuranceDetailsPrefixImageView = null;
        }
    }
}
