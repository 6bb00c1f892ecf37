/*
 * Fixed button layout numbers: heights, image sizes, margins, spacing and font sizes, exposed as
 * expression-bodied properties.
 */
namespace BelteZo.Models.Buttons
{
    public static class ButtonsConstants
    {
        /// <summary>
        /// Because these are properties, not const fields, they cannot be used in attribute
        /// arguments or switch case labels.
        /// </summary>
        public static int BaseButtonHeight => 42;

        public static int SmallButtonHeight => 30;
        
        public static int RightImageWidth => 16;
        
        public static int LeftImageWidth => 16;
        
        public static int LeftImageHeight => 16;

        public static int RightImageHeight => 16;

        public static int MarginRight => 16;

        public static int MarginLeft => 16;
        
        public static int Spacing => 10;
        
        public static int BaseFontSize => 16;
        
        public static int Type1FontSize => 12;
        
        public static int Type2FontSize => 12;
    }
}
