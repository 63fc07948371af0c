/*
 * Each right is a bool property whose body calls Autorise. CallerMemberName passes the property's
 * own name as the permission key, so renaming a property changes which key it reads, and adding a
 * right needs only a new property named after its key.
 */
using System.Runtime.CompilerServices;

namespace OBVETEC.Tools
{
    /// <summary>
    /// Droits du membre connecté, lus dans UserHelper.Permissions : la clé d'un indicateur est son
    /// nom en minuscules avec des points (Menu_Contrat : "menu.contrat"), sa valeur true ou false.
    /// Sans membre connecté, tout est refusé.
    /// </summary>
    public static class PermissionHelper
    {
        public static bool Accueil_BandeauInfos => Autorise();
        public static bool Accueil_InformationsPersonnelles => Autorise();
        public static bool Accueil_PreventionPlurielle => Autorise();
        public static bool Menu_Contrat => Autorise();
        public static bool Menu_Mesremboursements => Autorise();
        public static bool Menu_Trouverunpraticien => Autorise();
        public static bool Nousecrire_Webtransfert => Autorise();
        public static bool Nousecrire_Webtransfert_Sante => Autorise();
        public static bool Nousecrire_Webtransfert_Prevoyance => Autorise();
        public static bool Nousecrire_Webtransfert_Majcontrat => Autorise();
        /// <summary>
        /// Reads "nousecrire.webtransfert.assu.emprunt": every underscore becomes a dot, so a
        /// stored key that itself contains an underscore can never be matched.
        /// </summary>
        public static bool Nousecrire_Webtransfert_Assu_Emprunt => Autorise();
        public static bool Nousecrire_Webtransfert_ForfaitSport => Autorise();
        public static bool Nousecrire_Webtransfert_Estimationremboursement => Autorise();
        public static bool Nousecrire_Webtransfert_Autresdomaines => Autorise();
        public static bool Contrat_Sante_Benef => Autorise();
        public static bool Contrat_Sante_Cartetp => Autorise();
        public static bool Contrat_Sante_Offre_Henner => Autorise();
        public static bool Header_NousEcrire => Autorise();
        public static bool MonCompte_MesInformations_Modification => Autorise();
        public static bool MonCompte_MesInfos_Parrainage => Autorise();
        public static bool Moncompte_Infos_Bancaires => Autorise();
        public static bool Moncompte_Infos_Bancaires_Rib_Prelev => Autorise();
        public static bool Moncompte_Infos_Bancaires_Rib_Remb => Autorise();
        public static bool Praticien_Conventionne_Almerys => Autorise();
        public static bool Praticien_Reseaudesoins_Itelis => Autorise();
        public static bool Praticien_Reseaudesoins_Santeclair => Autorise();
        public static bool Remboursement_Telecharger_Releve => Autorise();
        public static bool Remboursements_Detail_Prestation => Autorise();
        public static bool Remboursements_Telecharger_Releve_Mensuel => Autorise();
        public static bool Remboursements_Telecharger_Decompte_Prevoyance => Autorise();
        public static bool Remboursements_Filtre_Nature_Sante => Autorise();
        public static bool Remboursements_Filtre_Nature_Prevoyance => Autorise();

        /// <summary>
        /// Reads UserHelper.Permissions afresh on each call, so results follow the current member
        /// with no caching. A missing key, a null value, or any text other than true/false (e.g.
        /// "1") gives false. A boxed bool works as well as a string: true prints as "True", and
        /// bool.TryParse ignores case and surrounding spaces.
        /// </summary>
        private static bool Autorise([CallerMemberName] string nom = null)
        {
            // Copied to a local so that one read serves both the null check and the lookup.
            var permissions = UserHelper.Permissions;
            return permissions != null
                && permissions.TryGetValue(nom.ToLowerInvariant().Replace('_', '.'), out object valeur)
                && valeur != null && bool.TryParse(valeur.ToString(), out bool autorise) && autorise;
        }
    }
}
