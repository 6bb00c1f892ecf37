/*
 * Displays one provider row with its logo and name and, on a tap, runs the select command with
 * that provider without awaiting it. SetupControls reads the bound Data as a BillPaymentProvider,
 * and ClearControls empties the name between binds. Cleanup drops the command and the name view.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;

using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.BillPayments;

namespace BelteZo.Droid.Core.BillPayments;

public class SelectProviderViewHolder : ViewHolderBase
{
    #region Fields
    #region Views

    private TextView _nameTextView;
    private AppCompatImageView _imageView;

    #endregion
    #region Data

    private Context _context;
    private IAsyncCommand<BillPaymentProvider> _itemSelectedAsyncCommand;

    #endregion

    #endregion
    #region Constructor/Destructor

    public SelectProviderViewHolder(Context context, View itemView, IAsyncCommand<BillPaymentProvider> itemSelectedCommand) : base(itemView)
    {
        _itemSelectedAsyncCommand = itemSelectedCommand;
        _context = context;
    }


    #endregion
    #region Base Overrides

    protected override void FindControls(View view)
    {
        base.FindControls(view);
        _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.imageView_installment_icon);
        _nameTextView = view.FindViewById<TextView>(Resource.Id.textView_installment_title);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        if (Data is BillPaymentProvider provider)
        {
            // Logo work is skipped entirely when the layout has no image view.
            if (_imageView != null)
            {
                // A null, empty or whitespace URL shows the bundled default_creditcard_face_icon
                // instead, so a recycled row does not keep the previous provider's logo.
                if (!string.IsNullOrWhiteSpace(provider.ProviderLogoUrl))
                {
                    _imageView?.SetImageResourceEx(_context, provider.ProviderLogoUrl, ImageUrlTypes.Url);
                }
                else 
                {
                    _imageView?.SetImageResourceEx(_context, Resource.Drawable.default_creditcard_face_icon);
                }
            }
            
            _nameTextView?.SetText(provider.Name);
        }
    }

    protected override void ClearControls()
    {
        base.ClearControls();
        // Only the name is cleared; the logo is replaced on the next SetupControls by one of the
        // two branches above.
        _nameTextView?.ClearText();
    }

    protected override void Cleanup()
    {
        _itemSelectedAsyncCommand = null;
        _nameTextView = null;

        base.Cleanup();
    }

    #endregion
    #region Event Handlers

    protected override void OnItemViewClick()
    {
        // Data is cast directly to the provider type; a null command turns the tap into a no-op.
        _itemSelectedAsyncCommand?.ExecuteAsync((BillPaymentProvider)Data).FireAndForgetSafeAsync();
    }

    #endregion
    #region Control Events


    #endregion
}
