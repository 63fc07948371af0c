/*
 * Gives a RoundedLabel a filled, rounded-rectangle background and padding, both taken from the
 * element and converted from dp. The drawable is built once in OnElementChanged. DpToPixels does
 * the dp-to-pixel conversion using the screen density of the context.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using OBVETEC.Control;
using OBVETEC.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ColorExtensions = Xamarin.Forms.Platform.Android.ColorExtensions;
using ColorStateList = Android.Content.Res.ColorStateList;

[assembly: ExportRenderer(typeof(RoundedLabel), typeof(RoundedLabelRenderer))]
namespace OBVETEC.Droid.Renderer
{
    public class RoundedLabelRenderer : Xamarin.Forms.Platform.Android.LabelRenderer
    {
        /// <summary>
        /// Holds the background drawable built for the current element. A new one replaces it on
        /// each element change.
        /// </summary>
        private GradientDrawable _gradientBackground;
        public RoundedLabelRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Label> e)
        {
            base.OnElementChanged(e);

            // The cast throws InvalidCastException if the element is some other Label. It yields
            // null on detach, which returns early.
            var view = (RoundedLabel)this.Element;
            if (view == null)
                return;


            this._gradientBackground = new GradientDrawable();
            this._gradientBackground.SetShape(ShapeType.Rectangle);
            this._gradientBackground.SetColor(view.CurvedBackgroundColor.ToAndroid());
            // The 4 px stroke has the same colour as the fill, so it widens the filled shape
            // rather than drawing a contrasting edge.
            this._gradientBackground.SetStroke(4, view.CurvedBackgroundColor.ToAndroid());

           
            // The corner radius and the padding are both converted from dp.
            this._gradientBackground.SetCornerRadius(DpToPixels(this.Context, Convert.ToSingle(view.CurvedCornerRadius)));
            // Unlike the other renderers here, this padding is converted from dp before being
            // applied.
            Control.SetPadding((int)DpToPixels(this.Context, (float)view.Padding.Left), (int)DpToPixels(this.Context, (float)view.Padding.Top), (int)DpToPixels(this.Context, (float)view.Padding.Right), (int)DpToPixels(this.Context, (float)view.Padding.Bottom));

            Control.SetBackground(_gradientBackground);
        }
        /// <summary>
        /// ApplyDimension with Dip multiplies by the display density: 8 dp at density 2.0 gives 16
        /// px.
        /// </summary>
        public static float DpToPixels(Context context, float valueInDp)
        {
            var metrics = context.Resources.DisplayMetrics;
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, valueInDp, metrics);
        }
    }
}
