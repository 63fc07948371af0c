/*
 * Each method checks one Xamarin.Essentials permission (phone, location while in use, or camera).
 * It asks the user only when the permission is not already granted and returns the final status.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Droid.ViewServices.CheckPermission))]
namespace OBVETEC.Droid.ViewServices
{
    public class CheckPermission :OBVETEC.Services.ViewServices.ICheckPermission
    {
        public async Task<PermissionStatus> CheckAndRequestPhonePermission()
        {
            var status = await Permissions.CheckStatusAsync<Permissions.Phone>();

            // Any status other than Granted leads to a request. The returned status can still be
            // Denied if the user refuses.
            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.Phone>();
            }
            return status;
        }
        public async Task<PermissionStatus> CheckAndRequestLocationPermission()
        {
            // LocationWhenInUse covers foreground use only. Background location is not requested.
            var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
            }
            return status;
        }
        public async Task<PermissionStatus> CheckAndRequestCameraPermission()
        {
            var status = await Permissions.CheckStatusAsync<Permissions.Camera>();

            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.Camera>();
            }
            return status;
        }

    }
}
