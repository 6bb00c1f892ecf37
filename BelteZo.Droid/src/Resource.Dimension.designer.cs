#pragma warning disable 1591

namespace BelteZo.Droid {
	
	
	public partial class Resource {
		
		public partial class Dimension {
			public const int C3_Font_Size_Toolbar_Height = 2131165184;
			public const int C3_Tooltip_Toolbar_Height = 2131165185;
			public const int DesignGridUnit = 2131165186;
			public const int DesignSizeSpacing3 = 2131165187;
			public const int TextSize110Percent = 2131165188;
			public const int compoundDrawablePaddingFiveDp = 2131165189;
			public const int constraint_view_padding = 2131165190;
			public const int dashboardCardCornerRadius = 2131165191;
			public const int esp12 = 2131165192;
			public const int esp16 = 2131165193;
			public const int esp20 = 2131165194;
			public const int esp24 = 2131165195;
			public const int esp36 = 2131165196;
			public const int esp4 = 2131165197;
			public const int esp8 = 2131165198;
			public const int heading_h3 = 2131165199;
			public const int heading_h4 = 2131165200;
			public const int id_overlay_corner_radius = 2131165201;
			public const int largeTextSize = 2131165202;
			public const int marginlarge = 2131165203;
			public const int offset_36 = 2131165204;
			public const int space_10dp = 2131165205;
			public const int spacing_m = 2131165206;
			public const int standard_button_desc = 2131165207;
			public const int standard_spacing_1sp = 2131165208;
			public const int standard_spacing_main = 2131165209;
			public const int toolbar_height = 2131165210;
			public const int toolbar_height_for_help_option = 2131165211;
			public const int toolbar_height_money_transfer_sent = 2131165212;
			public const int toolbar_image_height = 2131165213;
			public const int welcome_card_left_right_margin = 2131165214;
			
			static Dimension() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
	}
}
#pragma warning restore 1591
