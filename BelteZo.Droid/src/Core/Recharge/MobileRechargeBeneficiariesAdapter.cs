/*
 * Shows a list of mobile-recharge beneficiaries in a RecyclerView and turns a tap on a row into a
 * run of an async command with that row's beneficiary. The adapter keeps the list and the command,
 * which SetData supplies together. It passes the command to each view holder when the holder is
 * created. Each holder fills in a name, a phone-and-type description and a provider logo from its
 * bound item, and on click it starts the command without awaiting it. SetData has to run before
 * any holder is created, because a holder keeps the command it was given at creation.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.Api;

namespace BelteZo.Droid.Core.Recharge
{
    public class MobileRechargeBeneficiariesAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Each view holder copies this command once, in OnCreateViewHolder. A later SetData with a
        /// different command does not reach holders that already exist.
        /// </summary>
        IAsyncCommand<MobileRechargeBeneficiary> _itemSelectedAsyncCommand;
        IReadOnlyList<MobileRechargeBeneficiary> _beneficiaries;
        Context _context;

        /// <summary>
        /// A null list, as before SetData or after Dispose, reports zero rows, so nothing is
        /// created or bound.
        /// </summary>
        public override int ItemCount { get => _beneficiaries?.Count ?? 0; }

        public MobileRechargeBeneficiariesAdapter(Context context)
        {
            _context = context;
        }

        public MobileRechargeBeneficiariesAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Guards the index into _beneficiaries. A position outside the current list leaves the
            // holder as it was instead of throwing.
            if (position >= 0 && position < ItemCount)
            {
                if (holder is MobileRechargeBeneficiaryViewHolder mobileRechargeBeneficiaryViewHolder)
                {
                    mobileRechargeBeneficiaryViewHolder.BindData(_beneficiaries[position]);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Passing attachToRoot as false lets the parent supply only layout parameters;
            // RecyclerView adds the view to itself.
            View itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.view_mobile_recharge_beneficiaries_item, parent, false);
            // The holder gets whatever command the adapter holds at this moment, which is null if
            // SetData has not run yet.
            return new MobileRechargeBeneficiaryViewHolder(_context, itemView, _itemSelectedAsyncCommand);
        }

        public void SetData(IReadOnlyList<MobileRechargeBeneficiary> beneficiaries, IAsyncCommand<MobileRechargeBeneficiary> selectItemAsyncCommand)
        {
            _beneficiaries = beneficiaries;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;
            // Rebinds every row, because the whole list and the command may have changed at once.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            // References are dropped only on managed disposal; the base Dispose runs in both
            // cases.
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _beneficiaries = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }

    public class MobileRechargeBeneficiaryViewHolder : ViewHolderBase
    {
        private TextView _nameTextView;
        private TextView _descriptionTextView;
        private AndroidX.AppCompat.Widget.AppCompatImageView _providerLogo;
        IAsyncCommand<MobileRechargeBeneficiary> _itemSelectedAsyncCommand;
        Context _context;

        public MobileRechargeBeneficiaryViewHolder(Context context, View itemView, IAsyncCommand<MobileRechargeBeneficiary> itemSelectedCommand) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _nameTextView = view.FindViewById<TextView>(Resource.Id.textview_name);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.textview_description);
            _providerLogo = view.FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView>(Resource.Id.imageview_provider_logo);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Controls are filled only when the bound data is a beneficiary. Any other value,
            // including null, leaves them as they were.
            if (Data is MobileRechargeBeneficiary item)
            {
                UIHelpers.SetText(_nameTextView, item.FullName);
                // The formatted phone number and the recharge type are joined by a new-line
                // sequence, so the phone number appears on the first line and the type on the
                // second.
                UIHelpers.SetText(_descriptionTextView, $"{StringsHelpers.FormatUserPhoneNumberForDisplay(item.PhoneNumber)}{SpannableHelpers.NewLineCharSequence()}{item.RechargeType}");
                ImageHelpers.SetImageResourceEx(_providerLogo, _context, item?.ProviderLogo, ImageUrlTypes.Url);
            }
        }

        protected override void ClearControls()
        {
            UIHelpers.ClearText(_nameTextView);
            UIHelpers.ClearText(_descriptionTextView);

            base.ClearControls();
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _nameTextView = null;
            _descriptionTextView = null;
            _context = null;

            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            // A holder created before any command was set ignores taps.
            if (_itemSelectedAsyncCommand == null)
            {
                return;
            }

            // Data is cast directly to a beneficiary. The command's task is started and not
            // awaited, so the click handler returns at once.
            TaskUtilities.FireAndForgetSafeAsync(_itemSelectedAsyncCommand.ExecuteAsync((MobileRechargeBeneficiary)Data));
        }
    }
}
