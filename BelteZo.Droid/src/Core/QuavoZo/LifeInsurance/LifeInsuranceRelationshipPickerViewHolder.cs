/*
 * Row view for the relationship list that shows the relationship's name and a radio-button image
 * and reports taps back to the owning adapter. SetupControls resets the image to empty, and the
 * adapter sets the checked image after BindData. The click handler is subscribed in SetupControls
 * and removed in Cleanup.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using JetBrains.Annotations;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Models.QuavoZo;
using System;

namespace BelteZo.Droid.Core.QuavoZo.LifeInsurance;

public class LifeInsuranceRelationshipPickerViewHolder : ViewHolderBase
{
    private Context _context;
    private AppCompatImageView _relationSelectionImageView;
    private TextView _nomineeRelationshipTextView;
    private IAsyncCommand<LifeInsuranceRelationshipQuavoZoResponse> _itemSelectedAsyncCommand;
    private LifeInsuranceRelationshipPickerAdapter _lifeInsuranceRelationshipPickerAdapter;
    private LifeInsuranceRelationshipQuavoZoResponse _relationship;

    private LifeInsuranceRelationshipPickerAdapter _adapter;
    private View _itemView;

    /// <summary>
    /// Taps are routed through the stored adapter, which owns the selection state.
    /// </summary>
    public LifeInsuranceRelationshipPickerViewHolder(LifeInsuranceRelationshipPickerAdapter adapter, IAsyncCommand<LifeInsuranceRelationshipQuavoZoResponse> itemSelectedAsyncCommand, View itemView) : base(itemView)
    {
        _adapter = adapter;
        _itemView = itemView;
    }

    protected override void FindControls(View view)
    {
        base.FindControls(view);

        _nomineeRelationshipTextView = view.FindViewById<TextView>(Resource.Id.itemNomineeRelationshipTextView);
        _relationSelectionImageView = view.FindViewById<AppCompatImageView>(Resource.Id.relationSelectionImageView);
    }

    protected override void SetupControls()
    {
        base.SetupControls();
        if (Data is LifeInsuranceRelationshipQuavoZoResponse relationship)
        {
            _nomineeRelationshipTextView.Text = relationship.Name;
            _relationSelectionImageView.SetImageResource(Resource.Drawable.ic_radiobutton_empty);
        }

        // A handler is added on every setup and removed only in Cleanup. Setup and cleanup must
        // therefore alternate, or one tap fires the handler more than once.
        _itemView.Click += ItemView_Click;
    }

    public void SetImageChecked(bool isChecked)
    {
        _relationSelectionImageView.SetImageResource(isChecked ? Resource.Drawable.ic_radiobutton_active : Resource.Drawable.ic_radiobutton_empty);
    }

    protected override void Cleanup()
    {
        base.Cleanup();
        _nomineeRelationshipTextView = null;
        _relationSelectionImageView = null;
        _itemView.Click -= ItemView_Click;
    }

    /// <summary>
    /// AdapterPosition is read at tap time, so the adapter gets the row's current position rather
    /// than its position at bind time. A tap on a row whose Data is not a relationship does
    /// nothing.
    /// </summary>
    private void ItemView_Click(object sender, EventArgs e)
    {
        if (Data is LifeInsuranceRelationshipQuavoZoResponse relationship)
        {
            _adapter.OnItemSelected(relationship, AdapterPosition);
        }
    }
}
