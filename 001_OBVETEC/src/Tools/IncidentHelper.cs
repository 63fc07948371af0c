using OBVETEC.Services;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace OBVETEC.Tools
{
    /// <summary>
    /// Indisponibilités en cours : chaque indicateur est vrai quand la liste de l'API contient son
    /// code (le nom de l'indicateur en majuscules, par exemple CARTE_TP).
    /// </summary>
    public static class IncidentHelper
    {
        public static List<string> indisponibilites = new List<string>();

        /// <summary>
        /// Recharge la liste ; une TimeoutApplicationException sort telle quelle.
        /// </summary>
        public static void SetIndisponibilites()
        {
            IAppMobileRestService service = DependencyService.Get<IAppMobileRestService>();
            indisponibilites = Task.Run(() => service.GetIndisponibilites()).GetAwaiter().GetResult() ?? new List<string>();
        }

        public static bool Attestation_Document => Indisponible();
        public static bool Carte_TP => Indisponible();
        public static bool Contrat => Indisponible();
        public static bool Informations_Personnelles => Indisponible();
        public static bool Nous_Ecrire => Indisponible();
        public static bool Remboursement_Prevoyance => Indisponible();
        public static bool Remboursement_Sante => Indisponible();
        public static bool Transmission_Justificatif => Indisponible();
        public static bool Trouver_Praticien => Indisponible();

        private static bool Indisponible([CallerMemberName] string code = null)
        {
            List<string> liste = indisponibilites;
            return liste != null && liste.Contains(code.ToUpperInvariant());
        }
    }
}
