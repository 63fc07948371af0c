/*
 * Shows a person's monthly reimbursement totals for a selected half year and lets them open or
 * email each month's statement. Each time the page appears, LoadData builds six half-year labels
 * ending with the current half year and selects one. The picker's selection then flows through
 * Periode_Changed, which turns the label into two ddMMyyyy strings. PopulateList takes those
 * strings, fetches the claims for the range and sums them per month, filling the list and the
 * formatted period total. Row taps pass the list and selected period to the PDF viewer, or request
 * an emailed statement for that row's calendar month.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using OBVETEC.Services;
using OBVETEC;
using OBVETEC.Entites.Decompte;
using OBVETEC.Tools;
using OBVETEC.Entites;
using OBVETEC.Control;
using OBVETEC.Entites.Exceptions;

namespace OBVETEC.Pages
{
    [QueryProperty(nameof(GetSelectedPeriode), "getSelectedPeriode")]
    public partial class RemboursementRelevesMensuels : ContentPage
    {
        ObservableCollection<ReleveMensuel> _listViewItems = null;
        List<string> _listPeriode = null;
        string _selectedPeriode = null;
        private FormattedString customFormattedStringTotalPeriode;
        private string montantTotalPeriode;
        bool switchColor;

        public ObservableCollection<ReleveMensuel> ListViewItems
        {
            get { return _listViewItems; }
            set
            {
                _listViewItems = value;
                OnPropertyChanged(nameof(ListViewItems));
            }
        }

        public static ObservableCollection<ReleveMensuel> ToObservableCollection(List<ReleveMensuel> releveMensuelList)
        {
            return new ObservableCollection<ReleveMensuel>(releveMensuelList);
        }

        public int PeriodesSelectedIndex
        {
            get => pickerPeriodes.SelectedIndex;
            set => pickerPeriodes.SelectedIndex = value;
        }

        public List<string> ListPeriode
        {
            get { return _listPeriode; }
            set
            {
                _listPeriode = value;
                OnPropertyChanged(nameof(ListPeriode));
            }
        }

        public string SelectedPeriode
        {
            get { return _selectedPeriode; }
            set
            {
                _selectedPeriode = value;
                OnPropertyChanged(nameof(SelectedPeriode));
            }
        }

        /// <summary>
        /// Receives the period through Shell navigation. The value is expected in the picker's
        /// label format. "%20" is turned back into spaces so the label can match a picker item, and
        /// a null value leaves the current selection as it is.
        /// </summary>
        public string GetSelectedPeriode
        {
            set
            {
                if(value != null)
                {
                    SelectedPeriode = value.Replace("%20", " ");
                }
            }
        }

        /// <summary>
        /// Read from PermissionHelper on every access, so the binding shows the current permission
        /// state.
        /// </summary>
        public bool Remboursements_Telecharger_Releve_Mensuel => PermissionHelper.Remboursements_Telecharger_Releve_Mensuel;
        public RemboursementRelevesMensuels()
        {
            // The binding context is set before InitializeComponent so the XAML bindings resolve
            // against this page's properties from the start. ListViewItems is created here so
            // PopulateList can clear it before the first load has finished.
            BindingContext = this;
            Title = "";
            ListViewItems = new ObservableCollection<ReleveMensuel>();
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // The back button opens the flyout menu instead of going back a page.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() =>
                {
                    Shell.Current.FlyoutIsPresented = true;
                })
            });
            IsBusy = false;
        }

        /// <summary>
        /// Needs MontantTotalPeriode to be set first. It builds a two-part label: the resource
        /// text, then the total formatted by NumberHelper with " €" appended.
        /// </summary>
        public void CustomFormatted()
        {
            CustomFormattedStringTotalPeriode = new FormattedString
            {
                Spans =
                {
                    new Span {
                        Text = AppResources.ReleveMensuelTotalPeriode,
                            FontAttributes = FontAttributes.None
                            },

                    new Span {
                        Text =NumberHelper.FormatMontant(MontantTotalPeriode.ToString())+ " €",
                            FontAttributes = FontAttributes.None
                            }
                }
            };
        }
        public FormattedString CustomFormattedStringTotalPeriode
        {
            get { return customFormattedStringTotalPeriode; }
            set
            {
                customFormattedStringTotalPeriode = value;
                OnPropertyChanged(nameof(CustomFormattedStringTotalPeriode));
            }
        }

        public string MontantTotalPeriode
        {
            get { return montantTotalPeriode; }
            set
            {
                montantTotalPeriode = value;
                OnPropertyChanged(nameof(MontantTotalPeriode));
            }
        }

        /// <summary>
        /// The periods are rebuilt on every appearance, so the list always follows the current
        /// date.
        /// </summary>
        protected override void OnAppearing()
        {
            LoadData();
            base.OnAppearing();
        }

        private void LoadData()
        {
            IsBusy = true;
            int limitOldestDate = 6;
            // Half-year index: 1 means the half starting in July, 0 means the half starting in
            // January.
            int month = (DateTime.Now.Month > 6) ? 1 : 0;
            int year = DateTime.Now.Year;
            List<string> dates = new List<string>();
            // The loop runs six times, from the current half year backwards, and puts each label
            // at positions 0 to 5, newest first. For example, in March 2024 the first label is "Du
            // 01/01/2024 au 30/06/2024", then month becomes -1, so it wraps to 1 and year to 2023,
            // giving "Du 01/07/2023 au 31/12/2023".
            for (int period = limitOldestDate; period > 0; period--)
            {
                DateTime dateDebut = new DateTime(year, month == 0 ? 1 : 7, 1);
                DateTime dateFin = dateDebut;
                // The end date is six months after the start, minus one day, which gives 30/06 or
                // 31/12.
                dateFin = dateFin.AddMonths(6);
                dateFin = dateFin.AddDays(-1);
                dates.Insert(limitOldestDate - period, "Du " + string.Format("{0:00}/{1:00}/{2}", dateDebut.Day, dateDebut.Month, dateDebut.Year) + " au " + string.Format("{0:00}/{1:00}/{2}", dateFin.Day, dateFin.Month, dateFin.Year)
                        );

                month--;
                if (month < 0)
                {
                    month = 1;
                    year--;
                }
            }
            // Replacing the picker's items clears its selection, which the two-way binding writes
            // back as null: a period passed in through the query property is kept. Otherwise the
            // newest half year is selected.
            string periodeRecue = SelectedPeriode;
            ListPeriode = dates;
            SelectedPeriode = periodeRecue;
            if (SelectedPeriode == null)
            {
                SelectedPeriode = ListPeriode[0];
            }
            IsBusy = false;
            // The picker is read directly, so null sender and event arguments are enough to load
            // the selected period.
            Periode_Changed(null, null);
        }

        /// <summary>
        /// Alternates row backgrounds between two greys. A cell that already has either grey is
        /// left as it is, so a row that appears again keeps its colour. switchColor is never reset,
        /// so the alternation carries on across reloads of the list.
        /// </summary>
        public void Cell_OnAppearing(object sender, EventArgs e)
        {
            Xamarin.Forms.ViewCell vc = (Xamarin.Forms.ViewCell)sender;
            if (vc.View != null)
            {
                if (!vc.View.BackgroundColor.Equals(Color.FromHex("#E3E3E3")))
                {
                    if (!vc.View.BackgroundColor.Equals(Color.FromHex("#EEEEEE")))
                    {
                        if (switchColor)
                        {
                            switchColor = false;
                            vc.View.BackgroundColor = Color.FromHex("#EEEEEE");
                        }
                        else
                        {
                            switchColor = true;
                            vc.View.BackgroundColor = Color.FromHex("#E3E3E3");
                        }
                    }
                }
            }
        }

        public void Periode_Changed(object sender, EventArgs e)
        {
            // Replacing the list of periods raises the event with nothing selected.
            if (pickerPeriodes.SelectedIndex == -1 && pickerPeriodes.SelectedItem == null) return;
            IsBusy = true;
            String selectedPeriodString = "";
            if (pickerPeriodes.SelectedIndex != -1)
            {
                // The label is taken from the picker's items by index when possible, and from
                // SelectedItem otherwise.
                selectedPeriodString = pickerPeriodes.Items[pickerPeriodes.SelectedIndex];
            }
            else {
                selectedPeriodString = Convert.ToString(pickerPeriodes.SelectedItem);
            }


            // Every non-digit is removed, so "Du 01/07/2023 au 31/12/2023" becomes
            // "0107202331122023". The first eight digits, "01072023", are the start and the next
            // eight, "31122023", are the end, both in ddMMyyyy.
            Regex rgx = new Regex("[^\\d]");
            selectedPeriodString = rgx.Replace(selectedPeriodString, "");
            String selectedPeriodStringStart = selectedPeriodString.Substring(0, 8);
            String selectedPeriodStringEnd = selectedPeriodString.Substring(8, 8);
            AnalyticsHelper
                    .trackEvent("melrono-mes-releves-mensuel", "clic", "melrono-liste-deroulante-date-"+
                    selectedPeriodStringStart.ToLower().Replace(" ", "-") + "-" + selectedPeriodStringEnd.ToLower().Replace(" ", "-") + "  | ecran-mes-releves-mensuels");
            PopulateList(selectedPeriodStringStart, selectedPeriodStringEnd);
            IsBusy = false;
        }


        /// <summary>
        /// Any failure inside the outer try, such as a malformed date string or an unparsable
        /// amount, ends in an alert that shows the exception message.
        /// </summary>
        public async void PopulateList(string dateStart, string dateEnd)
        {
            try
            {
                // Splits the ddMMyyyy strings: characters 4 to 7 are the year, 2 to 3 the month,
                // and 0 to 1 the day.
                DateTime dateDeb = new DateTime(int.Parse(dateStart.Substring(4, 4)), int.Parse(dateStart.Substring(2, 2)), int.Parse(dateStart.Substring(0, 2)));
                DateTime dateFin = new DateTime(int.Parse(dateEnd.Substring(4, 4)), int.Parse(dateEnd.Substring(2, 2)), int.Parse(dateEnd.Substring(0, 2)));


                IDecompteRestService decompteRestService = DependencyService.Get<IDecompteRestService>();

                List<DecompteSante> listDecomptes = new List<DecompteSante>();
                try
                {
                    listDecomptes = await decompteRestService.RefreshDataDecomptebyDateAsync(dateDeb, dateFin);
                }
                catch (TimeoutApplicationException)
                {
                    UserHelper.LogOut();
                    return;
                }


                ListViewItems.Clear();
                List<ReleveMensuel> rmList = new List<ReleveMensuel>();


                CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");
                // One row is made per month of the range, for example July to December. Each row
                // uses the end date's year, which matches the start year because every period lies
                // within one calendar year. Month names come from the French culture, for example
                // "juillet 2023".
                for (int month = dateDeb.Month; month <= dateFin.Month; month++)
                {
                    ReleveMensuel r = new ReleveMensuel();
                    r.Periode = culture.DateTimeFormat.GetMonthName(month) + " " + dateFin.Year.ToString();

                    r.Mois = month;
                    r.Annee = dateFin.Year;
                    rmList.Add(r);
                }
                decimal totalPeriode = 0;
                if (listDecomptes == null)
                {
                    // When there is no claim list, every month shows "--".
                    foreach (ReleveMensuel relMen in rmList)
                    {
                        relMen.MontantEuro = "--";
                    }

                    MontantTotalPeriode = "0";
                }
                else
                {
                    foreach (ReleveMensuel relMen in rmList)
                    {
                        // Claims are matched to rows by month number only. Amounts are parsed with
                        // decimal.Parse under the current culture and summed. A month whose sum is
                        // zero shows "--", and the running total still adds it.
                        var query = from c in listDecomptes
                                    where DateHelper.getDateTime(c.dateDecompte).Month == relMen.Mois
                                    select decimal.Parse(c.MontantTotalRemboursementRCFormat);
                        decimal res = query.Sum();

                        relMen.MontantEuro = (res != 0) ? res.ToString() : "--";
                        totalPeriode += res;
                    }
                }

                // The total must be set before CustomFormatted, which reads it to build the label.
                MontantTotalPeriode = totalPeriode.ToString();
                CustomFormatted();



                // The list property is replaced with a new collection, not filled in place, so the
                // view is notified with the complete list.
                ListViewItems = ToObservableCollection(rmList);
            }
            catch(Exception ex)
            {
                await DisplayAlert(AppResources.ErrorTitreMessageErreur, ex.Message, AppResources.OK);
            }
        }
        public async void Click_Back(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//remboursement");
        }
        public async void Click_PdfViewer(object sender, EventArgs e)
        {

            // Ignores taps whose sender is not a view bound to a ReleveMensuel.
            if (!(sender is View view))
            {
                return;
            }

            if (!(view.BindingContext is ReleveMensuel releveMensuel))
            {
                return;
            }

            // numLigne counts the rows before the tapped one whose NoRemboursement is true. Rows
            // after the tapped one are not counted.
            int numLigne = 0;
            foreach (ReleveMensuel relMen in ListViewItems)
            {
                if (relMen.Equals(releveMensuel))
                {
                    break;
                }

                if (relMen.NoRemboursement == true)
                {
                    numLigne++;
                }
            }
            AnalyticsHelper.trackEvent("melrono-mes-releves-mensuel", "clic", "melrono-picto-PDF | ecran-mes-releves-mensuels");
            // The shared model takes the whole list, that count and the current period before
            // navigation, so the viewer can read them.
            PdfViewerPageModel pdfModel = PdfViewerPageModel.SharedModel();
            pdfModel.ListViewItems = ListViewItems;
            pdfModel.numLigne = numLigne;
            pdfModel.ParentSelectedPeriode = SelectedPeriode;
            await Shell.Current.GoToAsync("pdf_viewer?getChangePeriode=ok");
        }

        public async void Click_SendMail(object sender, EventArgs e)
        {

            AnalyticsHelper.trackEvent("melrono-mes-releves-mensuel", "envoi", "melrono-picto-email | ecran-mes-releves-mensuels");

            IsBusy = true;

            ReleveMensuel releveMensuel = (ReleveMensuel)((Image)sender).BindingContext;
            // Covers the row's whole calendar month. For example, Mois 2 and Annee 2024 give
            // 01/02/2024 to 29/02/2024.
            DateTime dateDeb = new DateTime(releveMensuel.Annee, releveMensuel.Mois, 1);
            DateTime dateFin = new DateTime(releveMensuel.Annee, releveMensuel.Mois, DateTime.DaysInMonth(releveMensuel.Annee, releveMensuel.Mois));
            // Personal details are reloaded on every send before mailLoggedPersonne is read.
            await UserHelper.chargerInformationsPersonnelles(UserHelper.loggedPersonne.bpu);
            string email = UserHelper.mailLoggedPersonne;

            // Without an address the request is never made.
            if(email == null || email.Length == 0)
            { 
                IsBusy = false;
                await DisplayAlert("Erreur", "Une erreur s'est produite, veuillez réessayer ultérieurement.", AppResources.OK);
                return;
            }
            
            IDecompteRestService decompteRestService = DependencyService.Get<IDecompteRestService>();
            Boolean result = false;
            if (email != null && email.Length != 0)
            {
                try
                {
                    // The statement is requested for that month and sent to the reloaded email
                    // address. A timeout logs the user out and clears the busy state.
                    result = await decompteRestService.SendRelevePDFAsync(UserHelper.numAdherent, UserHelper.Contrat.numContrat, UserHelper.loggedPersonne.bpu, UserHelper.loggedPersonne.id.valeur, dateDeb, dateFin, null, email);
                }
                catch (TimeoutApplicationException)
                {
                    UserHelper.LogOut();
                    IsBusy = false;
                    return;
                }
            }
            IsBusy = false;
            // Any false result shows the same generic error message as a missing address.
            if (result)
            {
                
                await DisplayAlert("Succès", "Votre relevé a été envoyé sur " + email + ".", AppResources.OK);
            }
            else
            {
                await DisplayAlert("Erreur", "Une erreur s'est produite, veuillez réessayer ultérieurement.", AppResources.OK);
            }
        }
    }
}
