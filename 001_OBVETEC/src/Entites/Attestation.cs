/*
 * Holds one attestation as a code paired with its display label.
 */
namespace OBVETEC.Entites
{
    public class Attestation
    {
        public string Code { get; set; }
        public string Libelle { get; set; }
    }
}
