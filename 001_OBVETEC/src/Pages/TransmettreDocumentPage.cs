namespace OBVETEC.Pages {    
    
    public partial class TransmettreDocumentPage : Xamarin.Forms.ContentPage {
        /// <summary>
        /// 5242880 bytes is 5 × 1024 × 1024, a 5 MiB cap on the size of one file.
        /// </summary>
        private static readonly int MAX_FILE_SIZE = 5242880;
    }
}
