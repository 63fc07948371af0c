namespace OBVETEC.Services
{
    /// <summary>
    /// Méthodes propres à la plateforme.
    /// </summary>
    public interface INativeMethods
    {
        /// <summary>
        /// Supprime le fichier PDF écrit pour afficher un relevé mensuel.
        /// </summary>
        void RemoveFileReleveMensuel();
    }
}
