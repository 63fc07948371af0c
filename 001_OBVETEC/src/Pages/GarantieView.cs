/*
 * Plain data holder with three settable string properties and no behaviour.
 */
namespace OBVETEC.Pages
{
    public class GarantieView
    {
        public string Libelle { get; set; }
        public string DateEffet { get; set; }
        public string LibelleCourt { get; set; }

    }
}
