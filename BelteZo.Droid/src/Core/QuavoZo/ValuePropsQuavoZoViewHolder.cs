/*
 * Row view for one value proposition that shows its title, an icon, the current price and a
 * previous price. The prices come from a benefit-details list read from
 * NavigationServiceParameters when the holder is created, matched to the row by BenefitId. Benefit
 * ids 1 to 4 choose the icon and the previous-price style: ids 2 to 4 get red struck-through text
 * and id 1 gets grey plain text. FindControls loads the font and the red color before
 * SetupControls uses them.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models;
using BelteZo.Models.QuavoZo;
using System.Collections.Generic;
using System.Linq;

namespace BelteZo.Droid.Core.QuavoZo;

public class ValuePropsQuavoZoViewHolder : ViewHolderBase
{
    private readonly Context _context;
    private Typeface _subtitlePricetypeFace;
    private TextView _valuePropsTitleTextView;
    private AppCompatImageView _valuePropsIconImageView;
    private TextView _previousPriceTextView;
    private TextView _currentPriceTextView;
    private Color _pastelRedTextColor;

    /// <summary>
    /// The details list is captured when the holder is created, and every later binding of this
    /// holder uses that same list.
    /// </summary>
    readonly IReadOnlyList<QuavoZoBenefitsDetails> benefitDetails;

    public ValuePropsQuavoZoViewHolder(Context context, View itemView) : base(itemView)
    {
        _context = context;
        benefitDetails = NavigationServiceParameters.QuavoZo.QuavoZoBenefitsDetails;
    }

    protected override void FindControls(View view)
    {
        base.FindControls(view);
        _valuePropsIconImageView = view.FindViewById<AppCompatImageView>(Resource.Id.valuePropsQuavoZoIconImageView);
        _valuePropsTitleTextView = view.FindViewById<TextView>(Resource.Id.valuePropsQuavoZoTitleTextView);
        _previousPriceTextView = view.FindViewById<TextView>(Resource.Id.valuePropsQuavoZoPreviousPriceTextView);
        _currentPriceTextView = view.FindViewById<TextView>(Resource.Id.valuePropsQuavoZoCurrentPriceTextView);
        _subtitlePricetypeFace = _context.GetFont(Resource.Font.opensans_regular);
        _pastelRedTextColor = new Color(ContextCompat.GetColor(_context, Resource.Color.pastel_red));
    }

    protected override void SetupControls()
    {
        base.SetupControls();
        // These defaults apply when no detail matches: blank prices and image resource 0.
        string previousPrice = "";
        string currentPrice = "";
        int imageSource = 0;

        if (Data is ValuePropsBenefit data)
        {

            try
            {
                // First throws when no detail has the row's id. The empty catch then keeps the
                // blank prices and image 0, and the title is still shown below.
                var benefitDetailsModel = benefitDetails.First(item => item.id == data.BenefitId);
                if (benefitDetailsModel != null)
                {
                    previousPrice = benefitDetailsModel.previousPrice;
                    currentPrice = benefitDetailsModel.currentPrice;
                    // Example: BenefitId 1 gets the transportation icon and a grey, unstruck
                    // previous price, while 2 gets the life insurance icon with a red
                    // struck-through one. Any other id keeps image 0 and leaves the previous-price
                    // view as the last binding set it.
                    switch (data.BenefitId)
                    {
                        case 1:
                            imageSource = Resource.Drawable.ic_trasnportation;
                            ApplyValuePropsStyles(previousPrice, false);
                            break;
                        case 2:
                            imageSource = Resource.Drawable.ic_life_insurance;
                            ApplyValuePropsStyles(previousPrice);
                            break;
                        case 3:
                            imageSource = Resource.Drawable.ic_cost_of_living_adjustments;
                            ApplyValuePropsStyles(previousPrice); break;
                        case 4:
                            imageSource = Resource.Drawable.ic_credit_insurance;
                            ApplyValuePropsStyles(previousPrice);
                            break;
                        default: break;
                    }
                }
            }
            catch
            {
            }

            // The title and current price are set even when no detail matched; in that case the
            // price is blank.
            _valuePropsTitleTextView.SetText(data.Title);
            _currentPriceTextView.SetText(currentPrice);
            _valuePropsIconImageView.SetImageResourceEx(_context, imageSource, 150, 150);
        }
    }

    /// <summary>
    /// Both branches add a trailing space to the price and apply the regular font. Only the
    /// struck-through branch assigns the paint flags, which replaces any other flags with
    /// StrikeThruText alone, and sets the red color. The other branch looks up grey on each call.
    /// </summary>
    private void ApplyValuePropsStyles(string previousPrice, bool hasStrikethrough = true)
    {
        if (hasStrikethrough)
        {
            _previousPriceTextView.PaintFlags = PaintFlags.StrikeThruText;
            _previousPriceTextView?.SetText(previousPrice + " ");
            _previousPriceTextView?.SetTextColor(_pastelRedTextColor);
            _previousPriceTextView.Typeface = _subtitlePricetypeFace;
        }
        else
        {
            _previousPriceTextView?.SetText(previousPrice + " ");

            Color color = new Color(ContextCompat.GetColor(_context, Resource.Color.grey));
            _previousPriceTextView?.SetTextColor(color);
            _previousPriceTextView.Typeface = _subtitlePricetypeFace;
        }
    }

    /// <summary>
    /// Only view references are released. The context, font, color and details list stay held.
    /// </summary>
    protected override void Cleanup()
    {
        base.Cleanup();
        _valuePropsTitleTextView = null;
        _previousPriceTextView = null;
        _currentPriceTextView = null;
        _valuePropsIconImageView = null;
    }
}
