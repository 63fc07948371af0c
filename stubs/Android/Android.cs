// Stand-in d'Android (Mono.Android) tel que 002_OBVETECDroid l'utilise : les vues gardent ce qu'on
// leur donne (marges, fond, texte, URL chargée), le contexte pointe sur le dossier de données des
// stand-ins, l'activité confie ses intentions à l'hôte (Plateforme).
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public interface IParcelable
    {
    }
}

namespace Android.Net
{
    public class Uri : Android.OS.IParcelable
    {
        private readonly string texte;

        internal Uri(string texte, string chemin)
        {
            this.texte = texte;
            Chemin = chemin;
        }

        /// <summary>Fichier désigné (ce que le fournisseur de contenu sert).</summary>
        public string Chemin { get; }

        public override string ToString() => texte;
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        /// <summary>
        /// Fixed at 2 in this stub; on a device, Density is the screen's actual scale factor, e.g.
        /// 1 on an mdpi screen.
        /// </summary>
        public float Density { get; set; } = 2f;
    }

    public enum ComplexUnitType { Px = 0, Dip = 1 }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
            => unit == ComplexUnitType.Px ? value : value * metrics.Density;
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }

    public class ColorStateList
    {
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags { }

    /// <summary>Les informations du paquet installé, lues dans son manifeste.</summary>
    public class PackageManager
    {
        /// <summary>
        /// Ignores packageName and returns the host's versionName; Android throws
        /// PackageManager.NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
            => new PackageInfo { VersionName = Xamarin.Forms.Platform.Android.Plateforme.Attribut("versionName") };
    }

    public class PackageInfo
    {
        public string VersionName { get; set; }
    }

    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.Content
{
    public class Context
    {
        public virtual Res.Resources Resources { get; } = new Res.Resources();
        public virtual Context ApplicationContext => this;
        public string PackageName => Xamarin.Forms.Platform.Android.Plateforme.Attribut("package");
        public PM.PackageManager PackageManager { get; } = new PM.PackageManager();

        public PM.Permission CheckSelfPermission(string permission)
            => Xamarin.Forms.Platform.Android.Plateforme.Accordee(permission) ? PM.Permission.Granted : PM.Permission.Denied;

        /// <summary>Le cache externe de l'application, dans le dossier de données des stand-ins.</summary>
        public Java.IO.File ExternalCacheDir
        {
            get
            {
                var dossier = new Java.IO.File(Path.Combine(Xamarin.Forms.Platform.Android.Plateforme.DossierDonnees, "cache"));
                dossier.Mkdirs();
                return dossier;
            }
        }
    }

    public class Intent
    {
        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }
        public Dictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public Intent PutExtra(string name, Android.OS.IParcelable value)
        {
            Extras[name] = value;
            return this;
        }
    }
}

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    public class Activity : Android.Content.Context
    {
        /// <summary>L'intention part vers l'hôte, qui rend son résultat par OnActivityResult.</summary>
        public void StartActivityForResult(Android.Content.Intent intent, int requestCode)
        {
            Xamarin.Forms.Platform.Android.Plateforme.DemarrerActivite(this, intent, requestCode);
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
        }

        /// <summary>L'invite d'Android part vers l'hôte ; sa réponse revient par OnRequestPermissionsResult.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            Xamarin.Forms.Platform.Android.Plateforme.DemanderAutorisations(this, permissions, requestCode);
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnResume()
        {
        }

        internal void Pauser() => OnPause();

        internal void Reprendre() => OnResume();

        internal void LivrerResultat(int requestCode, Result resultCode) => OnActivityResult(requestCode, resultCode, null);

        internal void Creer(Android.OS.Bundle bundle) => OnCreate(bundle);
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { ClassText = 1, TextFlagNoSuggestions = 524288 }
}

namespace Android.Views
{
    [Flags]
    public enum GravityFlags { CenterVertical = 16, Start = 8388611 }

    /// <summary>Une vue : garde sa taille, ses marges intérieures et son fond.</summary>
    public class View
    {
        public View(Android.Content.Context context)
        {
            Context = context;
        }

