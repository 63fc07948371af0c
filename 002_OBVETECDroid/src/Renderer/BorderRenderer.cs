/*
 * Draws a Border element on Android as a filled, rounded background with an optional stroke, and
 * can clip its children to a rounded rectangle. The renderer calls UpdateBackground when an
 * element is attached and again after every property change. UpdateBackground rebuilds the
 * drawables and also sets the native padding to the stroke thickness plus the element's Padding.
 * When IsClippedToBorder is set, DispatchDraw wraps the drawing of the children in a canvas save
 * and restore around SetClipPath. SetClipPath reads that padding back to find the area to clip.
 */
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using OBVETEC.Control;
using OBVETEC.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;




[assembly: ExportRenderer(typeof(Border), typeof(BorderRenderer))]
namespace OBVETEC.Droid.Renderer
{
    public class BorderRenderer : VisualElementRenderer<Border>
    {
        public BorderRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // This runs for any property, not only the border ones, so every change builds new
            // drawables and resets the padding.
            BorderRendererVisual.UpdateBackground(Element, ViewGroup);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Border> e)
        {
            base.OnElementChanged(e);
            BorderRendererVisual.UpdateBackground(Element, ViewGroup);
        }

        protected override void DispatchDraw(Canvas canvas)
        {
            // Save and Restore bracket the clip, so it limits only the children drawn by
            // base.DispatchDraw and is lifted before anything drawn afterwards.
            if (Element.IsClippedToBorder)
            {
                canvas.Save();
                BorderRendererVisual.SetClipPath(this, canvas);
                base.DispatchDraw(canvas);
                canvas.Restore();
            }
            else
            {
                base.DispatchDraw(canvas);
            }
        }
    }

    public static class BorderRendererVisual
    {
        public static void UpdateBackground(Border border, Android.Views.View view)
        {
            var borderWidth = border.StrokeThickness;
            var context = view.Context;
            GradientDrawable borderDrawable = null;

            // HorizontalThickness is Left plus Right and VerticalThickness is Top plus Bottom, so
            // a stroke layer is built only when at least one side is above zero.
            if (borderWidth.HorizontalThickness + borderWidth.VerticalThickness > 0)
            {
                borderDrawable = new GradientDrawable();

                borderDrawable.SetColor(border.BackgroundColor.ToAndroid());
                // A GradientDrawable stroke has one width, so the thickest side is used.
                // Thickness(1, 2, 3, 4) gives a 4 dp stroke, converted to pixels.
                borderDrawable.SetStroke((int)context.ToPixels(borderWidth.ThickestSide()), border.Stroke.ToAndroid());
                borderDrawable.SetCornerRadius(context.ToPixels(border.CornerRadius));

            }

            GradientDrawable backgroundDrawable = new GradientDrawable();
            backgroundDrawable.SetColor(border.BackgroundColor.ToAndroid());
            backgroundDrawable.SetCornerRadius(context.ToPixels(border.CornerRadius));

            if (borderDrawable != null)
            {
                // Layer 0 is the stroked shape filling the whole view, and layer 1 is the plain
                // fill inset by each side's own thickness. The fill covers the inner part of the
                // wide stroke, so uneven sides show at their own widths.
                var layerDrawable = new LayerDrawable(new Drawable[] { borderDrawable, backgroundDrawable });

                layerDrawable.SetLayerInset(1,
                    (int)context.ToPixels(borderWidth.Left),
                    (int)context.ToPixels(borderWidth.Top),
                    (int)context.ToPixels(borderWidth.Right),
                    (int)context.ToPixels(borderWidth.Bottom));

                view.SetBackground(layerDrawable);
            }
            else
            {
                view.SetBackground(backgroundDrawable);
            }

            // The native padding keeps content inside the stroke and the element's Padding. Border
            // Left 2 plus Padding.Left 8 gives 10 dp, which is then converted to pixels.
            view.SetPadding(
                    (int)context.ToPixels(borderWidth.Left + border.Padding.Left),
                    (int)context.ToPixels(borderWidth.Top + border.Padding.Top),
                    (int)context.ToPixels(borderWidth.Right + border.Padding.Right),
                    (int)context.ToPixels(borderWidth.Bottom + border.Padding.Bottom));
        }

        /// <summary>
        /// Extension that returns the largest of the four sides.
        /// </summary>
        private static double ThickestSide(this Thickness t)
        {
            return (new double[] { t.Left, t.Top, t.Right, t.Bottom }).Max();
        }

        public static void SetClipPath(this BorderRenderer br, Canvas canvas)
        {
            var path = new Path();

            // The clip radius is CornerRadius minus the thickest padding side, both converted
            // from dp to pixels.
            var cornerRadius = br.Context.ToPixels(br.Element.CornerRadius) - br.Context.ToPixels(ThickestSide(br.Element.Padding));

            var width = br.Width;
            var height = br.Height;

            // The rectangle is the view's bounds minus the native padding that UpdateBackground
            // set, so the clip follows the content area rather than the outer edge.
            path.AddRoundRect(new RectF(br.ViewGroup.PaddingLeft, br.ViewGroup.PaddingTop, width - br.ViewGroup.PaddingRight, height - br.ViewGroup.PaddingBottom), cornerRadius, cornerRadius, Path.Direction.Cw);

            canvas.ClipPath(path);
        }


    }
}
