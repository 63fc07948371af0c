/*
 * Gives each MyImage a GetBytes callback that renders the native view's current drawable into PNG
 * bytes. It clears that callback from an element the renderer is detached from.
 */
using System.IO;
using Android.Graphics;
using OBVETEC.Control;
using OBVETEC.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(MyImage), typeof(MyImageRenderer))]
namespace OBVETEC.Droid.Renderer
{
    public class MyImageRenderer : ImageRenderer
    {
        public MyImageRenderer(Android.Content.Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            base.OnElementChanged(e);
            MyImage myImage = e.NewElement as MyImage;
            if (myImage != null)
            {
                // The closure reads Control.Drawable at call time, so it returns whatever image is
                // showing when it is called, not the one present at attach.
                myImage.GetBytes = () =>
                {
                    var drawable = Control.Drawable;
                    // The bitmap takes the drawable's intrinsic size. Argb8888 keeps the alpha
                    // channel for the PNG.
                    Bitmap bitmap = Bitmap.CreateBitmap(drawable.IntrinsicWidth, drawable.IntrinsicHeight, Bitmap.Config.Argb8888);
                    drawable.Draw(new Canvas(bitmap));
                    using (MemoryStream stream = new MemoryStream())
                    {
                        // PNG is lossless, so the quality argument of 100 has no effect on the
                        // output.
                        bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                        // Recycling frees the native pixel memory. The stream already holds the
                        // encoded bytes.
                        bitmap.Recycle();
                        return stream.ToArray();
                    }
                };
            }
            MyImage myImageOld = e.OldElement as MyImage;
            if (myImageOld != null)
            {
                // Clearing the callback stops a detached element from reaching this renderer's
                // Control.
                myImageOld.GetBytes = null;
            }
        }
    }
}
