using OBVETEC.Entites;
using System.Threading.Tasks;

namespace OBVETEC.Services.ViewServices
{
    /// <summary>
    /// Prise de photo par l'appareil (implémentée par la partie Android).
    /// </summary>
    public interface ICameraProvider
    {
        Task<CameraResult> TakePictureAsync(string appName);
    }
}
