using System.IO;

namespace OBVETEC.Services.ViewServices
{
    /// <summary>
    /// Image PNG du code Data Matrix d'un texte.
    /// </summary>
    public interface IDataMatrixProvider
    {
        Stream CreateImageStream(string text, int width = 200, int height = 200);
    }
}
