/*
 * Query-parameter names for generated documents: the mutual name, the document name, the criteres
 * parameter, and four field names used inside the ALMERYS criteria.
 */
namespace OBVETEC.Tools
{
    /// <summary>
    /// Paramètres des documents générés (relevés de décomptes).
    /// </summary>
    public static class AppConstantes
    {
        public const string QUERY_PARAM_NOM_MUTUELLE = "nomMutuelle";
        public const string QUERY_PARAM_NOM_DOCUMENT = "nomDocument";
        /// <summary>
        /// Same text as APIConstantes.QUERY_PARAM_CRITERES.
        /// </summary>
        public const string QUERY_PARAM_CRITERES = "criteres";
        public const string QUERY_ALMERYS_CRITERES_Ref_Adherent = "Ref_Adherent";
        public const string QUERY_ALMERYS_CRITERES_Numero_Affiliation = "Numero_Affiliation";
        public const string QUERY_ALMERYS_CRITERES_Date_Debut_Paiement = "Date_Debut_Paiement";
        public const string QUERY_ALMERYS_CRITERES_Date_Fin_Paiement = "Date_Fin_Paiement";
    }
}
