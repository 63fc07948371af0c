/*
 * Registered with DependencyService as the Android INativeMethods; it deletes the displayed PDF
 * from the app's personal folder.
 */
using System.IO;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Droid.ViewServices.NativeMethods))]

namespace OBVETEC.Droid.ViewServices
{
    public class NativeMethods : OBVETEC.Services.INativeMethods
    {
        /// <summary>
        /// Supprime le PDF que PdfWebViewRenderer écrit pour l'afficher (curent.pdf).
        /// </summary>
        public void RemoveFileReleveMensuel()
        {
            // Must name the same file the PDF writer produced; if the names differ, the existence
            // check quietly skips the delete and the file stays.
            string filePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "curent.pdf");
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }
    }
}
