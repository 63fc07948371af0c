#pragma warning disable 1591

namespace OBVETEC.Droid
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.1.111")]
	public partial class Resource
	{
		
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}


        public partial class Attribute {
            
            /// <summary>
            ///  Makes sure the resource ID's are loaded.
            /// </summary>
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        public partial class Boolean {
            
            // aapt resource value: 0x7F040000
            public const int abc_action_bar_embed_tabs = 2130968576;
            
            // aapt resource value: 0x7F040001
            public const int abc_config_actionMenuItemAllCaps = 2130968577;
            
            // aapt resource value: 0x7F040002
            public const int config_materialPreferenceIconSpaceReserved = 2130968578;
            
            // aapt resource value: 0x7F040003
            public const int is_tablet = 2130968579;
            
            // aapt resource value: 0x7F040004
            public const int mtrl_btn_textappearance_all_caps = 2130968580;
            
            /// <summary>
            ///  Makes sure the resource ID's are loaded.
            /// </summary>
            static Boolean() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Boolean() {
            }
        }

    
        public partial class Color {
            
            static Color() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }        
        }


		public partial class Style
		{
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}


        public partial class Drawable {
            
            // aapt resource value: 0x7F080000
            public const int down_arrow = 2131230720;
            
            // aapt resource value: 0x7F080001
            public const int down_arrow_violet = 2131230721;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public partial class Styleable {
            
            private Styleable() {
            }
        }
        
        public partial class Xml {
            
            public const int file_paths = 2131886080;
            
            public const int image_share_filepaths = 2131886081;
            
            public const int xamarin_essentials_fileprovider_file_paths = 2131886082;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
	}
}
#pragma warning restore 1591
