#pragma warning disable 1591

namespace BelteZo.Droid {
	
	
	/// <summary>
	///  Aapt auto-generated class that combines the R classes of all libraries.
	/// </summary>
	public partial class Resource {
		
		public partial class Drawable {
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Font {
			
			// aapt resource value: 0x7f090000
			public const int montserrat_bold = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int montserrat_light = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int montserrat_medium = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int montserrat_regular = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int montserrat_semibold = 2131296260;
			
			// aapt resource value: 0x7f090005
			public const int roboto_medium_numbers = 2131296261;
			
			public const int BwModelica_Condensed_Bold = 2131296262;
			public const int BwModelica_Condensed_Regular = 2131296263;
			public const int CircularStd_Bold = 2131296264;
			public const int CircularStd_Book = 2131296265;
			public const int CircularStd_Medium = 2131296266;
			public const int CorisandeBoldFull_iOS = 2131296267;
			public const int CorisandeRegularFull_iOS = 2131296268;
			public const int GilroyMedium = 2131296269;
			public const int GothamBook = 2131296270;
			public const int Inter_Medium = 2131296271;
			public const int Inter_Regular = 2131296272;
			public const int MainFont_Medium = 2131296273;
			public const int MainFont_Regular = 2131296274;
			public const int Montserrat_Medium = 2131296275;
			public const int Montserrat_Regular = 2131296276;
			public const int PoppinsMedium = 2131296277;
			public const int ProximaNovaBold = 2131296278;
			public const int ProximaNovaRegular = 2131296279;
			public const int RoomsType_RobotoMedium = 2131296280;
			public const int RoomsType_RobotoRegular = 2131296281;
			public const int bold = 2131296282;
			public const int c3_primary_semibold_font_family = 2131296283;
			public const int font_bold = 2131296284;
			public const int font_medium = 2131296285;
			public const int font_regular = 2131296286;
			public const int font_semibold = 2131296287;
			public const int font_style_medium = 2131296288;
			public const int font_style_regular = 2131296289;
			public const int light = 2131296290;
			public const int medium = 2131296291;
			public const int open_sans = 2131296292;
			public const int open_sans_semibold = 2131296293;
			public const int opensans_regular = 2131296294;
			public const int opensans_semibold_webfont = 2131296295;
			public const int poppins_medium = 2131296296;
			public const int profonolight = 2131296297;
			public const int profonoregular = 2131296298;
			public const int regular = 2131296299;
			public const int roboto_bold = 2131296300;
			public const int roboto_regular = 2131296301;
			public const int search = 2131296302;
			public const int verdana_bold = 2131296303;
			public const int verdana_medium = 2131296304;
			public const int verdana_regular = 2131296305;
			
			static Font() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Font() {
			}
		}
	}
}
#pragma warning restore 1591
