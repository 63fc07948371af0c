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
            var e1 = e.NewElement as SimpleCustomPicker;
            if (Control != null)
            {
               
                try
                {
                    // Padding goes to the control without dp conversion. Setting a chevron
                    // resource afterwards replaces the background color set just before it.
                    Control.SetPadding((int)e1.Padding.Left, (int)e1.Padding.Top,(int)e1.Padding.Right,(int)e1.Padding.Bottom); 
                    Control.SetBackgroundColor(e1.BackgroundColor.ToAndroid());
                    
                    if("down_arrow".Equals(e1.ChevronName))
                    {
                        Control.SetBackgroundResource(OBVETEC.Droid.Resource.Drawable.down_arrow);
                    }
                    else if ("down_arrow_violet".Equals(e1.ChevronName))
                    {
                        Control.SetBackgroundResource(OBVETEC.Droid.Resource.Drawable.down_arrow_violet);
                    }
                    
                    Control.Gravity = Android.Views.GravityFlags.Start | Android.Views.GravityFlags.CenterVertical;
                    Control.SetTextColor(e1.TextColor.ToAndroid());
                    // Text size 14 is in scaled pixels, the TextView default unit.
                    Control.TextSize = 14;
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
