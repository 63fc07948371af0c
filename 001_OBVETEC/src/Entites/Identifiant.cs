/*
 * One typed identifier value with a flag marking whether it is active.
 */
namespace OBVETEC.Entites
{
    public class Identifiant
    {
        public string type { get; set; }
        public string valeur { get; set; }
        public bool actif { get; set; }
    }
}
