using System.Threading.Tasks;
using Xamarin.Essentials;

namespace OBVETEC.Services.ViewServices
{
    /// <summary>
    /// Vérifie une autorisation et la demande si elle n'est pas accordée ; renvoie l'état final.
    /// </summary>
    public interface ICheckPermission
    {
        Task<PermissionStatus> CheckAndRequestPhonePermission();
        Task<PermissionStatus> CheckAndRequestLocationPermission();
        Task<PermissionStatus> CheckAndRequestCameraPermission();
    }
}
