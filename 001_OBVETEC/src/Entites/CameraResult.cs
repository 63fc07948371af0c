/*
 * Pairs a Xamarin.Forms image source with a file path string, both freely settable.
 */
using Xamarin.Forms;

namespace OBVETEC.Entites
{
    public class CameraResult
    {
        public Xamarin.Forms.ImageSource Picture { get; set; }
        public string FilePath { get; set; }
    }
}
