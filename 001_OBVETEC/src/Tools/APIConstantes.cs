/*
 * String constants for the mutual's API: relative endpoint paths under api/v2, the names of query
 * parameters, and a few fixed parameter values.
 */
namespace OBVETEC.Tools
{
    /// <summary>
    /// Chemins et paramètres de l'API de la mutuelle.
    /// </summary>
    public static class APIConstantes
    {
        /// <summary>
        /// Copied once, when this class is first initialized, so a later assignment to
        /// HttpHelper.host is not seen here; at that point BaseUrl has already given it a trailing
        /// slash, which is why the paths below start without one.
        /// </summary>
        public static readonly string URL_BASE_API = HttpHelper.host;

        public const string URL_CONTRATS = "api/v2/contrats";
        public const string URL_CARTESTP = "api/v2/cartestp";
        public const string URL_CARTESTP_PDF = "api/v2/cartestp/pdf";
        public const string URL_CARTESTP_SENDMAIL = "api/v2/cartestp/envoyerParEmail";
        public const string URL_PARRAIN = "api/v2/parrainage";
        public const string URL_GROUPE_AFFINITAIRE = "api/v2/groupeaffinitaire";
        public const string URL_PP = "api/v2/preventionplurielle";
        public const string URL_COORDONNEE_BANCAIRE = "api/v2/coordonneesbancaires";
        public const string URL_COORDONNEE = "api/v2/coordonnees";
        public const string URL_DECOMPTE = "api/v2/decomptes";
        public const string URL_DECOMPTES_GS = "api/v2/decomptes/gs";
        public const string URL_GED_DOCUMENT = "api/v2/ged/documents";
        /// <summary>
        /// Ends with a slash so a document id can be appended directly: URL_GED_DOCUMENT_ID + id.
        /// </summary>
        public const string URL_GED_DOCUMENT_ID = "api/v2/ged/documents/";
        /// <summary>
        /// Starts with a slash, unlike the paths above, so it fits after a path that already ends
        /// in a document id: URL_GED_DOCUMENT_ID + id + this.
        /// </summary>
        public const string URL_GED_DOCUMENTS_DOCUMENT_ENVOYER_PAR_EMAIL = "/envoyerParEmail";
        public const string URL_GED_DOCUMENTS_ENVOYER_PAR_EMAIL = "api/v2/ged/generes/envoyerParEmail";
        public const string URL_GED_DOCUMENTS_GENERES = "api/v2/ged/generes";

        /// <summary>
        /// Same text as AppConstantes.QUERY_PARAM_CRITERES.
        /// </summary>
        public const string QUERY_PARAM_CRITERES = "criteres";
        public const string QUERY_PARAM_CLIENT_NUMBER = "clientNumber";
        public const string QUERY_PARAM_NUMERO_ADHERENT = "numeroAdherent";
        /// <summary>
        /// Same text as QUERY_PARAM_GED_NUMADHERENT, while QUERY_PARAM_NUMERO_ADHERENT is a
        /// different name, so the two spellings are not interchangeable.
        /// </summary>
        public const string QUERY_PARAM_NUM_ADHERENT = "numAdherent";
        public const string QUERY_PARAM_PFL_USERLOGIN = "pflUserLogin";
        public const string QUERY_PARAM_MIN = "min";
        public const string QUERY_PARAM_MAX = "max";
        public const string QUERY_PARAM_TRI = "tri";
        public const string QUERY_PARAM_NUMDECOMPTE = "numDecompte";
        public const string QUERY_PARAM_NUMSFACTURE = "numFacture";
        public const string QUERY_PARAM_GED_CODEPIECE = "codePiece";
        public const string QUERY_PARAM_GED_NUMADHERENT = "numAdherent";
        /// <summary>
        /// These two are parameter values, not parameter names.
        /// </summary>
        public const string QUERY_PARAM_VALUE_DOCTYPE_AVIS_ECHEANCE = "PS_AVIS_ECHEANCE";
        public const string QUERY_PARAM_VALUE_DOCTYPE_APPELCOT = "PIECE_APPELCOT";
        public const string QUERY_COORDONNEE_ENREG = "enregistrer";
        public const string QUERY_ADRESSE = "adresse";
    }
}
