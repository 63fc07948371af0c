// Stand-in de ZXing.Net.Mobile (Android) : l'écriture d'un code-barres en Bitmap, l'encodage
// étant celui de ZXing.Net.
using Android.Graphics;
using SkiaSharp;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Mobile
{
    public class BarcodeWriter : BarcodeWriter<Bitmap>
    {
        public BarcodeWriter()
        {
            Renderer = new BitmapRenderer();
        }
    }

    /// <summary>Dessine chaque module noir du symbole sur un fond blanc.</summary>
    public class BitmapRenderer : IBarcodeRenderer<Bitmap>
    {
        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content) => Render(matrix, format, content, null);

        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            var sk = new SKBitmap(matrix.Width, matrix.Height, SKColorType.Rgba8888, SKAlphaType.Premul);
            for (int y = 0; y < matrix.Height; y++)
            {
                for (int x = 0; x < matrix.Width; x++)
                {
                    sk.SetPixel(x, y, matrix[x, y] ? SKColors.Black : SKColors.White);
                }
            }
            return new Bitmap(sk);
        }
    }
}
