/*
 * Wraps a single identifier string in its valeur property.
 */
namespace OBVETEC.Entites
{
    public class IdMelrono
    {
        public string valeur { get; set; }
    }
}
