/*
 * Serves a list of validator cell view models to a RecyclerView. Each row is inflated from the
 * validator cell layout, wrapped in a ValidatorViewHolder and bound to the model at its position.
 * SetValidators replaces the whole list and triggers a full refresh, and Dispose drops the list
 * and context.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using BelteZo.Base.Commands;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Core.SignUp.Validators
{
    public class ValidatorsCollectionAdapter : RecyclerView.Adapter
    {
        List<ValidatorCellViewModel> _validatorViewModels;
        Context _context;

        /// <summary>
        /// A null list yields zero rows, so the RecyclerView stays empty until SetValidators is
        /// called.
        /// </summary>
        public override int ItemCount => _validatorViewModels?.Count ?? 0;

        public ValidatorsCollectionAdapter(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Constructor Xamarin.Android uses when it wraps an existing Java adapter instance.
        /// </summary>
        protected ValidatorsCollectionAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated with attachToRoot false because the RecyclerView attaches the row view
            // itself.
            View itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.v2_validator_cell, parent, false);
            return new ValidatorViewHolder(parent.Context, itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (_validatorViewModels == null || position > ItemCount) return;
            if (holder is ValidatorViewHolder validatorViewHolder) validatorViewHolder.BindData(_validatorViewModels[position]);
        }

        /// <summary>
        /// Keeps the caller's list object itself. Later edits to it appear only after another
        /// notify call.
        /// </summary>
        public void SetValidators(List<ValidatorCellViewModel> passwordFormatValidatorViewModels)
        {
            _validatorViewModels = passwordFormatValidatorViewModels;
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _validatorViewModels = null;
                _context = null;
            }
            base.Dispose(disposing);
        }
    }
}
