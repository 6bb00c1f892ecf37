#pragma warning disable 1591

namespace BelteZo.Droid {
	
	
	/// <summary>
	///  Aapt auto-generated class that combines the R classes of all libraries.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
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
			
			static Font() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Font() {
			}
		}
	}
}
#pragma warning restore 1591
