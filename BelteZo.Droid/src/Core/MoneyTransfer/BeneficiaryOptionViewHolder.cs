/*
 * Binds one beneficiary option value to a list row and runs the injected command with that value
 * when the row is clicked. The row text and logo come from the option value. Only WuDirect gets a
 * label and a logo; any other value leaves the label empty and passes a zero resource id. Cleanup
 * drops the command, views and context so the holder keeps no references once it is released.
 */
using AndroidX.AppCompat.Widget;
using Android.Content;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.MoneyTransfer;

public class BeneficiaryOptionViewHolder : ViewHolderBase
{
    Context? _context;
    AppCompatImageView? _imageView;

    TextView _nameTextView;
    IAsyncCommand<MoneyTransferBeneficiaryOptionType> _itemSelectedAsyncCommand;

    public BeneficiaryOptionViewHolder(Context context, View itemView, IAsyncCommand<MoneyTransferBeneficiaryOptionType> itemSelectedCommand) : base(itemView)
    {
        _context = context;
        _itemSelectedAsyncCommand = itemSelectedCommand;
    }       

    protected override void FindControls(View view)
    {
        base.FindControls(view);

        _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.iteMoneyTransferMethod_Image);
        _nameTextView = view.FindViewById<TextView>(Resource.Id.itemMoneyTransferMethod_Name);                    
    }    

    protected override void SetupControls()
    {
        base.SetupControls();            

        string text = string.Empty;
        // Setup only happens when Data holds an option value; otherwise the label keeps whatever
        // ClearControls left, which is empty text.
        if (Data is MoneyTransferBeneficiaryOptionType optionType)
        {
            if (optionType == MoneyTransferBeneficiaryOptionType.WuDirect)
            {
                // The WuDirect label depends on the global IsRemoveBeneficiaryStepEnabled flag,
                // not on the row data.
                text = NavigationServiceParameters.MoneyTransfer.IsRemoveBeneficiaryStepEnabled? LocalizationHelpers.GetString("SendMoney") : LocalizationHelpers.GetString("EnterTransferDetails");
            }           

            _nameTextView.SetText(text);
            SetupImageView(optionType);
        }
    }     

    protected override void ClearControls()
    {
        base.ClearControls();

        _nameTextView.ClearText();
    }          

    protected override void Cleanup()
    {
        _itemSelectedAsyncCommand = null;
        _imageView = null;            
        _nameTextView = null;
        _context = null;
        base.Cleanup();
    }  

    protected override void OnItemViewClick()
    {
        // The direct cast throws if Data is null or not an option value. The command task is not
        // awaited, so the click handler returns at once.
        _itemSelectedAsyncCommand?.ExecuteAsync((MoneyTransferBeneficiaryOptionType) Data).FireAndForgetSafeAsync();
    }

    private void SetupImageView(MoneyTransferBeneficiaryOptionType optionType)
    {
        if (_imageView is null)
        {
            return;
        }

        // Stays 0 for every option other than WuDirect, and that value is passed on to
        // SetImageResourceEx unchanged.
        int resourceId = default;
        if (optionType == MoneyTransferBeneficiaryOptionType.WuDirect)
        {
            resourceId = Resource.Drawable.logo_transfer_wu;
        }

        _imageView?.SetImageResourceEx(_context, resourceId);
    }
}
