/*
 * Keeps one lazily created instance, reached through SharedModel, whose observable documents
 * collection any caller can read or replace.
 */
using System.Collections.ObjectModel;

namespace OBVETEC.Entites {
    class DocumentsPageModel {
        static DocumentsPageModel documentsPageModel { get; set; }
        public ObservableCollection<Document> documents { get; set; }

        /// <summary>
        /// The first call creates the instance; each later call returns that same object, with
        /// documents still null until someone assigns it.
        /// </summary>
        public static DocumentsPageModel SharedModel() {
            if (documentsPageModel == null)
                documentsPageModel = new DocumentsPageModel();
            return documentsPageModel;
        }
    }
}
