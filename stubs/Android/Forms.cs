// Stand-in de Xamarin.Forms.Platform.Android, de Xamarin.Essentials.Platform et des autorisations de
// Xamarin.Essentials sur Android : Forms.Init installe la plateforme sans écran (Plateforme),
// l'activité lance l'application et la met en veille, les moteurs de rendu reçoivent leur élément et
// ses changements et posent leurs réglages sur des vues stand-in.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public static class Forms
    {
        /// <summary>
        /// The bundle is ignored: Init only hands the context to Plateforme, whereas Xamarin.Forms
        /// also sets up its own platform services here.
        /// </summary>
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Plateforme.Installer(activity);
        }
    }

    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        protected void LoadApplication(Application application)
        {
            Plateforme.Lancer(application);
        }

        /// <summary>L'activité en arrière-plan : l'application se met en veille (et garde ses propriétés).</summary>
        protected override void OnPause()
        {
            base.OnPause();
            Plateforme.Application?.SendSleep();
        }

        protected override void OnResume()
        {
            base.OnResume();
            Plateforme.Application?.SendResume();
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self)
            => new global::Android.Graphics.Color((byte)(byte.MaxValue * self.R), (byte)(byte.MaxValue * self.G), (byte)(byte.MaxValue * self.B), (byte)(byte.MaxValue * self.A));
    }

    public static class ContextExtensions
    {
        public static float ToPixels(this global::Android.Content.Context self, double dp)
            => (float)Math.Ceiling(dp * self.Resources.DisplayMetrics.Density);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement NewElement { get; }
        public TElement OldElement { get; }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }
        global::Android.Views.View View { get; }
        void SetElement(VisualElement element);
    }

    public class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }
        public global::Android.Views.ViewGroup ViewGroup => this;
        VisualElement IVisualElementRenderer.Element => Element;
        public virtual global::Android.Views.View View => this;

        public void SetElement(VisualElement element)
        {
            TElement ancien = Element;
            if (ancien != null)
            {
                ancien.PropertyChanged -= ProprieteChangee;
            }
            Element = (TElement)element;
            Element.PropertyChanged += ProprieteChangee;
            OnElementChanged(new ElementChangedEventArgs<TElement>(ancien, Element));
        }

        private void ProprieteChangee(object sender, PropertyChangedEventArgs e) => OnElementPropertyChanged(sender, e);

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }
        public override global::Android.Views.View View => Control;

        protected abstract TNativeView CreateNativeControl();

        /// <summary>
        /// In this stub the base creates Control on the first non-null element, while in
        /// Xamarin.Forms each renderer creates its control itself and passes it to
        /// SetNativeControl.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (Control == null && e.NewElement != null)
            {
                Control = CreateNativeControl();
            }
            base.OnElementChanged(e);
        }
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(global::Android.Content.Context context) : base(context)
        {
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        protected override global::Android.Widget.Button CreateNativeControl() => new global::Android.Widget.Button(Context);

        /// <summary>
        /// Only Text reaches the native button in this stub, whereas Xamarin.Forms also applies
        /// colours, font, padding and the other Button properties.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            Control.Text = e.NewElement?.Text;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Button.TextProperty.PropertyName)
            {
                Control.Text = Element.Text;
            }
        }
    }

    public class PickerRenderer : ViewRenderer<Picker, global::Android.Widget.EditText>
    {
        public PickerRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        protected override global::Android.Widget.EditText CreateNativeControl() => new global::Android.Widget.EditText(Context);
    }

    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        public EditorRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);
    }

    /// <summary>
    /// No Label property is copied to the TextView here, while Xamarin.Forms shows the label's text
    /// and formatting; the Picker, Editor and Entry renderers likewise leave their controls as
    /// created.
    /// </summary>
    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
        public LabelRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        protected override global::Android.Widget.TextView CreateNativeControl() => new global::Android.Widget.TextView(Context);
    }

    /// <summary>Charge dans l'ImageView l'image (fichier ou flux) de l'élément.</summary>
    public class ImageRenderer : ViewRenderer<Image, global::Android.Widget.ImageView>
    {
        public ImageRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        protected override global::Android.Widget.ImageView CreateNativeControl() => new global::Android.Widget.ImageView(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            base.OnElementChanged(e);
            Charger();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Image.SourceProperty.PropertyName)
            {
                Charger();
            }
        }

        /// <summary>
        /// The image is read synchronously and only from file or stream sources, whereas
        /// Xamarin.Forms loads image sources asynchronously, URI sources included.
        /// </summary>
        private void Charger()
        {
            byte[] octets = Plateforme.Octets(Element?.Source);
            Control.Drawable = octets == null ? null
                : new global::Android.Graphics.Drawables.BitmapDrawable(global::Android.Graphics.BitmapFactory.DecodeByteArray(octets, 0, octets.Length));
        }
    }

    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        protected override global::Android.Webkit.WebView CreateNativeControl() => new global::Android.Webkit.WebView(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            Charger();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == WebView.SourceProperty.PropertyName)
            {
                Charger();
            }
        }

        /// <summary>
        /// Only URL sources are loaded here; an HtmlWebViewSource is ignored, whereas Xamarin.Forms
        /// loads its HTML into the web view.
        /// </summary>
        private void Charger()
        {
            if (Element.Source is UrlWebViewSource url && url.Url != null)
            {
                Control.LoadUrl(url.Url);
            }
        }
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static global::Android.App.Activity CurrentActivity { get; private set; }

        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
            CurrentActivity = activity;
        }

        /// <summary>Les réponses d'Android aux demandes d'autorisation, que l'activité transmet.</summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
            Permissions.Repondre(requestCode, grantResults);
        }
    }

    /// <summary>
    /// Les autorisations comme sur Android : l'état est celui que l'activité connaît, une demande
    /// passe par l'invite d'Android et se termine quand la réponse arrive par Platform.
    /// </summary>
    public static class Permissions
    {
        private static readonly Dictionary<int, TaskCompletionSource<PermissionStatus>> demandes = new Dictionary<int, TaskCompletionSource<PermissionStatus>>();
        private static int dernierCode;

        public abstract class BasePermission
        {
            internal abstract string Android { get; }
        }

        public class Phone : BasePermission
        {
            internal override string Android => "android.permission.CALL_PHONE";
        }

        public class LocationWhenInUse : BasePermission
        {
            internal override string Android => "android.permission.ACCESS_FINE_LOCATION";
        }

        public class Camera : BasePermission
        {
            internal override string Android => "android.permission.CAMERA";
        }

        /// <summary>
        /// There is no manifest check in this stub, while Xamarin.Essentials throws a
        /// PermissionException when the permission is not declared in AndroidManifest.xml.
        /// </summary>
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
            => Task.FromResult(Statut(new TPermission()));

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
        {
            var permission = new TPermission();
            if (Statut(permission) == PermissionStatus.Granted)
            {
                return Task.FromResult(PermissionStatus.Granted);
            }
            var reponse = new TaskCompletionSource<PermissionStatus>();
            int code;
            lock (demandes)
            {
                code = ++dernierCode;
                demandes[code] = reponse;
            }
            Platform.CurrentActivity.RequestPermissions(new[] { permission.Android }, code);
            return reponse.Task;
        }

        internal static void Repondre(int code, global::Android.Content.PM.Permission[] resultats)
        {
            TaskCompletionSource<PermissionStatus> reponse;
            lock (demandes)
            {
                if (!demandes.Remove(code, out reponse))
                {
                    return;
                }
            }
            reponse.SetResult(resultats.All(r => r == global::Android.Content.PM.Permission.Granted) ? PermissionStatus.Granted : PermissionStatus.Denied);
        }

        private static PermissionStatus Statut(BasePermission permission)
            => Platform.CurrentActivity.CheckSelfPermission(permission.Android) == global::Android.Content.PM.Permission.Granted ? PermissionStatus.Granted : PermissionStatus.Denied;
    }
}
