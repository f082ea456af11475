#pragma warning disable 1591

namespace CysaVel {
	
	
	public partial class Resource {
		
		public partial class Styleable {
			
			private Styleable() {
			}
		}
		
		public partial class Transition {
			
			// aapt resource value: 0x7f160000
			public const int change_image_transform = 2132148224;
			
			static Transition() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Transition() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f170000
			public const int image_share_filepaths = 2132213760;
			
			// aapt resource value: 0x7f170001
			public const int xamarin_essentials_fileprovider_file_paths = 2132213761;
			
			static Xml() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
