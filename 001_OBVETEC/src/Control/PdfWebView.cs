using Xamarin.Forms;

namespace OBVETEC.Control
{
    /// <summary>
    /// Vue web qui affiche le PDF donné en base64 (PdfBase64).
    /// </summary>
    public class PdfWebView : WebView
    {
        public static readonly BindableProperty PdfBase64Property =
            BindableProperty.Create(nameof(PdfBase64), typeof(string), typeof(PdfWebView), null);

        public string PdfBase64
        {
            get { return (string)GetValue(PdfBase64Property); }
            set { SetValue(PdfBase64Property, value); }
        }
    }
}
