namespace OBVETEC.Tools
{
    public static class PageHelper
    {
        /// <summary>
        /// Nombre de remboursements chargés à chaque page de la liste.
        /// </summary>
        public static int NumberElementPerPage = 10;
    }
}
