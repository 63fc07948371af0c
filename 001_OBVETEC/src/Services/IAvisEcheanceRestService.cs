/*
 * Declares asynchronous calls to list DocumentGED items for a member number, fetch one by document
 * id as a string, and send a Document.
 */
using OBVETEC.Entites;
using OBVETEC.Entites.DocumentGED;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface IAvisEcheanceRestService
    {
        Task<List<DocumentGED>> GetAvisEcheance(string numAdherent);
        Task<String> GetPDFAvisEcheance(string idDocument);
        Task<bool> SendAvisEcheance(Document document);
    }
}
