/*
 * Regime data for a person: an identifier, boolean flags ro, l115, teletransmission and
 * alsaceMoselle, and regime, caisse number and grand regime codes.
 */
namespace OBVETEC.Entites.Personne
{
    public class DonneeRO
    {
        public IdMelrono id { get; set; }
        public bool ro { get; set; }
        public bool l115 { get; set; }
        public bool teletransmission { get; set; }
        public bool alsaceMoselle { get; set; }
        public string regime { get; set; }
        public string numeroCaisse { get; set; }
        public string grandRegime { get; set; }

    }
}
