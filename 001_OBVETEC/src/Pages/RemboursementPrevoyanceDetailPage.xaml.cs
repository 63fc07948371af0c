/*
 * Shows the details of one disbursement chosen from the member's full list, and lets the user step
 * to the previous or next one. Navigation sets the idDecaissement query value, which fetches every
 * disbursement for UserHelper.NumAdherent and finds the index of the matching one. Change_Decompte
 * then stores that index, raises change notifications for the navigation flags, and copies the
 * selected item's indemnity details into ListViewItems. The chevron handlers move the index by
 * one, and the back handler returns to the reimbursements route.
 */
using System;
using System.Collections.ObjectModel;
using OBVETEC.Control;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Entites.Sinistre;
using OBVETEC.Services;
using OBVETEC.Tools;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [QueryProperty(nameof(IdDecaissement), "idDecaissement")]
    public partial class RemboursementPrevoyanceDetailPage : ContentPage
    {
        public ObservableCollection<Decaissement> Decaissements { get; set; }
        public ObservableCollection<DetailIndemnisation> ListViewItems { get; set; }
        public Decaissement Decaissement { get; set; }
        public int NumeroLigneRemboursement { get; set; }

        /// <summary>
        /// Has only a setter, so Shell's query assignment starts the async load without waiting for
        /// it, and the value itself is never stored.
        /// </summary>
        public string IdDecaissement
        {
            set{
                ChargeDecaissementFromIdDecaissement(value);
            }
        }

        /// <summary>
        /// Recomputed on each read, so Change_Decompte raises its change notification by name
        /// whenever the index moves.
        /// </summary>
        public bool isNotFirst
        {
            get
            {
                if(NumeroLigneRemboursement != 0 )
                {
                    return true;
                }
                return false;
            }
        }

        public bool isNotLast
        {
            get
            {
                // With no disbursements loaded there is no next one, even at index 0.
                if(Decaissements == null || Decaissements.Count == 0)
                {
                    return false;
                }

                // True for every index except the last, e.g. Count 3 and index 2 gives false,
                // index 1 gives true.
                if(NumeroLigneRemboursement != Decaissements.Count-1 )
                {
                    return true;
                }
                return false;
            }
        }

        public RemboursementPrevoyanceDetailPage()
        {
            // The page is its own binding source, and ListViewItems is created before
            // InitializeComponent so bindings resolve to a live collection.
            BindingContext = this;
            Title = "";
            ListViewItems = new ObservableCollection<DetailIndemnisation>();
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // The Shell back button opens the flyout menu instead of popping the page.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() =>
                {
                Shell.Current.FlyoutIsPresented = true;
                })
            });

        }

        private async void ChargeDecaissementFromIdDecaissement(string idDecaissement)
        {
            try
            {
                var listDecaissements = await DependencyService.Get<ISinistreRestService>().GetDecaissementsAsync(UserHelper.NumAdherent);
                ObservableCollection<Decaissement> oListDecaissements = new ObservableCollection<Decaissement>();
                int compteur = 0;
                // Stays 0 when no id matches, so the first disbursement is shown. If several
                // match, the last one wins.
                int  nouveauNumeroDecaissement = 0;
                foreach (Decaissement dec in listDecaissements)
                {
                    oListDecaissements.Add(dec);
                    if(dec.idDecaissement.Equals(idDecaissement))
                    {
                        nouveauNumeroDecaissement = compteur;
                    }
                    compteur++;
                }
                Change_Decompte(oListDecaissements, nouveauNumeroDecaissement);
            }
            catch (TimeoutApplicationException)
            {
                // A timeout ends the session instead of showing an alert.
                UserHelper.LogOut();
            }
            catch (Exception e)
            {
                await DisplayAlert(AppResources.ErrorTitreMessageErreur, e.Message, AppResources.OK);
            }

        }

        public void Change_Decompte(ObservableCollection<Decaissement> list, int nouveauNumeroLigneRemboursement)
        {
            Decaissements = list;
            Change_Decompte(nouveauNumeroLigneRemboursement);
        }

        /// <summary>
        /// The index and both flags are updated first, then the detail list is cleared and
        /// refilled. Refilling keeps the same collection instance the view is bound to.
        /// </summary>
        public void Change_Decompte( int nouveauNumeroLigneRemboursement)
        {

            NumeroLigneRemboursement = nouveauNumeroLigneRemboursement;
            OnPropertyChanged("isNotFirst");
            OnPropertyChanged("isNotLast");
            // On an empty list only the index and flags change, and Decaissement and ListViewItems
            // keep their previous contents.
            if(Decaissements.Count!=0)
            {
                Decaissement = Decaissements[nouveauNumeroLigneRemboursement];

                ListViewItems.Clear();
                if (Decaissement.detailsIndemnisation != null)
                {
                    foreach (DetailIndemnisation item in Decaissement.detailsIndemnisation)
                    {
                        ListViewItems.Add(item);
                    }
                }
                OnPropertyChanged("Decaissement");
            }

        }

        public void Click_RemboursementPrecedant(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mes-remboursements", "clic", "melrono-chevron-gauche-remboursements | ecran-mes-remboursements");
            // Steps back one entry, e.g. index 2 shows entry 1 and isNotFirst stays true.
            Change_Decompte(NumeroLigneRemboursement - 1);
        }

        public void Click_RemboursementSuivant(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mes-remboursements", "clic", "melrono-chevron-droit-remboursements | ecran-mes-remboursements");
            Change_Decompte(NumeroLigneRemboursement + 1);
        }

        public async void Click_Back(object sender, EventArgs e)
        {
            // Uses an absolute route whose getActiverMode query selects the prevoyance mode on the
            // target page.
            await Shell.Current.GoToAsync("//remboursement?getActiverMode=prevoyance");
        }
    }
}
