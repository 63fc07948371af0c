/*
 * Gives the native field of a MyEntryCell a transparent background and a custom left padding once
 * the element is attached.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using OBVETEC.Control;
using OBVETEC.Droid.Renderer;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ColorExtensions = Xamarin.Forms.Platform.Android.ColorExtensions;

[assembly: ExportRenderer(typeof(MyEntryCell), typeof(MyEntryCellRenderer))]
namespace OBVETEC.Droid.Renderer
{
	public class MyEntryCellRenderer : Xamarin.Forms.Platform.Android.EntryRenderer
	{
		public MyEntryCellRenderer(Context context) : base(context)
		{
		}
		protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
		{
			base.OnElementChanged(e);
			if (Control != null && Element != null)
			{
				GradientDrawable gd = new GradientDrawable();
                gd.SetColor(Android.Graphics.Color.Transparent);
                Control.SetBackground(gd);
				var element = Element as MyEntryCell;
                // LeftPadding is converted to an int and used as pixels. The top, right and bottom
                // keep the control's own padding.
                Control.SetPadding(Convert.ToInt32(element.LeftPadding), Control.PaddingTop, Control.PaddingRight, Control.PaddingBottom);

            }
		}
	}
}
