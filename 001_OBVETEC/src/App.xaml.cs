/*
 * Sets up the Xamarin.Forms app: builds the shell, sends it to the "login" route, and starts App
 * Center analytics and crash reporting on start. OnSleep stores a timestamp that OnResume reads
 * once, logging the user out after more than 15 minutes in the background.
 */
using System;
using OBVETEC.Tools;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace OBVETEC
{
    public partial class App : Xamarin.Forms.Application
    {
        #region Fields

        private static readonly int MAX_INACTIVITY_IN_MINUTES = 15;

        /// <summary>
        /// Null means no sleep is pending, so a resume without a prior sleep skips the inactivity
        /// check.
        /// </summary>
        private DateTime? SleepTime = null;

        #endregion

        #region Constructors

        public App()
        {
            InitializeComponent();

            // Désactive le zoom automatique de l'UI sur iOS
            Xamarin.Forms.Application.Current.On<iOS>().SetEnableAccessibilityScalingForNamedFontSizes(false);

            MainPage = new AppShell();
            Shell.Current.GoToAsync("login");
        }
        #endregion

        #region Override Methods
        protected override void OnStart()
        {
            AppCenter.Start(
                "ios=<IOS_APP_SECRET>;" +
                "android=<ANDROID_APP_SECRET>",
                typeof(Analytics),
                typeof(Crashes));
        }

        protected override void OnSleep()
        {
            SleepTime = DateTime.Now;
        }

        protected override void OnResume()
        {
            if (SleepTime == null)
                return;

            var sleepTime = SleepTime.Value;
            SleepTime = null;

            // Slept at 10:00 gives a deadline of 10:15, so resuming at 10:16 logs out if contracts
            // are loaded and log-out is not disabled.
            var lastCloseTime = sleepTime.AddMinutes(MAX_INACTIVITY_IN_MINUTES);
            if (UserHelper.Contrats != null && !UserHelper.DisableLogOut && DateTime.Now > lastCloseTime)
                UserHelper.LogOut();

            // The log-out exemption covers a single resume and is cleared after each check.
            UserHelper.DisableLogOut = false;
            // Subscribers hear "OnResume" with an empty string only after the log-out check has
            // run.
            MessagingCenter.Send<object, string>(this, "OnResume", string.Empty);
        }
        #endregion

    }
}
