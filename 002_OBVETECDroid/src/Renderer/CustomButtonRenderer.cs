/*
 * Replaces the default Android renderer for every Xamarin.Forms Button so that button text keeps
 * the case it was written in.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using OBVETEC.Control;
using OBVETEC.Droid;
using OBVETEC.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ColorExtensions = Xamarin.Forms.Platform.Android.ColorExtensions;
using Size = Xamarin.Forms.Size;
using Thickness = Xamarin.Forms.Thickness;
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(Button), typeof(CustomButtonRenderer))]
namespace OBVETEC.Droid.Renderer
{
    public class CustomButtonRenderer : Xamarin.Forms.Platform.Android.ButtonRenderer
    {
        public CustomButtonRenderer(Android.Content.Context context) : base(context)
        {
        }
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);
            // Android buttons show their text in capitals by default. This runs after the base
            // call, which has created Control.
            Control.SetAllCaps(false);

        }
    }
}
