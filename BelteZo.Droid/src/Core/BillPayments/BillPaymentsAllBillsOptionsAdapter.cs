/*
 * Adapter and view holder for the option rows shown under the billers list. The adapter gives each
 * holder the selection command when the holder is created. The holder reads the bound value from
 * Data both to draw its row in SetupControls and to run the command on a click. Only the
 * AddNewBiller value gets a localized title, description and icon; any other value renders empty
 * text and passes resource id 0 for the image.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Models.BillPayments;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.BillPayments
{
    public class BillPaymentsAllBillsOptionsAdapter : RecyclerView.Adapter
    {
        #region Public Properties

        /// <summary>
        /// A null list counts as 0 rows.
        /// </summary>
        public override int ItemCount => _options?.Count ?? 0;

        #endregion

        #region Private Types

        private IReadOnlyList<BillPaymentsOptionType> _options;
        private Context _context;
        private IAsyncCommand<BillPaymentsOptionType> _itemSelectedAsyncCommand;

        #endregion

        #region Constructors

        public BillPaymentsAllBillsOptionsAdapter(Context context)
        {
            _context = context;
        }

        public BillPaymentsAllBillsOptionsAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        #region Overrides

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (position >= 0 && position < ItemCount)
            {
                // Only this holder type is bound, and any other holder is left untouched.
                if (holder is BillPaymentsAllBillsOptionsViewHolder viewHolderCasted)
                {
                    viewHolderCasted.BindData(_options[position]);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Every row uses the same layout, and viewType is not used.
            var itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.Cell_BillPayments_AddNewBill, parent, false);

            // The command is captured at creation, so holders made before a later SetData keep the
            // earlier command.
            return new BillPaymentsAllBillsOptionsViewHolder(_context, itemView, _itemSelectedAsyncCommand);
        }

        public void SetData(IReadOnlyList<BillPaymentsOptionType> options, IAsyncCommand<BillPaymentsOptionType> selectItemAsyncCommand)
        {
            // The list reference is kept, and NotifyDataSetChanged rebinds every row.
            _options = options;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;

            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            // References are cleared only on explicit disposal, not on the finalizer path.
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _options = null;
                _context = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }

    /// <summary>
    /// One option row. It keeps its own references to the context and the command and releases them
    /// in Cleanup.
    /// </summary>
    public class BillPaymentsAllBillsOptionsViewHolder : ViewHolderBase
    {
        #region Private Variables

        private AndroidX.AppCompat.Widget.AppCompatImageView _billPaymentsOptionImageView;
        private Android.Widget.TextView _optionTitleTextView;
        private Android.Widget.TextView _optionDescriptionTextView;

        private Context _context;
        private IAsyncCommand<BillPaymentsOptionType> _itemSelectedAsyncCommand;

        #endregion

        #region Constructors

        public BillPaymentsAllBillsOptionsViewHolder(Context context, View itemView, IAsyncCommand<BillPaymentsOptionType> itemSelectedAsyncCommand) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedAsyncCommand;
        }

        #endregion

        #region Overrides

        protected override void OnItemViewClick()
        {
            // Data is unboxed to the enum here, so Data must hold a BillPaymentsOptionType; any
            // other object throws InvalidCastException, and null throws NullReferenceException. No
            // error handler is passed.
            _itemSelectedAsyncCommand?.ExecuteAsync((BillPaymentsOptionType)Data).FireAndForgetSafeAsync();
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _billPaymentsOptionImageView = view.FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView>(Resource.Id.BillPaymentsOptionImageView);
            _optionTitleTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.OptionTitleTextView);
            _optionDescriptionTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.OptionDescriptionTextView);
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            // Only the texts are cleared. The image is replaced on the next SetupImageView.
            UIHelpers.ClearText(_optionTitleTextView);
            UIHelpers.ClearText(_optionDescriptionTextView);
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _billPaymentsOptionImageView = null;
            _optionTitleTextView = null;
            _optionDescriptionTextView = null;
            _context = null;

            base.Cleanup();
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // These empty defaults are what every value other than AddNewBiller displays.
            string optionTitle = string.Empty;
            string optionDescription = string.Empty;

            // The pattern matches only a boxed BillPaymentsOptionType. For null or any other type,
            // nothing is set.
            switch (Data)
            {
                case BillPaymentsOptionType optionType:

                    if (optionType == BillPaymentsOptionType.AddNewBiller)
                    {
                        optionTitle = LocalizationHelpers.GetString("AddNewBill");
                        optionDescription = LocalizationHelpers.GetString("LocalAndInternational");
                    }

                    UIHelpers.SetText(_optionTitleTextView, optionTitle);
                    UIHelpers.SetText(_optionDescriptionTextView, optionDescription);

                    SetupImageView(optionType);
                    break;
            }
        }

        private void SetupImageView(BillPaymentsOptionType optionType)
        {
            if (_billPaymentsOptionImageView == null) return;

            // Values other than AddNewBiller hand 0 to ImageHelpers.
            int resourceId = 0;

            if (optionType == BillPaymentsOptionType.AddNewBiller)
            {
                resourceId = Resource.Drawable.mainmenu_bills_selected;
            }

            ImageHelpers.SetImageResourceEx(_billPaymentsOptionImageView, _context, resourceId);
        }

        #endregion
    }
}
