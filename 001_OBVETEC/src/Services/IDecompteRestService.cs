/*
 * Declares asynchronous DecompteSante list retrieval, a count, a boolean send call and a base64
 * string fetch, the last two bounded by two dates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OBVETEC.Entites.Decompte;

namespace OBVETEC.Services
{
    interface IDecompteRestService
    {
        /// <summary>
        /// Either bound may be null, and the interface gives no meaning to a null min or max.
        /// </summary>
        Task<List<DecompteSante>> RefreshDataDecomptesAsync(int? min, int? max);
        Task<int> RefreshCountDataDecomptesAsync();
        Task<List<DecompteSante>> RefreshDataDecomptebyDateAsync(DateTime dateDebut, DateTime dateFin);
        Task<Boolean> SendRelevePDFAsync(String numAdherent, String numContrat, String bpu, String persId, DateTime dateDebut, DateTime dateFin, String numFacture, String email);
        Task<string> GetBase64PDFAsync(String numAdherent, String numContrat, DateTime dateDebut, DateTime dateFin);
    }
}
