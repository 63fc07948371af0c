/*
 * Contract for the app-level API calls; all are asynchronous except GetUrlWebappSanteClair, which
 * takes a token, and listerContenuSpinner.
 */
using OBVETEC.Entites;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface IAppMobileRestService
    {
        Task<string> consulterNumeroVersion();
        Task<string> consulterUrlResetMdp();
        Task<ContactMutuelle> GetContactMutuelle(string numeroContrat, string numeroAdherent);
        Task<string> GetTokenSanteClair(string login, string password);
        string GetUrlWebappSanteClair(string token);
        /// <summary>
        /// IncidentHelper blocks on this call and treats a null result as an empty list.
        /// </summary>
        Task<List<string>> GetIndisponibilites();
        Task<List<IndispoMain>> GetIndisposMain();
        List<SpinnerOE> listerContenuSpinner();
    }
}
