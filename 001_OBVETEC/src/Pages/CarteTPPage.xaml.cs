/*
 * Loads the member's tiers-payant cards from the contract REST service, sorts them and shows the
 * first card with its first beneficiary, with the page acting as its own binding context. Setting
 * the card or the detail index raises change notifications for the derived properties the XAML
 * reads, and setting the card also builds the data matrix image. Previous and next handlers move a
 * detail index through Change_CarteTP. Other handlers switch between the code and list views, send
 * the card PDF by email, or download and open it. A TimeoutApplicationException from any service
 * call logs the user out.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OBVETEC.Entites.CarteTP;
using OBVETEC.Tools;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using OBVETEC.Services;
using OBVETEC.Entites.Exceptions;
using System.IO;
using OBVETEC.Services.ViewServices;
using System.Collections.ObjectModel;
using ZXing;

namespace OBVETEC.Pages {
	public partial class CarteTPPage : ContentPage {
		public List<CarteTP> listeCarteTP { get; set; }
		/// <summary>
		/// Computed from listeCarteTP, which raises no notification itself, so the CarteTP setter
		/// raises this one after the list has been assigned.
		/// </summary>
		public bool ListViewEmpty { get { return listeCarteTP == null || listeCarteTP.Count == 0; } }
		public bool IsCarteTPIndisponible { get { return IncidentHelper.Carte_TP; } }

		private CarteTP carteTP;
		public CarteTP CarteTP {
			get {
				return carteTP;
			}
			set {
				carteTP = value;
				// Conditions and ListViewEmpty both derive from the card or the list, so bindings
				// refresh them only through these extra notifications.
				OnPropertyChanged("CarteTP");
				OnPropertyChanged("ListViewEmpty");
				OnPropertyChanged("Conditions");

				// Without a non-empty code the previous image is kept. The 200 by 200 stream comes
				// from the factory when Xamarin.Forms loads the image source.
				if (value != null && !String.IsNullOrEmpty(value.qrCode)) {
					IDataMatrixProvider bcProvider = DependencyService.Get<IDataMatrixProvider>();
					imageQrCode.Source = ImageSource.FromStream(() => bcProvider.CreateImageStream(value.qrCode, 200, 200));
				}
			}
		}
		private DetailCarteTP detailCarteTP;
		public DetailCarteTP DetailCarteTP {
			get {
				return detailCarteTP;
			}

			set {
				detailCarteTP = value;
				OnPropertyChanged("DetailCarteTP");
			}
		}

		/// <summary>
		/// -1 means that no detail is selected. The constructor sets it, and it stays -1 for a card
		/// without details.
		/// </summary>
		private int numeroDetailAyantDroit;
		public int NumeroDetailAyantDroit {
			get {
				return numeroDetailAyantDroit;
			}
			set {
				numeroDetailAyantDroit = value;
				OnPropertyChanged("NumeroDetailAyantDroit");
				OnPropertyChanged("isNotFirst");
				OnPropertyChanged("isNotLast");
			}
		}

		/// <summary>
		/// isNotFirst is false at 0 and at -1. isNotLast reads carteTP.details only when the index
		/// is not -1. For example, with 3 details, index 2 makes isNotLast false.
		/// </summary>
		public bool isNotFirst { get { return NumeroDetailAyantDroit != 0 && NumeroDetailAyantDroit != -1; } }
		public bool isNotLast { get { return NumeroDetailAyantDroit != -1 && NumeroDetailAyantDroit != carteTP.details.Count - 1; } }

		private bool showQrCode;

		/// <summary>
		/// Joins the header's closing lines with the platform newline, so ["A","B"] gives "A" and
		/// "B" on two lines. Returns an empty string when there is no card or header, or when
		/// HasLignesFinEdition is false.
		/// </summary>
		public string Conditions {
			get {
				if (carteTP != null && carteTP.entete != null && carteTP.entete.HasLignesFinEdition)
					return string.Join(Environment.NewLine, carteTP.entete.lignesFinEdition);
				return string.Empty;
			}
		}

		public bool ShowQrCode {
			get {
				return showQrCode;
			}
			set {
				showQrCode = value;
				OnPropertyChanged("ShowQrCode");
			}
		}

		public ObservableCollection<ColonneDetailCarteTP> ListViewItems { get; set; }

		public CarteTPPage() {
			//On etablit le BindingContext ici
			this.BindingContext = this;
			Title = "";
			NumeroDetailAyantDroit = -1;
			ShowQrCode = true;

			// Not awaited. It runs up to its first await before InitializeComponent, and the rest
			// resumes afterwards.
			loadDataAsync();

			// Initialisation des elements visuels
			InitializeComponent();
			// On cache le header 
			NavigationPage.SetHasNavigationBar(this, false);

            // Back opens the Shell flyout instead of popping the page.
            BackButtonBehavior backButtonBehavior = new BackButtonBehavior();
            backButtonBehavior.Command = new Xamarin.Forms.Command(() => { Shell.Current.FlyoutIsPresented = true; });

            Shell.SetBackButtonBehavior(this, backButtonBehavior);
        }

		/// <summary>
		/// Sort comparer that puts first a card whose details include the logged-in person (name
		/// and first name compared case-insensitively), when it has at least as many details as the
		/// other. Cards with null details go last. Returns 0 in every other case, two such cards
		/// included, so the order it gives is partial.
		/// </summary>
		private static int CompareCarteTPOE(CarteTP x, CarteTP y) {
			string nom = UserHelper.loggedPersonne.nom;
			string prenom = UserHelper.loggedPersonne.prenom;
			if (x.details == null) return y.details == null ? 0 : 1;
			if (y.details == null) return -1;
			bool xPersonne = false, yPersonne = false;
			foreach (DetailCarteTP d in x.details) {
				if (d.beneficiaire.nom.ToLower().Equals(nom.ToLower()) && d.beneficiaire.prenom.ToLower().Equals(prenom.ToLower())) xPersonne = true;
			}
			foreach (DetailCarteTP d in y.details) {
				if (d.beneficiaire.nom.ToLower().Equals(nom.ToLower()) && d.beneficiaire.prenom.ToLower().Equals(prenom.ToLower())) yPersonne = true;
			}
			// Example: if x holds the person with 3 details and y holds the person with 2, only x
			// is ahead, so the method returns -1. If both hold the person with equal counts, both
			// are ahead and it returns 0.
			bool xDevant = xPersonne && x.details.Count >= y.details.Count, yDevant = yPersonne && y.details.Count >= x.details.Count;
			if (xDevant && !yDevant) return -1;
			if (yDevant && !xDevant) return 1;
			return 0;
		}

		/// <summary>
		/// Puts a detail whose label contains "Adhérent" before the others. x is tested first, so a
		/// pair that both match gives -1, and a pair with neither gives 0.
		/// </summary>
		private static int CompareDetailsCarteTPOE(DetailCarteTP x, DetailCarteTP y) {
			if (x.beneficiaire.libelleBenef != null && x.beneficiaire.libelleBenef.Contains("Adhérent")) return -1;
			if (y.beneficiaire.libelleBenef != null && y.beneficiaire.libelleBenef.Contains("Adhérent")) return 1;
			return 0;
		}

		private async Task loadDataAsync() {
			this.IsBusy = true;
			try {
				IContratRestService contratRestService = DependencyService.Get<IContratRestService>();
				try {
					listeCarteTP = await contratRestService.GetCarteTPByNumAdherent(UserHelper.numAdherent);
				} catch (TimeoutApplicationException) {
					UserHelper.LogOut();
					IsBusy = false;
					return;
				}
				if (listeCarteTP != null && listeCarteTP.Count > 0) {
					listeCarteTP.Sort((x, y) => CompareCarteTPOE(x, y));
					foreach (CarteTP ctp in listeCarteTP) {
						if (ctp.details != null)
							ctp.details.Sort((x, y) => CompareDetailsCarteTPOE(x, y));
					}

					// Assigning through the property, not the field, raises the notifications and
					// builds the code image.
					CarteTP = listeCarteTP[0];
					// Shows the first beneficiary. After the detail sort this is the "Adhérent"
					// one when there is one. A card without details keeps none selected.
					if (CarteTP.details != null && CarteTP.details.Count > 0)
						Change_CarteTP(0);
				}
			} catch (Exception ex) {
				// The failure is shown, rather than the "no card" state alone.
				this.IsBusy = false;
				await DisplayAlert(AppResources.ErrorTitreMessageErreur, ex.Message, AppResources.OK);
			}
			this.IsBusy = false;
		}

		protected override void OnSizeAllocated(double width, double height) {
			base.OnSizeAllocated(width, height);

			// Android only. Each button is widened by padding its text with a space on each side
			// and forcing a layout, until it reaches GridTmp's width or its width stops changing.
			// -1 means the view has not been measured yet.
			if (Device.RuntimePlatform != Device.Android) return;

			if (GridTmp != null && GridTmp.IsVisible) {
				if (buttonDownloadTmp.Width != -1 && GridTmp.Width != -1) {
					Device.BeginInvokeOnMainThread(() => {
						double lastWidth = -1;
						// lastWidth ends the loop when padding no longer grows the button. For
						// example, widths 80, 90, 90 stop at the third check.
						while (buttonDownloadTmp.Width < GridTmp.Width && (lastWidth == -1 || lastWidth != buttonDownloadTmp.Width)) {
							lastWidth = buttonDownloadTmp.Width;
							buttonDownloadTmp.Text = " " + buttonDownloadTmp.Text + " ";
							GridTmp.ForceLayout();
						}
					});
				}
				if (buttonTmp.Width != -1 && GridTmp.Width != -1) {
					Device.BeginInvokeOnMainThread(() => {
						double lastWidth = -1;
						while (buttonTmp.Width < GridTmp.Width && (lastWidth == -1 || lastWidth != buttonTmp.Width)) {
							lastWidth = buttonTmp.Width;
							buttonTmp.Text = " " + buttonTmp.Text + " ";
							GridTmp.ForceLayout();
						}
					});
				}
			}
		}

		/// <summary>
		/// The index is set first so that isNotFirst and isNotLast update. It must be within
		/// carteTP.details, because the list indexer throws otherwise.
		/// </summary>
		public void Change_CarteTP(int nouveauNumeroAyantDroit) {
			NumeroDetailAyantDroit = nouveauNumeroAyantDroit;
			DetailCarteTP = carteTP.details[NumeroDetailAyantDroit];
			
		}

		/// <summary>
		/// No range check here. The new index is passed straight to Change_CarteTP.
		/// </summary>
		public void Click_CarteTPPrecedante(Object sender, System.EventArgs e) {
			Change_CarteTP(NumeroDetailAyantDroit - 1);
		}

		public void Click_CarteTPSuivante(Object sender, System.EventArgs e) {
			Change_CarteTP(NumeroDetailAyantDroit + 1);
		}

		/// <summary>
		/// Switches to the code view and records the page and click in analytics.
		/// </summary>
		public void Tap_Code_Button(Object sender, System.EventArgs e) {
			AnalyticsHelper.trackPage("Ma carte de tiers-payant - vue carte TP");
			AnalyticsHelper.trackEvent("melrono-ma-carte-TP", "clic", "melrono-bouton-carte-TP-view | ecran-ma-carte-TP");
			ShowQrCode = true;
		}

		/// <summary>
		/// Switches to the list view, with its own analytics labels.
		/// </summary>
		public void Tap_List_Button(Object sender, System.EventArgs e) {
			AnalyticsHelper.trackPage("Ma carte de tiers-payant - vue liste");
			AnalyticsHelper.trackEvent("melrono-ma-carte-TP", "clic", "melrono-bouton-liste-view | ecran-ma-carte-TP");
			ShowQrCode = false;
		}

		public async void Click_Back(Object sender, System.EventArgs e) {
            await Shell.Current.GoToAsync("//contrat");
        }

		/// <summary>
		/// The analytics label depends on the current view.
		/// </summary>
		public async void Click_SendMail(Object sender, EventArgs e) {
			try {
				if (ShowQrCode) {
					AnalyticsHelper.trackEvent("melrono-ma-carte-TP", "envoi", "melrono-bouton-recevoir-ma-carte-TP | ecran-ma-carte-TP");
				} else {
					AnalyticsHelper.trackEvent("melrono-ma-carte-TP", "envoi", "melrono-bouton-list-view | ecran-ma-carte-TP");
				}

				IsBusy = true;
				// Récupère l'adresse mail de l'utilisateur
				await UserHelper.chargerInformationsPersonnelles(UserHelper.loggedPersonne.bpu);
				string email = UserHelper.mailLoggedPersonne;
				bool res = false;
				// Service appelé en backOffice
				IContratRestService contratRestService = DependencyService.Get<IContratRestService>();
				// Without an email address, res stays false, so the user sees the same "card not
				// available" message as a failed send.
				if (email != null && email.Length != 0) {
					try {
						res = await contratRestService.SendCarteTiersPayantPDFAsync(UserHelper.numAdherent, UserHelper.loggedPersonne.bpu, UserHelper.loggedPersonne.id.valeur, email);
					} catch (TimeoutApplicationException) {
						UserHelper.LogOut();
						IsBusy = false;
						return;
					}
				}
				IsBusy = false;
                if (res) {
					await DisplayAlert("Succès", "Votre carte de Tiers Payant en version PDF a été envoyée sur " + email + ".", AppResources.OK);
				} else {
					await DisplayAlert("Erreur", "Carte non disponible : votre carte Tiers payant sera disponible prochainement. Nous vous invitons à revenir plus tard pour la télécharger.", AppResources.OK);
				}
			} catch (Exception exc) {
				IsBusy = false;
				await DisplayAlert("Erreur", "Une erreur s'est produite, veuillez réessayer ultérieurement.", AppResources.OK);
			}
		}

		public async void Click_Download(Object sender, EventArgs e) {
			try {
				IsBusy = true;
				IContratRestService contractRestService = DependencyService.Get<IContratRestService>();

				try {
					byte[] content = await contractRestService.GetCarteTPPDFByNumAdherent(UserHelper.numAdherent);

					// The file name depends only on the member number, so each download overwrites
					// the previous file, which is then opened through the platform launcher.
					string tmpfilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "carte_tiers_payant_" + UserHelper.numAdherent + ".pdf");
					File.WriteAllBytes(tmpfilePath, content);
					await Launcher.OpenAsync(new OpenFileRequest() {
						File = new ReadOnlyFile(tmpfilePath)
					});
				} catch (TimeoutApplicationException) {
					IsBusy = false;
					UserHelper.LogOut();
					return;
				} catch (Exception exc) {
					IsBusy = false;
					await DisplayAlert("Erreur", "Une erreur s'est produite, veuillez réessayer ultérieurement.", AppResources.OK);
				}
				IsBusy = false;
			} catch (Exception exc) {
				IsBusy = false;
				await DisplayAlert("Erreur", "Une erreur s'est produite, veuillez réessayer ultérieurement.", AppResources.OK);
			}
		}

		/// <summary>
		/// Static, so every instance of the page shares it. It names ZXing's data matrix barcode
		/// format.
		/// </summary>
		public static BarcodeFormat CurrentFormat = BarcodeFormat.DATA_MATRIX;
	}
}
