// Hôte Android stand-in : démarre MainActivity comme le ferait Android, montre la page courante en
// texte (éléments interactifs numérotés) et exécute les commandes de l'utilisateur.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using OBVETEC.Droid;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Pin = Xamarin.Forms.Maps.Pin;

namespace OBVETEC.Hote
{
    public class Ecran
    {
        private readonly List<object> interactifs = new List<object>();
        private readonly Dictionary<object, (ListView liste, int index)> lignes = new Dictionary<object, (ListView, int)>();
        private int journalVu;
        private StringBuilder texte;

        public static Ecran Demarrer()
        {
            Plateforme.Demarrer(new MainActivity());
            return new Ecran();
        }

        /// <summary>Exécute une commande puis rend l'écran ; null pour « quit ».</summary>
        public string Executer(string ligne)
        {
            string[] mots = (ligne ?? "").Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (mots.Length == 0 || mots[0] == "screen")
            {
                return Texte();
            }
            string erreur = null;
            switch (mots[0])
            {
                case "quit":
                    // Comme un téléphone quand l'application le quitte : elle passe en veille.
                    Plateforme.Pause();
                    return null;
                case "pause":
                    Plateforme.Pause();
                    break;
                case "resume":
                    Plateforme.Reprise();
                    break;
                case "position":
                    if (mots.Length == 3 && double.TryParse(mots[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double latitude)
                        && double.TryParse(mots[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double longitude))
                    {
                        Appareil.Position = new Location(latitude, longitude);
                    }
                    else
                    {
                        erreur = "position LATITUDE LONGITUDE";
                    }
                    break;
                case "photo":
                    Plateforme.PhotoSuivante = Reste(ligne);
                    break;
                case "file":
                    Appareil.FichierSuivant = Reste(ligne);
                    break;
                case "back":
                    Plateforme.Boucle.Executer(() => Shell.Current.SendBackButtonPressed());
                    break;
                case "go":
                    if (Shell.GetFlyoutBehavior(Plateforme.PageCourante) == FlyoutBehavior.Disabled)
                    {
                        erreur = "pas de menu sur cette page";
                        break;
                    }
                    string route = Reste(ligne);
                    bool racine = Shell.Current.Items.Any(i => i.Items.Any(s => s.Items.Any(c => c.Route == route)));
                    Plateforme.Boucle.Executer(async () => await Shell.Current.GoToAsync(racine ? "//" + route : route));
                    break;
                case "answer":
                    AlertArguments alerte;
                    lock (Plateforme.Alertes)
                    {
                        alerte = Plateforme.Alertes.FirstOrDefault();
                        Plateforme.Alertes.Remove(alerte);
                    }
                    if (alerte == null)
                    {
                        erreur = "aucune alerte";
                        break;
                    }
                    Plateforme.Boucle.Executer(() => alerte.SetResult(mots.Length > 1 && mots[1] == "yes" && alerte.Accept != null));
                    break;
                case "tap":
                case "type":
                case "pick":
                    object cible = mots.Length > 1 && int.TryParse(mots[1], out int n) && n >= 1 && n <= interactifs.Count ? interactifs[n - 1] : null;
                    erreur = cible == null ? "numéro inconnu" : Agir(mots[0], cible, mots.Length > 2 ? mots[2] : "");
                    break;
                default:
                    erreur = "commande inconnue : " + mots[0];
                    break;
            }
            return (erreur == null ? "" : "?? " + erreur + Environment.NewLine) + Texte();
        }

        private static string Reste(string ligne) => ligne.Trim().Split(new[] { ' ' }, 2).ElementAtOrDefault(1)?.Trim();

        private string Agir(string commande, object cible, string valeur)
        {
            if (commande == "tap")
            {
                if (lignes.TryGetValue(cible, out var ligne))
                {
                    Plateforme.Boucle.Executer(() => ligne.liste.NotifyRowTapped(0, ligne.index, (Cell)cible));
                }
                else if (cible is Button bouton)
                {
                    Plateforme.Boucle.Executer(() => bouton.SendClicked());
                }
                else if (cible is Switch interrupteur)
                {
                    // A tap flips IsToggled directly, with no touch on a native switch. Toggled
                    // still fires, because Xamarin.Forms raises it from the property change.
                    Plateforme.Boucle.Executer(() => interrupteur.IsToggled = !interrupteur.IsToggled);
                }
                else if (cible is Pin epingle)
                {
                    Plateforme.Boucle.Executer(() => epingle.SendMarkerClick());
                }
                else if (cible is View vue)
                {
                    Plateforme.Boucle.Executer(() =>
                    {
                        foreach (var tap in vue.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        {
                            tap.SendTapped(vue);
                        }
                    });
                }
                return null;
            }
            if (commande == "type" && cible is InputView saisie)
            {
                Plateforme.Boucle.Executer(() =>
                {
                    // The whole value is set in one assignment between a focus and an unfocus, so
                    // TextChanged fires once with the full text rather than once per keystroke as
                    // with a device keyboard. An Entry is then always sent Completed, which on
                    // Android follows only the keyboard's action key.
                    saisie.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    saisie.Text = valeur;
                    saisie.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                    (saisie as Entry)?.SendCompleted();
                });
                return null;
            }
            if (commande == "pick" && cible is Picker liste)
            {
                int index = liste.Items.IndexOf(valeur);
                if (index < 0)
                {
                    return "pas dans la liste : " + valeur;
                }
                Plateforme.Boucle.Executer(() => liste.SelectedIndex = index);
                return null;
            }
            return commande + " ne s'applique pas à cet élément";
        }

        /// <summary>La page courante en texte : route, textes, saisies, listes, alertes et ce que
        /// l'appareil a montré depuis le dernier écran.</summary>
        public string Texte()
        {
            interactifs.Clear();
            lignes.Clear();
            texte = new StringBuilder();
            texte.AppendLine("== " + Shell.Current?.CurrentState?.Location);
            Page page = Plateforme.PageCourante;
            if (page != null)
            {
                var titre = Shell.GetTitleView(page);
                if (titre != null)
                {
                    Parcourir(titre, 0);
                }
                Parcourir(page, 0);
            }
            lock (Plateforme.Alertes)
            {
                foreach (var alerte in Plateforme.Alertes)
                {
                    texte.AppendLine("!! " + alerte.Title + " : " + alerte.Message
                        + (alerte.Accept != null ? "  [yes: " + alerte.Accept + "]" : "") + "  [no: " + alerte.Cancel + "]");
                }
            }
            lock (Appareil.Journal)
            {
                foreach (var vu in Appareil.Journal.Skip(journalVu))
                {
                    texte.AppendLine(">> " + vu);
                }
                journalVu = Appareil.Journal.Count;
            }
            return texte.ToString();
        }

        private void Ligne(int profondeur, string contenu, object interactif = null)
        {
            if (interactif != null)
            {
                interactifs.Add(interactif);
                contenu = "[" + interactifs.Count + "] " + contenu;
            }
            texte.Append(' ', 2 * profondeur).AppendLine(contenu);
        }

        private static bool Touchable(View vue) => vue.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        private void Parcourir(Element element, int profondeur)
        {
            if (element is VisualElement visuel && !visuel.IsVisible)
            {
                return;
            }
            switch (element)
            {
                case Label label:
                    string contenu = label.FormattedText?.ToString() ?? label.Text;
                    if (!string.IsNullOrWhiteSpace(contenu))
                    {
                        Ligne(profondeur, Touchable(label) ? "‹" + contenu.Trim() + "›" : contenu.Trim(), Touchable(label) ? label : null);
                    }
                    return;
                case Button bouton:
                    Ligne(profondeur, "[" + bouton.Text?.Trim() + "]" + (bouton.IsEnabled ? "" : " (inactif)"), bouton);
                    return;
                case Entry champ:
                    Ligne(profondeur, "champ «" + champ.Placeholder + "» : " + (champ.IsPassword ? new string('•', champ.Text?.Length ?? 0) : champ.Text), champ);
                    return;
                case Editor zone:
                    Ligne(profondeur, "texte : " + zone.Text, zone);
                    return;
                case Picker liste:
                    Ligne(profondeur, "liste : " + string.Join(" | ", liste.Items) + "  → " + (liste.SelectedIndex >= 0 && liste.SelectedIndex < liste.Items.Count ? liste.Items[liste.SelectedIndex] : "")
                        + (liste.IsEnabled ? "" : " (inactif)"), liste);
                    return;
                case Switch interrupteur:
                    Ligne(profondeur, "interrupteur : " + (interrupteur.IsToggled ? "oui" : "non"), interrupteur);
                    return;
                case Image image when Touchable(image):
                    Ligne(profondeur, "image " + (image.Source as FileImageSource)?.File, image);
                    return;
                case WebView web:
                    var vueWeb = Plateforme.RenduDe(web)?.View as global::Android.Webkit.WebView;
                    Ligne(profondeur, "page web : " + (vueWeb?.Url ?? (web.Source as UrlWebViewSource)?.Url));
                    return;
                case Xamarin.Forms.Maps.Map carte:
                    Ligne(profondeur, "carte : " + carte.Pins.Count + " lieux");
                    foreach (var epingle in carte.Pins)
                    {
                        Ligne(profondeur + 1, "lieu " + epingle.Label + " — " + epingle.Address, epingle);
                    }
                    return;
                case CarouselView carrousel:
                    int nombre = (carrousel.ItemsSource as System.Collections.IEnumerable)?.Cast<object>().Count() ?? 0;
                    Ligne(profondeur, "bandeau " + (nombre == 0 ? 0 : carrousel.Position + 1) + "/" + nombre);
                    return;
                case ListView listeVue:
                    var cellules = Plateforme.Lignes(listeVue);
                    for (int i = 0; i < cellules.Count; i++)
                    {
                        var cellule = cellules[i];
                        lignes[cellule] = (listeVue, i);
                        Ligne(profondeur, "ligne " + (i + 1) + " : " + Resume(cellule), cellule);
                        if (cellule is ViewCell vc && vc.View != null)
                        {
                            foreach (var touchable in Plateforme.Arbre(vc.View).OfType<View>().Where(v => Touchable(v) && v.IsVisible))
                            {
                                Ligne(profondeur + 1, "‹" + ((touchable as Label)?.Text ?? ((touchable as Image)?.Source as FileImageSource)?.File ?? touchable.GetType().Name) + "›", touchable);
                            }
                        }
                    }
                    if (listeVue.Footer is Element pied)
                    {
                        Parcourir(pied, profondeur);
                    }
                    return;
                case View vue when Touchable(vue) && !(vue is Layout):
                    Ligne(profondeur, "zone touchable", vue);
                    return;
            }
            if (element is Layout zoneTouchable && Touchable(zoneTouchable))
            {
                Ligne(profondeur, "zone touchable", zoneTouchable);
            }
            foreach (var enfant in ((IElementController)element).LogicalChildren.ToList())
            {
                Parcourir(enfant, element is Page ? profondeur : profondeur + 1);
            }
        }

        private static string Resume(Cell cellule)
        {
            if (cellule is TextCell tc)
            {
                return tc.Text + " " + tc.Detail;
            }
            var vc = cellule as ViewCell;
            return vc?.View == null ? "" : string.Join(" · ", Plateforme.Arbre(vc.View).OfType<Label>()
                .Where(l => l.IsVisible && !Touchable(l) && !string.IsNullOrWhiteSpace(l.Text)).Select(l => l.Text.Trim()));
        }
    }
}
