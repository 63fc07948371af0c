/*
 * Makes the native editor of a MyEditor transparent and borderless, turns off keyboard suggestions
 * and sets its left padding.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using OBVETEC.Control;
using OBVETEC.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ColorExtensions = Xamarin.Forms.Platform.Android.ColorExtensions;

[assembly: ExportRenderer(typeof(MyEditor), typeof(MyEditorRenderer))]
namespace OBVETEC.Droid.Renderer
{
    public class MyEditorRenderer : Xamarin.Forms.Platform.Android.EditorRenderer
    {
        public MyEditorRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            if(Control != null)
            {
                GradientDrawable gd = new GradientDrawable();
                // A transparent GradientDrawable replaces Android's default underlined background.
                gd.SetColor(Android.Graphics.Color.Transparent);
                Control.SetBackground(gd);
                // The flag is ORed onto the current input type, so the bits already set are kept.
                Control.SetRawInputType(Control.InputType | Android.Text.InputTypes.TextFlagNoSuggestions);
                var element = Element as MyEditor;
                // LeftPadding is used as pixels. The other three sides keep the control's current
                // values.
                Control.SetPadding(element.LeftPadding, Control.PaddingTop, Control.PaddingRight, Control.PaddingBottom);
            }
        }
    }
}
