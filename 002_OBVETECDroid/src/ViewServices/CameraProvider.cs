using System;
using System.Linq;
using System.Threading.Tasks;

using Android.Content;
using OBVETEC.Entites;
using Xamarin.Essentials;
using System.IO;
using Android.Graphics;
using AndroidX.Core.Content;
using Android.OS;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Droid.ViewServices.CameraProvider))]
namespace OBVETEC.Droid.ViewServices
{
    public class CameraProvider : OBVETEC.Services.ViewServices.ICameraProvider
    {
        static Java.IO.File file;
        static Java.IO.File compressedFile;
        static Java.IO.File pictureDirectory;

        // Max de largeur et hauteur pour pour redimensionner la photo choisie 
        static float MAX_HEIGHT = 1500;
        static float MAX_WIDTH = 1500;
        static TaskCompletionSource<CameraResult> tcs;
        /// <summary>
        /// The camera app writes the full-size photo into the file given through the provider URI.
        /// OnResult later completes the task returned here.
        /// </summary>
        public Task<CameraResult> TakePictureAsync(string appName)
        {
            var intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);

            // Photos go under the app's external cache folder, in a subfolder named after appName,
            // which is created on first use.
            pictureDirectory = new Java.IO.File(Platform.CurrentActivity.ApplicationContext.ExternalCacheDir, appName);

            if (!pictureDirectory.Exists())
            {
                pictureDirectory.Mkdirs();
            }
            // Each call gets fresh random file names, so two shots never overwrite each other's
            // files.
            file = new Java.IO.File(pictureDirectory, string.Format("photo_{0}.jpg", Guid.NewGuid()));
            compressedFile = new Java.IO.File(pictureDirectory, string.Format("photo_compressed_{0}.jpg", Guid.NewGuid()));

            intent.PutExtra(Android.Provider.MediaStore.ExtraOutput, FileProvider.GetUriForFile(Platform.CurrentActivity, "fr.melrono.OBVETEC.provider", file));
            Platform.CurrentActivity.StartActivityForResult(intent, MainActivity.TakeImageId);
            // tcs is static and replaced on every call, so only the latest request can be
            // completed by OnResult.
            tcs = new TaskCompletionSource<CameraResult>();
            return tcs.Task;
        }
        /// <summary>
        /// OnActivity for Take picture
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="resultCode"></param>
        public static void OnResult(int requestCode, Android.App.Result resultCode)
        {
            if (requestCode == MainActivity.TakeImageId)
            {
                if (resultCode == Android.App.Result.Canceled)
                {
                    tcs.TrySetResult(null);
                    return;
                }

                if (resultCode != Android.App.Result.Ok)
                {
                    tcs.TrySetException(new Exception("Unexpected error"));
                    return;
                }
                //1) get byte array of image into memory
                byte[] imageData = ResizeImageAndroid(GetBitmapFromCache(file.Path), MAX_WIDTH, MAX_HEIGHT);
                // The full-size original is removed once its bytes are in memory; only the
                // compressed copy is kept.
                file.DeleteOnExit();
                file.Delete();

                //2) Save the file after resize on memory

                using (FileStream fs = new FileStream(compressedFile.Path, FileMode.Create))
                    fs.Write(imageData, 0, imageData.Length);
                imageData = null;

                //3) return new image file
                var result = new CameraResult();
                result.Picture = Xamarin.Forms.ImageSource.FromFile(compressedFile.Path);
                result.FilePath = compressedFile.Path;
                tcs.TrySetResult(result);

            }
        }
        /// <summary>
        /// Resize and image from byte array
        /// </summary>
        /// <param name="imageData">image to resize</param>
        public static byte[] ResizeImageAndroid(byte[] imageData, float width, float height)
        {
            // Load the bitmap
            Bitmap bitmapOrigine = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length);
            float finalWidth, finalHeight;

            //Largeur et Hauteur de l'image origine
            float w = bitmapOrigine.Width;
            float h = bitmapOrigine.Height;

            // Largueur et Hauteur de resise
            float ratioHauteur = height / h;
            float ratioLargeur = width / w;
            // Min of the two ratios makes the larger side fit the bound, and a ratio above 1 is
            // not used, so smaller images keep their size. A 3000x2000 photo gives ratios 0.75
            // and 0.5, so the result is 1500x1000.
            float ratioFinal = Java.Lang.Math.Min(1, Java.Lang.Math.Min(ratioHauteur, ratioLargeur));

            finalWidth = (new Java.Lang.Float(w * ratioFinal)).IntValue();
            finalHeight = (new Java.Lang.Float(h * ratioFinal)).IntValue();

            Bitmap bitmapRedimensionne = Bitmap.CreateScaledBitmap(bitmapOrigine, (int)finalWidth, (int)finalHeight, false);
            // Android hands back the original itself when the size is unchanged.
            if (bitmapRedimensionne != bitmapOrigine)
            {
                bitmapOrigine.Recycle();
            }
            using (MemoryStream ms = new MemoryStream())
            {
                // JPEG quality 75 out of 100.
                bitmapRedimensionne.Compress(Bitmap.CompressFormat.Jpeg, 75, ms);
                bitmapRedimensionne.Recycle();
                return ms.ToArray();
            }
        }
        public static byte[] GetBitmapFromCache(string fileName)
        {
            return System.IO.File.ReadAllBytes(fileName);
        }
    }
}
