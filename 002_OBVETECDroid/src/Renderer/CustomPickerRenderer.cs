/*
 * Styles the native control of a SimpleCustomPicker once the element is attached: padding,
 * background colour or arrow drawable, alignment, text colour and text size.
 */
using System;
using Android.Content;
using OBVETEC.Control;
using OBVETEC.Droid;
using OBVETEC.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using ColorExtensions = Xamarin.Forms.Platform.Android.ColorExtensions;

[assembly: ExportRenderer(typeof(SimpleCustomPicker), typeof(CustomPickerRenderer))]
namespace OBVETEC.Droid.Renderer
{
    public class CustomPickerRenderer : Xamarin.Forms.Platform.Android.PickerRenderer
    {
        public CustomPickerRenderer(Context context) : base(context)
        { 

        }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Picker> e)
        {
            base.OnElementChanged(e);
            // picker is null when the new element is not a SimpleCustomPicker or is null on
            // detach. In either case the first property access throws, and the empty catch below
            // ends the styling there.
            var picker = e.NewElement as SimpleCustomPicker;
            if (Control != null)
            {
               
                try
                {
                    // Padding values are passed to Android as raw pixels, with no dp conversion.
                    Control.SetPadding((int)picker.Padding.Left, (int)picker.Padding.Top,(int)picker.Padding.Right,(int)picker.Padding.Bottom); 
                    Control.SetBackgroundColor(picker.BackgroundColor.ToAndroid());
                    
                    if("down_arrow".Equals(picker.ChevronName))
                    {
                        // SetBackgroundResource replaces the colour set just above. Any other
                        // ChevronName keeps the plain colour.
                        Control.SetBackgroundResource(OBVETEC.Droid.Resource.Drawable.down_arrow);
                    }
                    else if ("down_arrow_violet".Equals(picker.ChevronName))
                    {
                        Control.SetBackgroundResource(OBVETEC.Droid.Resource.Drawable.down_arrow_violet);
                    }
                    
                    Control.Gravity = Android.Views.GravityFlags.Start | Android.Views.GravityFlags.CenterVertical;
                    Control.SetTextColor(picker.TextColor.ToAndroid());
                    // A value set through TextSize is read in scaled pixels, so this follows the
                    // user's font scale.
                    Control.TextSize = 14;
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
