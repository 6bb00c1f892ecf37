/*
 * Maps a money-transfer status string, compared case-insensitively, to an icon drawable, a
 * background colour, a stroke colour and a localized label. The four methods share one vocabulary:
 * STARTED, PENDING, SUCCESSFUL, FAILED, PENDINGREVERSE and REVERSED. PENDINGREVERSE is always
 * handled exactly like FAILED. The two colour methods take a step object and check its timeline
 * position before its status, so only a current step gets a status-specific colour. Past steps and
 * future steps get fixed colours.
 */
using Android.Content;
using Android.Graphics;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Droid.Controls
{
	public static class C3StatusHelpers
	{
		/// <summary>
		/// Any status that matches no branch falls through to the start icon, so a drawable id is
		/// returned for every input.
		/// </summary>
		internal static int GetStatusIconId(string status)
		{
			if (StringsHelpers.EqualsCI(status, "STARTED"))
			{
				return Resource.Drawable.ic_mt_status_icon_start;
			}
			else if (StringsHelpers.EqualsCI(status, "PENDING"))
			{
				return Resource.Drawable.ic_mt_status_icon_pending;
			}
			else if (StringsHelpers.EqualsCI(status, "SUCCESSFUL"))
			{
				return Resource.Drawable.ic_mt_status_icon_successful;
			}
			else if (StringsHelpers.EqualsCI(status, "FAILED")
				|| StringsHelpers.EqualsCI(status, "PENDINGREVERSE"))
			{
				return Resource.Drawable.ic_mt_status_icon_failed;
			}
			else if (StringsHelpers.EqualsCI(status, "REVERSED"))
			{
				return Resource.Drawable.ic_mt_status_icon_returned;
			}
			// The fallback is the same drawable as STARTED, so an unknown status looks like a
			// started one.
			return Resource.Drawable.ic_mt_status_icon_start;
		}

		/// <summary>
		/// The order of checks matters: null, then past, then future, then status. The status
		/// branches are reached only when IsCurrent is true and IsFuture is false.
		/// </summary>
		internal static Color GetStatusBgColor(Context context, MoneyTransferStatusStep cell)
		{
			if (cell == null)
			{
				return ResourceHelpers.GetColor(context, Resource.Color.white);
			}

			// A step that is neither current nor future is treated as already passed and stays
			// white whatever its status.
			if (!cell.IsCurrent && !cell.IsFuture)
			{
				return ResourceHelpers.GetColor(context, Resource.Color.white);
			}

			if (cell.IsFuture)
			{
				return ResourceHelpers.GetColor(context, Resource.Color.greyLighter3);
			}

			// STARTED has no branch here, so a current STARTED step gets the white fallback. For
			// example, a current PENDING step gets the lightest purple fill.
			if (StringsHelpers.EqualsCI(cell.Status, "PENDING"))
			{
				return ResourceHelpers.GetColor(context, Resource.Color.bgPurpleLightest);
			}
			else if (StringsHelpers.EqualsCI(cell.Status, "SUCCESSFUL"))
			{
				return ResourceHelpers.GetColor(context, Resource.Color.bgGreenLightest);
			}
			else if (StringsHelpers.EqualsCI(cell.Status, "FAILED")
				|| StringsHelpers.EqualsCI(cell.Status, "PENDINGREVERSE"))
			{
				return ResourceHelpers.GetColor(context, Resource.Color.bgRedLightest);
			}
			else if (StringsHelpers.EqualsCI(cell.Status, "REVERSED"))
			{
				return ResourceHelpers.GetColor(context, Resource.Color.mt_paymentStatus_yellow);
			}

			return ResourceHelpers.GetColor(context, Resource.Color.white);
		}

		/// <summary>
		/// Mirrors GetStatusBgColor's decision order, so each fill has a matching border. A past
		/// step gets a light grey border and a current step gets the saturated form of its fill
		/// colour.
		/// </summary>
		internal static Color GetStatusStrokeColor(Context context, MoneyTransferStatusStep cell)
		{
			if (cell == null)
			{
				return ResourceHelpers.GetColor(context, Resource.Color.greyLighter);
			}

			if (!cell.IsCurrent && !cell.IsFuture)
			{
				return ResourceHelpers.GetColor(context, Resource.Color.greyLighter);
			}

			if (cell.IsFuture)
			{
				// A future step gets a transparent stroke, so only its grey fill is drawn.
				return Color.Transparent;
			}

			if (StringsHelpers.EqualsCI(cell.Status, "PENDING"))
			{
				return ResourceHelpers.GetColor(context, Resource.Color.purple);
			}
			else if (StringsHelpers.EqualsCI(cell.Status, "SUCCESSFUL"))
			{
				return ResourceHelpers.GetColor(context, Resource.Color.green);
			}
			else if (StringsHelpers.EqualsCI(cell.Status, "FAILED")
				|| StringsHelpers.EqualsCI(cell.Status, "PENDINGREVERSE"))
			{
				return ResourceHelpers.GetColor(context, Resource.Color.red);
			}
			else if (StringsHelpers.EqualsCI(cell.Status, "REVERSED"))
			{
				return ResourceHelpers.GetColor(context, Resource.Color.yellow);
			}

			return ResourceHelpers.GetColor(context, Resource.Color.greyLighter);
		}

		/// <summary>
		/// An unmatched status yields an empty string rather than null, so callers can assign the
		/// result directly to a text view.
		/// </summary>
		internal static string GetStatusText(string status)
		{
			if (StringsHelpers.EqualsCI(status, "STARTED"))
			{
				return LocalizationHelpers.GetString("MT_Status_Started");
			}
			else if (StringsHelpers.EqualsCI(status, "PENDING"))
			{
				return LocalizationHelpers.GetString("MT_Status_Pending");
			}
			else if (StringsHelpers.EqualsCI(status, "SUCCESSFUL"))
			{
				return LocalizationHelpers.GetString("MT_Status_Successful");
			}
			else if (StringsHelpers.EqualsCI(status, "FAILED") 
				|| StringsHelpers.EqualsCI(status, "PENDINGREVERSE"))
			{
				return LocalizationHelpers.GetString("MT_Status_Failed");
			}
			else if (StringsHelpers.EqualsCI(status, "REVERSED"))
			{
				return LocalizationHelpers.GetString("MT_Status_Reversed");
			}

			return string.Empty;
		}
	}
}
