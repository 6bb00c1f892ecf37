using BelteZo.Localization;

namespace BelteZo.Droid.Helpers
{
    /// <summary>
    /// Hints of the address fields of an input form (area, building, room or floor). Other field
    /// types get an empty string.
    /// </summary>
    public static class InputDetailHelpers
    {
        public static string GetHint(string detailType)
        {
            switch (detailType)
            {
                case "Area": return LocalizationHelpers.GetString("BNPL_DeliveryForm_Area");
                case "BuildingNameOrNo": return LocalizationHelpers.GetString("BNPL_DeliveryForm_BuildingNameNo");
                case "RoomNoOrFloorNo": return LocalizationHelpers.GetString("BNPL_DeliveryForm_RoomNoFloorNo");
            }

            return string.Empty;
        }

        /// <summary>
        /// The address fields have no example text, so a focused field keeps no hint.
        /// </summary>
        public static string GetHintWhenFocused(string detailType)
        {
            return string.Empty;
        }
    }
}
