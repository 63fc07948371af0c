namespace OBVETEC.Entites.RefCommune
{
    /// <summary>
    /// Commune : code postal et libellé d'acheminement.
    /// </summary>
    public class RefCommune
    {
        public string codePostal { get; set; }
        public string libelleAcheminement { get; set; }
    }
}
