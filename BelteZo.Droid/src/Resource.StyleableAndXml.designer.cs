#pragma warning disable 1591
namespace BelteZo.Droid {
	public partial class Resource {
		public partial class Styleable {
			public static int[] TextViewEx = new int[] { 2130968584, 2130968585 };
			public const int TextViewEx_suffix = 0;
			public const int TextViewEx_suffixPadding = 1;
			public static int[] InitialsAndCountryImageView = new int[] { 2130968580, 2130968582 };
			public const int InitialsAndCountryImageView_imageResource = 0;
			public const int InitialsAndCountryImageView_initials = 1;
			public static int[] TransparentButtonWithImage = new int[] { 2130968581, 2130968586 };
			public const int TransparentButtonWithImage_imageSource = 0;
			public const int TransparentButtonWithImage_title = 1;
			public static int[] WebView = new int[] { 2130968583 };
			public const int WebView_javaScriptEnabled = 0;
			public static int[] ButtonWithSpinner = new int[] { 2130968576, 2130968577 };
			public const int ButtonWithSpinner_buttonText = 0;
			public const int ButtonWithSpinner_buttonType = 1;
			private Styleable() {}
		}
		public class Xml {
			// aapt resource value: 0x7F150000
			public const int image_share_filepaths = 2132082688;
			// aapt resource value: 0x7F150001
			public const int xamarin_essentials_fileprovider_file_paths = 2132082689;
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Xml() {}
		}
	}
}
#pragma warning restore 1591
