namespace OBVETEC.Entites
{
    /// <summary>
    /// Professionnel de santé trouvé autour d'un point, tel que la liste et la carte l'affichent.
    /// </summary>
    public class ProSantePageItem
    {
        public string NomPrenom { get; set; }
        public string Telephone { get; set; }
        public string Adresse { get; set; }
        public string CodePostal { get; set; }
        public string Ville { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
