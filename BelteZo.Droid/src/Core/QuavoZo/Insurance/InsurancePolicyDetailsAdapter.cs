/*
 * Shows a list of plain strings in a RecyclerView, one row per string, each row with a fixed check
 * icon. The adapter holds the list and passes each row's string to BindData on an
 * InsurancePolicyDetailsItemsViewHolder. The holder fills its title and icon only when its Data is
 * a string. SetData swaps the list and refreshes every row.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using System;
using System.Collections.Generic;

namespace BelteZo.Droid.Core.QuavoZo.Insurance;

public class InsurancePolicyDetailsItemsViewHolder : ViewHolderBase
{
    readonly Context _context;
    TextView _titleTextView;
    AppCompatImageView _imageView;
    
    public InsurancePolicyDetailsItemsViewHolder(Context context, View itemView) : base(itemView)
    {
        _context = context;
    }

    protected override void FindControls(View view)
    {
        base.FindControls(view);

        _titleTextView = view.FindViewById<TextView>(Resource.Id.unsubscribe_quavozo_title_text_view);

        _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.benefit_item_value_prop_icon_image_view);

    }


    protected override void SetupControls()
    {
        base.SetupControls();
        // Any data that is not a string, including null, leaves the title and icon as they were.
        if (Data is string featureList)
        {
            _titleTextView.Text = featureList;
            _imageView?.SetImageResourceEx(_context, Resource.Drawable.ic_success_green_circled, 32, 32);
        }
    }

}

public class InsurancePolicyDetailsAdapter : RecyclerView.Adapter
{
    readonly Context _context;
    IReadOnlyList<string> _featureList;

    /// <summary>
    /// With no list set yet, the count is 0 and the RecyclerView binds no rows.
    /// </summary>
    public override int ItemCount => _featureList?.Count ?? 0;

    public InsurancePolicyDetailsAdapter(Context context)
    {
        _context = context;
    }

    public InsurancePolicyDetailsAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Positions outside the current list are skipped rather than indexed.
        if (position >= 0 && position < ItemCount)
        {
            if (holder is ViewHolderBase viewHolder)
            {
                viewHolder.BindData(_featureList?[position]);
            }
        }
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        // attachToRoot is false because the RecyclerView adds the row view itself. The parent is
        // still passed so the row's layout params are resolved against it.
        var itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.benefits_item, parent, false);

        return new InsurancePolicyDetailsItemsViewHolder(_context, itemView);
    }


    public void SetData(IReadOnlyList<string> featureList)
    {
        // The reference is stored as given, not copied.
        _featureList = featureList;

        // NotifyDataSetChanged makes the RecyclerView rebind every visible row from the new list.
        NotifyDataSetChanged();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) 
        {
            _featureList = null;
        }

        base.Dispose(disposing);
    }

}
