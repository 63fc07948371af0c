namespace OBVETEC.Entites.Suivi
{
    /// <summary>
    /// Avancement d'une demande.
    /// </summary>
    public enum StatutDemande
    {
        EN_ATTENTE,
        EN_COURS,
        TERMINE
    }

    /// <summary>
    /// Canal par lequel la demande a été faite.
    /// </summary>
    public enum OrigineDemande
    {
        APP_MOBILE,
        WEB,
        COURRIER,
        TELEPHONE
    }
}
