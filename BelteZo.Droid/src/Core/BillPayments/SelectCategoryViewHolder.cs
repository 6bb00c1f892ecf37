/*
 * Displays one category cell with its icon and name, and passes a tap to the select command with
 * that category. SetupControls reads the bound Data as a Category, ClearControls empties the name,
 * and Cleanup drops the command and the name view before the base cleanup.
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

public class SelectCategoryViewHolder : ViewHolderBase
{
    #region Fields

    private TextView _nameTextView;
    private AppCompatImageView _imageView;
    private Context _context;
    private IAsyncCommand<Category> _itemSelectedAsyncCommand;

    #endregion
    #region Constructor/Destructor

    public SelectCategoryViewHolder(Context context, View itemView, IAsyncCommand<Category> itemSelectedCommand) : base(itemView)
    {
        _context = context;
        _itemSelectedAsyncCommand = itemSelectedCommand;
    }

    #endregion
    #region Base Overrides

    protected override void FindControls(View view)
    {
        base.FindControls(view);
        _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.imageView_category_icon);
        _nameTextView = view.FindViewById<TextView>(Resource.Id.textView_category_title);
    }

    protected override void SetupControls() 
    {
        base.SetupControls();

        // Data that is not a Category leaves the controls unchanged.
        if (Data is Category category)
        {
            // The icon is loaded only for a non-empty URL; otherwise the image view is left
            // untouched.
            if (_imageView != null && !string.IsNullOrEmpty(category.IconUrl))
            {
                _imageView?.SetImageResourceEx(_context, category.IconUrl, ImageUrlTypes.Url);
            }
            _nameTextView?.SetText(category.CategoryName);
        }
    }

    protected override void ClearControls()
    {
        base.ClearControls();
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
        // The command is not awaited and gets no error handler argument, so the tap returns at
        // once. A null command makes the tap do nothing.
        _itemSelectedAsyncCommand?.ExecuteAsync((Category)Data).FireAndForgetSafeAsync();
    }

    #endregion
    #region Control Events



    #endregion
}