        public Android.Content.Context Context { get; }
        /// <summary>
        /// Width and Height can be set in this stub; on Android they are read-only and come from
        /// layout.
        /// </summary>
        public int Width { get; set; }
        public int Height { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public Android.Graphics.Drawables.Drawable Background { get; private set; }
        public Android.Graphics.Color? BackgroundColor { get; private set; }
        public int BackgroundResource { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetBackground(Android.Graphics.Drawables.Drawable background) => Background = background;

        public void SetBackgroundColor(Android.Graphics.Color color) => BackgroundColor = color;

        public void SetBackgroundResource(int resid) => BackgroundResource = resid;
    }

    public class ViewGroup : View
    {
        public ViewGroup(Android.Content.Context context) : base(context)
        {
        }

        protected virtual void DispatchDraw(Android.Graphics.Canvas canvas)
        {
        }
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Android.Content.Context context) : base(context)
        {
        }

        public string Text { get; set; }
        public bool AllCaps { get; private set; }
        public Android.Views.GravityFlags Gravity { get; set; }
        public Android.Graphics.Color? TextColor { get; private set; }
        /// <summary>
        /// Reads back exactly what was set; on Android the setter takes sp while the getter returns
        /// pixels scaled by density and font scale, so at density 2 a size of 14 reads back as 28.
        /// </summary>
        public float TextSize { get; set; } = 14;
        public Android.Text.InputTypes InputType { get; private set; } = Android.Text.InputTypes.ClassText;

        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;

        public void SetTextColor(Android.Graphics.Color color) => TextColor = color;

        public void SetRawInputType(Android.Text.InputTypes type) => InputType = type;
    }

    public class EditText : TextView
    {
        public EditText(Android.Content.Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        /// <summary>Comme sous Android, un bouton écrit son texte en capitales par défaut.</summary>
        public Button(Android.Content.Context context) : base(context)
        {
            SetAllCaps(true);
        }
    }

    public class ImageView : Android.Views.View
    {
        public ImageView(Android.Content.Context context) : base(context)
        {
        }

        public Android.Graphics.Drawables.Drawable Drawable { get; set; }
    }
}

namespace Android.Webkit
{
    public class WebSettings
    {
        public bool AllowFileAccess { get; set; }
        public bool AllowFileAccessFromFileURLs { get; set; }
    }

    public class WebView : Android.Views.View
    {
        public WebView(Android.Content.Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }

        public void LoadUrl(string url) => Url = url;
    }
}

namespace Java.IO
{
    /// <summary>Un fichier ou un dossier réel.</summary>
    public class File
    {
        public File(string path)
        {
            Path = path;
        }

        public File(File parent, string child)
        {
            Path = System.IO.Path.Combine(parent.Path, child);
        }

        public string Path { get; }

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        public bool Mkdirs()
        {
            if (Directory.Exists(Path))
            {
                return false;
            }
            Directory.CreateDirectory(Path);
            return true;
        }

        /// <summary>
        /// Removes only files and returns false for a directory; java.io.File.delete also removes
        /// an empty directory.
        /// </summary>
        public bool Delete()
        {
            if (!System.IO.File.Exists(Path))
            {
                return false;
            }
            System.IO.File.Delete(Path);
            return true;
        }

        public void DeleteOnExit()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Delete();
        }

        public Java.Net.URI ToURI() => new Java.Net.URI("file:" + System.IO.Path.GetFullPath(Path));
    }
}

namespace Java.Net
{
    public class URI
    {
        private readonly string texte;

        internal URI(string texte)
        {
            this.texte = texte;
        }

        public URL ToURL() => new URL(texte);
    }

    public class URL
    {
        private readonly string texte;

        internal URL(string texte)
        {
            this.texte = texte;
        }

        public override string ToString() => texte;
    }
}

namespace Java.Lang
{
    public static class Math
    {
        public static float Min(float a, float b) => System.Math.Min(a, b);
    }

    public class Float
    {
        private readonly float valeur;

        public Float(float valeur)
        {
            this.valeur = valeur;
        }

        public int IntValue() => (int)valeur;
    }
}

namespace AndroidX.Core.Content
{
    /// <summary>
    /// Fournisseur de fichiers : une URI content:// pour un fichier, sous une autorité que le
    /// manifeste de l'application déclare.
    /// </summary>
    public class FileProvider
    {
        public static Android.Net.Uri GetUriForFile(Android.Content.Context context, string authority, Java.IO.File file)
        {
            if (!Xamarin.Forms.Platform.Android.Plateforme.AutoritesDeclarees().Contains(authority))
            {
                throw new ArgumentException("Couldn't find meta-data for provider with authority " + authority);
            }
            // The path segment here is always cache plus the file name; AndroidX maps the file
            // through the provider's configured paths and rejects a file outside them with
            // IllegalArgumentException.
            return new Android.Net.Uri("content://" + authority + "/cache/" + System.IO.Path.GetFileName(file.Path), file.Path);
        }
    }
}
