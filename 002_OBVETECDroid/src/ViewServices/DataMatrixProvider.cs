/*
 * Encodes text as a Data Matrix barcode with ZXing and returns the image as a PNG stream
 * positioned at its start.
 */
using ZXing.Common;
using System.IO;
using ZXing.Mobile;
using ZXing;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Droid.ViewServices.DataMatrixProvider))]
namespace OBVETEC.Droid.ViewServices
{
    public class DataMatrixProvider : OBVETEC.Services.ViewServices.IDataMatrixProvider
    {
        public Stream CreateImageStream(string text, int width = 200, int height = 200)
        {
            BarcodeWriter writer = new BarcodeWriter();
            writer.Format = ZXing.BarcodeFormat.DATA_MATRIX;
            writer.Options = new EncodingOptions()
            {

                Width = width,
                Height = height,
                Margin = 10
            };
            // BitmapRenderer makes Write return an Android Bitmap, which is then compressed below.
            writer.Renderer = new BitmapRenderer();
            var bitmap = writer.Write(text);
            var stream = new MemoryStream();
            bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
            // The pixels are freed once encoded. The caller owns the returned stream.
            bitmap.Recycle();
            // The stream is rewound after writing, so the caller reads from the first byte.
            stream.Position = 0;
            return stream;
        }
    }
}
