/*
 * Declares asynchronous lookups by member number for contracts, CarteTP lists and their PDF bytes,
 * plus a parrainage code by bpu, a GroupeAffinitaireOE from two numbers, a URL and a boolean send
 * call.
 */
using OBVETEC.Entites.CarteTP;
using OBVETEC.Entites.Contrat;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    using OBVETEC.Entites;

    interface IContratRestService
    {
        Task<List<Contrat>> GetContratsByNumAdherent(string numAdherent);
        Task<List<CarteTP>> GetCarteTPByNumAdherent(string numAdherent);
        /// <summary>
        /// Unlike the PDF methods in the other interfaces here, this one yields raw bytes rather
        /// than a string.
        /// </summary>
        Task<byte[]> GetCarteTPPDFByNumAdherent(string numAdherent);
        Task<bool> SendCarteTiersPayantPDFAsync(string numAdherent, string bpu, string persId, string email);
        Task<string> GetCodeParrainageByBpuAdherent(string bpuAdherent);
        Task<GroupeAffinitaireOE> GetGroupeAffinitaire(string numeroAffiliation, string numeroAdherent);
        Task<string> GetUrlPreventionPlurielle();
    }
}
