using OBVETEC.Control;
using OBVETEC.Entities;
using OBVETEC.Interface;
using OBVETEC.Services.Api;
using OBVETEC.Services.ViewServices;
using OBVETEC.Tools;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    public partial class ContratPage : ContentPage
    {
		/// <summary>
		/// A suspended user sees an alert and the method returns before the analytics event and
		/// navigation, so no card view is recorded for them.
		/// </summary>
		public async void OnTapVoirECarteTiersPayantAsync(object sender, EventArgs e)
		{
			//On vérifie que l'utilisateur ne soit pas suspendu
			if (UserHelper.isSuspendu)
			{
                // Reuses one TranslateExtension for both keys; each Text must be set before its
                // ProvideValue call.
                TranslateExtension _transla = new TranslateExtension();
                _transla.Text = "ContratPageProblemeDroitCarteTPEntete";
                string _TitleSuspendu = _transla.ProvideValue(null).ToString();
                _transla.Text = "ContratPageProblemeDroitCarteTPContenu";
                string _MessageSuspendu = _transla.ProvideValue(null).ToString();
				await DisplayAlert(_TitleSuspendu,
								   _MessageSuspendu, 
								   AppResources.OK);
				return;
			}
			AnalyticsHelper.trackEvent("melrono-mon-contrat", "clic", "melrono-bouton-afficher-ma-ecarte-TP | ecran-mon-contrat");
			await Shell.Current.GoToAsync("carte_tp");
		}

		public async void OnTapAmeliFr(object sender, EventArgs e)
		{
			await Launcher.OpenAsync(new Uri("http://www.ameli.fr"));
		}

		/// <summary>
		/// Runs only when phone permission comes back Granted; any other status ends the handler
		/// silently, with no alert and no event.
		/// </summary>
		public async void OnTapCallCpam(object sender, EventArgs e)
		{
			var ck = await DependencyService.Get<ICheckPermission>().CheckAndRequestPhonePermission();
			if (ck.Equals(PermissionStatus.Granted))
			{
				if (await DisplayAlert(AppResources.TitleAlertMessageCallCPAM, AppResources.MessageAlertCallCPAM, AppResources.Oui, AppResources.Non))
				{
						try
						{
							AnalyticsHelper.trackEvent("melrono-mon-contrat", "appel", "melrono-bouton-telephone | ecran-mon-contrat");
							PhoneDialer.Open(this.NumeroAppelMutuelle);
						}
						catch (Exception)
						{
							// Other error has occurred.
						}
				}
			}
		}

		public async void Click_Back(object sender, EventArgs e)
		{
			await Shell.Current.GoToAsync("//accueil");
		}

		/// <summary>
		/// Back press is routed to the home route and consumed by returning true, so the default
		/// pop never runs; the navigation task is not awaited.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			Shell.Current.GoToAsync("//accueil");
			return true;
		}

		void PickerBeneficiaire_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// Reloads the lists for the new beneficiary, then always shows the health tab first.
			this.AlimenterListGarantiesBeneficiaireSelectionne();
			this.ModeSante = true;
			this.ModePrevoyance = false;
			this.AfficherGaranties(this.GarantiesSante);
            //Envoi analytics
            String _beneficiaireAnalytics = this.pickerAyantDroit.SelectedItem.ToString();
            // Spaces in the beneficiary name become hyphens and the text is lowercased, so "Jean
            // Dupont" gives "melrono-liste-deroulante-domaine-jean-dupont".
            AnalyticsHelper.trackEvent("melrono-mon-contrat", "clic", "melrono-liste-deroulante-domaine-"+ _beneficiaireAnalytics.ToLower().Replace(" ","-") + " | ecran-mon-contrat");
		}

		/// <summary>
		/// Clears the grid before anything else so an empty list leaves no rows from the previous
		/// beneficiary.
		/// </summary>
		private void AfficherGaranties(List<GarantieView> garanties)
		{
			this.GridGaranties.Children.Clear();
			this.GarantiesVide = false;

			if(garanties.Count == 0)
			{
				this.GarantiesVide = true;
				return;
			}

			// Row index: column 0 holds the optional logo, column 1 the label, column 2 the
			// effective date.
			int i = 0;
			foreach(GarantieView garantie in garanties)
			{
				Label labelLibelle = new Label()
				{
					Text = "- "+garantie.Libelle,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Start,
					TextColor = Color.FromHex("#4E2583"),
					Margin = 0
				};

				Label labelDate = new Label()
				{
					Text = garantie.DateEffet,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.End,
					TextColor = Color.FromHex("#4E2583"),
					Margin = 0
				};

				if (garantie.LibelleCourt.Equals("DSMAI"))
				{
					Image img = new Image { 
						Source = "logo_smaid.png",
						HeightRequest = 25,
						Margin = 0
					};
                    GridGaranties.Children.Add(img, 0, i);
				}

				this.GridGaranties.Children.Add(labelLibelle, 1, i);
				this.GridGaranties.Children.Add(labelDate, 2, i);

				i = i+1;
			}

		}
	}
}
