#pragma warning disable 1591
namespace BelteZo.Droid {
	public partial class Resource {
		public partial class Styleable {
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
