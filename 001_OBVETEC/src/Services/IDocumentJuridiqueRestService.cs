/*
 * Lists a member's legal documents; one document is then addressed by type and name, either to get
 * its PDF as a string or to send it.
 */
using OBVETEC.Entites;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface IDocumentJuridiqueRestService
    {
        Task<List<DocumentJuridiqueDisponible>> GetDocumentsJuridiquesDisponibles(string numAdherent);
        Task<string> GetPDFDocumentJuridique(string typeDocument, string nomDocument);
        Task<bool> SendDocumentJuridique(string typeDocument, string nomDocument);
    }
}
