namespace OBVETEC.Services
{
    /// <summary>
    /// Informations sur l'application installée.
    /// </summary>
    public interface IInfoService
    {
        /// <summary>
        /// Version de l'application (versionName), par exemple "3.1.0".
        /// </summary>
        string AppVersionSimpleName { get; }
    }
}
