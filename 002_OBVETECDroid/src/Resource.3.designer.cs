#pragma warning disable 1591

namespace OBVETEC.Droid {
    
    #pragma warning restore 1591
    public partial class Resource {    
        public partial class Color {
            
            static Color() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }        
        }
    }
}
