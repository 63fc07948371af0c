using Android.App;
using Android.Content;
using Android.OS;
using OBVETEC.Droid.ViewServices;
using Xamarin.Forms.Platform.Android;

namespace OBVETEC.Droid
{
    /// <summary>
    /// Le point d'entrée Android : initialise Essentials et Xamarin.Forms puis lance l'application.
    /// </summary>
    public class MainActivity : FormsAppCompatActivity
    {
        public const int TakeImageId = 1000;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }

        /// <summary>
        /// Le résultat de l'appareil photo revient ici et termine la prise de vue en cours.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            CameraProvider.OnResult(requestCode, resultCode);
        }

        /// <summary>
        /// Les réponses aux demandes d'autorisation passent à Xamarin.Essentials, qui termine la
        /// demande en cours.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
