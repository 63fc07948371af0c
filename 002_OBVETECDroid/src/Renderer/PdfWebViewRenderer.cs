/*
 * Shows a PDF supplied as base64 text through the pdf.js viewer bundled in the app assets. When
 * PdfBase64 changes to a non-null value, the text is decoded and written to a fixed file in the
 * personal folder. File access is then enabled, and the viewer page is loaded with that file's URL
 * as its file parameter.
 */
using System;
using System.IO;
using Android.Webkit;
using OBVETEC.Control;
using OBVETEC.Droid.Renderer;
using Java.IO;
using Java.Net;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(PdfWebView), typeof(PdfWebViewRenderer))]
namespace OBVETEC.Droid.Renderer
{   
        public class PdfWebViewRenderer : WebViewRenderer
        {
            public PdfWebViewRenderer(Android.Content.Context context) : base(context)
            {
            }
            protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
            base.OnElementPropertyChanged(sender, e);
            // Only a change to PdfBase64 triggers loading. Other property changes fall through to
            // the base handling.
            if("PdfBase64".Equals(e.PropertyName))
            {
                var element = Element as PdfWebView;
                if(element.PdfBase64!=null)
                {
                    string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    // The name is fixed, so each new PDF overwrites the previous one.
                    string fileName = "curent.pdf";
                    string filePath = System.IO.Path.Combine(path, fileName);
                    // FromBase64String throws FormatException when the text is not valid base64.
                    var pdfBytes = System.Convert.FromBase64String(element.PdfBase64);

                    System.IO.File.WriteAllBytes(filePath, pdfBytes);
                    var pdffile = new Java.IO.File(filePath).ToURI().ToURL();
                    // Both settings let the viewer page, loaded from the assets, fetch the local
                    // file URL passed to it.
                    Control.Settings.AllowFileAccessFromFileURLs = true;
                    Control.Settings.AllowFileAccess = true;
                    Control.LoadUrl(string.Format("file:///android_asset/pdfjs/web/viewer.html?file={0}", pdffile));

                }
            }
        }
        }
}
