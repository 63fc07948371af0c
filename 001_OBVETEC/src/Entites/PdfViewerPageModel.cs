/*
 * Lazily created single instance, reached through SharedModel, holding a ReleveMensuel list, a
 * line number and a parent period string that any caller can read or set.
 */
using System.Collections.Generic;

namespace OBVETEC.Entites {
    class PdfViewerPageModel {
        static PdfViewerPageModel pdfViewerPageModel { get; set; }
        public IList<ReleveMensuel> ListViewItems { get; set; }       
        public int numLigne { get; set; }
        public string ParentSelectedPeriode { get; set; }
        public static PdfViewerPageModel SharedModel()
        {
            if (pdfViewerPageModel == null)
                pdfViewerPageModel = new PdfViewerPageModel();
            return pdfViewerPageModel;
        }
    }
}
