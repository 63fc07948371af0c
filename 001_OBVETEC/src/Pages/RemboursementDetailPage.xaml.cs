/*
 * Shows the medical acts of one health reimbursement statement, lets the user step to the previous
 * or next statement, and emails that statement as a PDF. A statement index comes either from the
 * constructor or from the Shell query property, which calls Change_Decompte. Change_Decompte
 * fetches the statement at that index through the REST service, replaces DecompteSante and refills
 * ListViewItems through loadData. The isNotFirst and isNotLast flags are derived from
 * NumeroLigneRemboursement and are re-raised on each change. A timeout from the service logs the
 * user out.
 */
using System;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Forms.Xaml;
namespace OBVETEC.Pages
{
	[QueryProperty("GetNumeroLigneRemboursement", "getNumeroLigneRemboursement")]
	public partial class RemboursementDetailPage : ContentPage
	{
		public ObservableCollection<OBVETEC.Entites.Decompte.ActeMedical> ListViewItems { get; set; }
		public OBVETEC.Entites.Decompte.DecompteSante DecompteSante { get; set; }
		/// <summary>
		/// Shell query setter: a value of "3" triggers Change_Decompte(3), and a non-numeric value
		/// makes int.Parse throw.
		/// </summary>
		public string GetNumeroLigneRemboursement { set { Change_Decompte(int.Parse(value)); } }
		public int NumeroLigneRemboursement { get; set; }

		public bool isNotFirst { get { return (NumeroLigneRemboursement != 0) ; } }
		/// <summary>
		/// With NbRemboursements at 5, index 4 is the last one, so this returns false there.
		/// </summary>
		public bool isNotLast { get { return (NumeroLigneRemboursement != OBVETEC.Tools.UserHelper.NbRemboursements - 1); } }

		public bool Remboursement_Telecharger_Releve { get { return OBVETEC.Tools.PermissionHelper.Remboursement_Telecharger_Releve; } }

		public RemboursementDetailPage(OBVETEC.Entites.Decompte.DecompteSante decompteSante, int numeroLigneRemboursement)
		{
            BindingContext = this;
			Title = "";
			
			this.NumeroLigneRemboursement = numeroLigneRemboursement;

			ListViewItems = new ObservableCollection<OBVETEC.Entites.Decompte.ActeMedical>();

			this.DecompteSante = decompteSante;

			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
			// The back button opens the Shell flyout rather than popping the page.
			this.SetValue(Shell.BackButtonBehaviorProperty,
				new BackButtonBehavior()
				{
					Command = new Xamarin.Forms.Command(() =>
					{
						Shell.Current.FlyoutIsPresented = true;
					})
				});

			// The statement passed in is shown directly, with no fetch.
			this.loadData(decompteSante);
		}

		/// <summary>
		/// Used by Shell navigation: DecompteSante stays null until the query property sets an
		/// index and the fetch completes.
		/// </summary>
		public RemboursementDetailPage()
		{
            BindingContext = this;
			Title = "";
			
			this.ListViewItems = new ObservableCollection<OBVETEC.Entites.Decompte.ActeMedical>();

			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
			this.SetValue(Shell.BackButtonBehaviorProperty,
				new BackButtonBehavior()
				{
					Command = new Xamarin.Forms.Command(() =>
					{
						Shell.Current.FlyoutIsPresented = true;
					})
				});
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			if (Device.RuntimePlatform == Device.Android)
			{
				if (GridTmp != null && GridTmp.IsVisible)
				{
					// A width of -1 means the view has not been laid out yet.
					if (buttonTmp.Width != -1 && GridTmp.Width != -1)
					{
						Device.BeginInvokeOnMainThread(() => {
							double oldWidth = -1;
							// Pads the button text with one space on each side until the button is
							// as wide as the grid. The loop also stops once a pass leaves the
							// width unchanged, so it ends even if the button cannot grow any
							// further.
							while (buttonTmp.Width < GridTmp.Width && (oldWidth == -1 || oldWidth != buttonTmp.Width))
							{
								oldWidth = buttonTmp.Width;
								string text = " " + buttonTmp.Text + " ";
								buttonTmp.Text = text;
								GridTmp.ForceLayout();
							}
						});

					}
				}
			}
		}

		private void loadData(OBVETEC.Entites.Decompte.DecompteSante decompteSante)
		{
			IsBusy = true;

			// Clearing first keeps the list limited to the acts of a single statement.
			this.ListViewItems.Clear();

			foreach (OBVETEC.Entites.Decompte.ActeMedical acteMedical in decompteSante.actesMedicaux)
			{
				this.ListViewItems.Add(acteMedical);
			}

			IsBusy = false;
		}

		public async void Change_Decompte(int nouveauNumeroLigneRemboursement)
		{
			NumeroLigneRemboursement = nouveauNumeroLigneRemboursement;

			// Raised before the fetch, so the chevrons reflect the new index at once, even while
			// the request is pending.
			OnPropertyChanged("isNotFirst");
			OnPropertyChanged("isNotLast");

			OBVETEC.Services.IDecompteRestService restService = DependencyService.Get<OBVETEC.Services.IDecompteRestService>();

			List<OBVETEC.Entites.Decompte.DecompteSante> list = null;

			try
			{
				// Passes n and n + 1 as bounds, and only the first returned statement is used.
				list = await restService.RefreshDataDecomptesAsync(this.NumeroLigneRemboursement, this.NumeroLigneRemboursement + 1);
			}
			catch(Entites.Exceptions.TimeoutApplicationException)
			{
				Tools.UserHelper.LogOut();
				return;
			}

			// A later chevron tap has moved on: its own fetch shows its statement.
			if (this.NumeroLigneRemboursement != nouveauNumeroLigneRemboursement)
			{
				return;
			}

			// On an empty result, the previous statement and its acts stay on screen while the
			// index has already moved.
			if (list.Count != 0)
			{
				this.DecompteSante = list[0];
				this.OnPropertyChanged("DecompteSante");
				this.loadData(this.DecompteSante);
			}
		}

		public void Click_RemboursementPrecedant(object sender, EventArgs e)
		{
			Tools.AnalyticsHelper.trackEvent("melrono-mes-remboursements", "clic", "melrono-chevron-gauche-remboursements | ecran-mes-remboursements");
			this.Change_Decompte(this.NumeroLigneRemboursement - 1);
		}

		public void Click_RemboursementSuivant(object sender, EventArgs e)
		{
			Tools.AnalyticsHelper.trackEvent("melrono-mes-remboursements", "clic", "melrono-chevron-droit-remboursements | ecran-mes-remboursements");
			this.Change_Decompte(this.NumeroLigneRemboursement + 1);
		}

		public async void Click_Back(object sender, EventArgs e)
		{
			await Shell.Current.GoToAsync("//remboursement?getActiverMode=sante");
		}

		public async void Click_SendMail(object sender, EventArgs e)
		{
			IsBusy = true;
			Tools.AnalyticsHelper.trackEvent("melrono-mes-remboursements", "envoi", "melrono-bouton-recevoir-decompte | ecran-mes-remboursements");
			// Reloads personal information so that mailLoggedPersonne holds the current address.
			await Tools.UserHelper.chargerInformationsPersonnelles(Tools.UserHelper.loggedPersonne.bpu);
			string email = Tools.UserHelper.mailLoggedPersonne;
			OBVETEC.Services.IDecompteRestService restService = DependencyService.Get<OBVETEC.Services.IDecompteRestService>();
			bool result = false;
			// With no address, result stays false and the error alert is shown.
			if (email != null && email.Length != 0)
			{
				try
				{
					result = await restService.SendRelevePDFAsync(Tools.UserHelper.numAdherent,
						OBVETEC.Tools.UserHelper.Contrat.numContrat,
						Tools.UserHelper.loggedPersonne.bpu,
						Tools.UserHelper.loggedPersonne.id.valeur,
						DateTime.Now,
						DateTime.Now,
						DecompteSante.numFacture,
						email
						);
				}
				catch(Entites.Exceptions.TimeoutApplicationException)
				{
					Tools.UserHelper.LogOut();
					// Busy is reset here because the return skips the reset below.
					IsBusy = false;
					return;
				}
			}
			IsBusy = false;

			// Any false result, whether from the service or from a missing address, shows the same
			// generic error.
			if (result == true)
			{
				await DisplayAlert("Succès", "Votre décompte a été envoyé sur " + email + ".", AppResources.OK);
			}
			else
			{
				await DisplayAlert("Erreur", "Une erreur s'est produite, veuillez réessayer ultérieurement.", AppResources.OK);
			}
		}
    }
}
