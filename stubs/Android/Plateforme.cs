// Stand-in de la plateforme Android de Xamarin.Forms, sans écran : services de plateforme, pages
// racines du Shell créées à la navigation, moteurs de rendu enregistrés créés pour chaque élément
// de la page montrée, pages modales, alertes et invites d'autorisation tenues pour l'hôte, dossier de
// l'application, cycle de vie de l'activité, boucle de l'interface que l'hôte fait tourner.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class Plateforme
    {
        private static global::Android.Content.Context contexte;
        private static bool installee;
        private static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> rendus = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        private static readonly object abonne = new object();
        private static readonly ConditionalWeakTable<ListView, HashSet<object>> apparues = new ConditionalWeakTable<ListView, HashSet<object>>();

        /// <summary>Alertes affichées et pas encore répondues.</summary>
        public static readonly List<AlertArguments> Alertes = new List<AlertArguments>();

        /// <summary>La photo que prendra le prochain appareil photo (commande photo).</summary>
        public static string PhotoSuivante;

        /// <summary>Les autorisations Android accordées ; à chaque lancement, aucune n'a été demandée.</summary>
        private static readonly HashSet<string> accordees = new HashSet<string>();

        private static global::Android.App.Activity activiteLancee;

        public static Application Application { get; private set; }

        public static BoucleUI Boucle { get; } = new BoucleUI();

        public static string DossierDonnees
        {
            get
            {
                string dossier = Environment.GetEnvironmentVariable("OBVETEC_DATA");
                if (string.IsNullOrWhiteSpace(dossier))
                {
                    dossier = Path.Combine(Path.GetTempPath(), "obvetec");
                }
                Directory.CreateDirectory(dossier);
                return dossier;
            }
        }

        internal static void Installer(global::Android.Content.Context activite)
        {
            contexte = activite;
            if (installee)
            {
                return;
            }
            installee = true;
            Device.PlatformServices = new ServicesPlateforme();
            Device.Info = new InfosAppareil();
            DependencyService.Register<ISystemResourcesProvider, RessourcesSysteme>();
            DependencyService.Register<IDeserializer, Proprietes>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            MessagingCenter.Subscribe<Page, AlertArguments>(abonne, Page.AlertSignalName, (page, alerte) =>
            {
                lock (Alertes)
                {
                    Alertes.Add(alerte);
                }
            });
        }

        internal static void Lancer(Application application)
        {
            Application = application;
            if (application.MainPage is Shell shell)
            {
                shell.Navigated += (s, e) => Presenter(shell);
                Presenter(shell);
                // La page racine montrée, puis, comme la plateforme Android, le stand-in prend les
                // pages modales de l'application (proxy de navigation de l'application, intérieur de
                // celui du Shell), celles déjà ouvertes comprises.
                shell.SendAppearing();
                ((NavigationProxy)((NavigationProxy)shell.Navigation).Inner).Inner = new NavigationModale();
            }
            application.SendStart();
        }

        /// <summary>Ce que ferait le rendu du Shell : créer la page racine de la section montrée.</summary>
        private static void Presenter(Shell shell)
        {
            var contenu = shell.CurrentItem?.CurrentItem?.CurrentItem;
            if (contenu != null)
            {
                ((IShellContentController)contenu).GetOrCreateContent();
            }
        }

        /// <summary>
        /// Ce que fait Android au lancement : créer l'activité sur le fil de l'interface, puis
        /// laisser l'application se poser.
        /// </summary>
        public static void Demarrer(global::Android.App.Activity activite)
        {
            // Comme Android donne à chaque application son dossier : ses documents (Personal) et ses
            // données locales sont dans le dossier de données de l'appareil.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", DossierDonnees);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DossierDonnees);
            lock (accordees)
            {
                accordees.Clear();
            }
            activiteLancee = activite;
            Boucle.Reprendre();
            Boucle.Executer(() => activite.Creer(null));
        }

        /// <summary>L'activité passe en arrière-plan (commande pause, et quit).</summary>
        public static void Pause() => Boucle.Executer(activiteLancee.Pauser);

        /// <summary>L'activité revient au premier plan (commande resume).</summary>
        public static void Reprise() => Boucle.Executer(activiteLancee.Reprendre);

        internal static bool Accordee(string permission)
        {
            lock (accordees)
            {
                return accordees.Contains(permission);
            }
        }

        /// <summary>
        /// L'invite d'Android, montrée à l'hôte comme une alerte : sa réponse (answer yes|no) fixe
        /// l'autorisation puis arrive à l'activité par OnRequestPermissionsResult.
        /// </summary>
        internal static void DemanderAutorisations(global::Android.App.Activity activite, string[] permissions, int code)
        {
            var invite = new AlertArguments("Autorisation Android", "Autoriser l'application : " + string.Join(", ", permissions) + " ?", "Autoriser", "Refuser");
            lock (Alertes)
            {
                Alertes.Add(invite);
            }
            invite.Result.Task.ContinueWith(reponse => Boucle.Post(_ =>
            {
                lock (accordees)
                {
                    if (reponse.Result)
                    {
                        accordees.UnionWith(permissions);
                    }
                    else
                    {
                        accordees.ExceptWith(permissions);
                    }
                }
                var resultats = permissions.Select(p => reponse.Result ? global::Android.Content.PM.Permission.Granted : global::Android.Content.PM.Permission.Denied).ToArray();
                activite.OnRequestPermissionsResult(code, permissions, resultats);
            }, null), TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>La page montrée, ou la page principale hors Shell.</summary>
        public static Page PageCourante => Shell.Current?.CurrentPage ?? Application?.MainPage;

        /// <summary>
        /// Rend la page montrée utilisable : alertes en attente délivrées, moteur de rendu créé pour
        /// chaque élément qui n'en a pas encore.
        /// </summary>
        public static void Rendre()
        {
            if (Application?.MainPage is Shell shell)
            {
                Presenter(shell);
            }
            Page page = PageCourante;
            if (page == null)
            {
                return;
            }
            page.IsPlatformEnabled = true;
            var titre = Shell.GetTitleView(page);
            foreach (var element in new Element[] { titre, page }.Where(e => e != null).SelectMany(Arbre).OfType<VisualElement>())
            {
                if (!rendus.TryGetValue(element, out _))
                {
                    var rendu = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, contexte);
                    if (rendu != null)
                    {
                        rendus.Add(element, rendu);
                        rendu.SetElement(element);
                    }
                }
            }
        }

        /// <summary>Le moteur de rendu créé pour un élément, s'il en a un.</summary>
        public static IVisualElementRenderer RenduDe(VisualElement element) => rendus.TryGetValue(element, out var rendu) ? rendu : null;

        /// <summary>L'élément et tous ses descendants logiques, lignes de listes comprises.</summary>
        public static IEnumerable<Element> Arbre(Element element)
        {
            yield return element;
            IEnumerable<Element> enfants = ((IElementController)element).LogicalChildren;
            if (element is ListView liste)
            {
                enfants = Lignes(liste);
            }
            foreach (var enfant in enfants.ToList())
            {
                foreach (var descendant in Arbre(enfant))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// Les cellules de la liste, créées depuis son modèle comme le fait la plateforme ; chaque
        /// élément apparaît une fois (la liste entière est visible).
        /// </summary>
        public static IList<Cell> Lignes(ListView liste)
        {
            var cellules = new List<Cell>();
            var modeles = liste.TemplatedItems;
            var vus = apparues.GetOrCreateValue(liste);
            var elements = liste.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            for (int i = 0; i < modeles.Count && i < elements.Count; i++)
            {
                var cellule = modeles[i];
                cellules.Add(cellule);
                if (vus.Add(elements[i]))
                {
                    cellule.SendAppearing();
                }
            }
            return cellules;
        }

        /// <summary>Octets d'une image (fichier ou flux), ou null.</summary>
        public static byte[] Octets(ImageSource source)
        {
            if (source is FileImageSource fichier && File.Exists(fichier.File))
            {
                return File.ReadAllBytes(fichier.File);
            }
            if (source is StreamImageSource flux)
            {
                using (var stream = flux.Stream(CancellationToken.None).GetAwaiter().GetResult())
                using (var ms = new MemoryStream())
                {
                    if (stream == null)
                    {
                        return null;
                    }
                    if (stream.CanSeek)
                    {
                        stream.Position = 0;
                    }
                    stream.CopyTo(ms);
                    return ms.ToArray();
                }
            }
            return null;
        }

        /// <summary>
        /// Une activité lancée pour un résultat : l'appareil photo écrit la photo donnée par l'hôte
        /// dans le fichier demandé, puis le résultat arrive après l'appel (Canceled sans photo).
        /// </summary>
        internal static void DemarrerActivite(global::Android.App.Activity activite, global::Android.Content.Intent intention, int code)
        {
            global::Android.App.Result resultat = global::Android.App.Result.Canceled;
            if (intention.Action == global::Android.Provider.MediaStore.ActionImageCapture && PhotoSuivante != null
                && intention.Extras.TryGetValue(global::Android.Provider.MediaStore.ExtraOutput, out object sortie))
            {
                File.Copy(PhotoSuivante, ((global::Android.Net.Uri)sortie).Chemin, true);
                resultat = global::Android.App.Result.Ok;
            }
            PhotoSuivante = null;
            Boucle.Post(_ => activite.LivrerResultat(code, resultat), null);
        }

        /// <summary>Le manifeste de l'application (AndroidManifest.xml à côté de ses assemblages).</summary>
        public static XDocument Manifeste => XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml"));

        private static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        internal static IList<string> AutoritesDeclarees()
            => Manifeste.Descendants("provider").Select(p => (string)p.Attribute(android + "authorities")).ToList();

        internal static string Attribut(string nom) => (string)Manifeste.Root.Attribute(nom) ?? (string)Manifeste.Root.Attribute(android + nom);

        private class ServicesPlateforme : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => action();

            public Ticker CreateTicker() => throw new NotSupportedException();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => throw new NotSupportedException();

            public string GetMD5Hash(string input) => throw new NotSupportedException();

            public Color GetNamedColor(string name) => Color.Default;

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 18;
                    case NamedSize.Large: return 22;
                    default: return 14;
                }
            }

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            public void OpenUriAction(Uri uri) => throw new NotSupportedException();

            public void QuitApplication()
            {
            }

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer minuteur = null;
                minuteur = new Timer(_ => Boucle.Post(__ =>
                {
                    if (!callback())
                    {
                        minuteur.Dispose();
                    }
                }, null), null, interval, interval);
            }
        }

        /// <summary>
        /// Les pages modales, comme les tient la plateforme Android : la page du dessus disparaît
        /// quand une page modale s'ouvre, et celle qui redevient visible apparaît quand elle se
        /// ferme. Le reste de la navigation appartient au Shell.
        /// </summary>
        private class NavigationModale : INavigation
        {
            private readonly List<Page> modales = new List<Page>();

            private Page Dessus => modales.LastOrDefault() ?? Application.MainPage;

            public IReadOnlyList<Page> ModalStack => modales.ToList();

            public IReadOnlyList<Page> NavigationStack => new List<Page>();

            public Task PushModalAsync(Page page) => PushModalAsync(page, true);

            public Task PushModalAsync(Page page, bool animated)
            {
                Dessus.SendDisappearing();
                modales.Add(page);
                page.SendAppearing();
                return Task.CompletedTask;
            }

            public Task<Page> PopModalAsync() => PopModalAsync(true);

            public Task<Page> PopModalAsync(bool animated)
            {
                Page page = modales.Last();
                modales.Remove(page);
                page.SendDisappearing();
                Dessus.SendAppearing();
                return Task.FromResult(page);
            }

            public void InsertPageBefore(Page page, Page before) => throw new InvalidOperationException();

            public Task<Page> PopAsync() => throw new InvalidOperationException();

            public Task<Page> PopAsync(bool animated) => throw new InvalidOperationException();

            public Task PopToRootAsync() => throw new InvalidOperationException();

            public Task PopToRootAsync(bool animated) => throw new InvalidOperationException();

            public Task PushAsync(Page page) => throw new InvalidOperationException();

            public Task PushAsync(Page page, bool animated) => throw new InvalidOperationException();

            public void RemovePage(Page page) => throw new InvalidOperationException();
        }

        private class InfosAppareil : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(540, 960);
            public override double ScalingFactor => 2;
        }

        private class RessourcesSysteme : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>Application.Properties, gardées dans un fichier du dossier de données.</summary>
        private class Proprietes : IDeserializer
        {
            private static string Fichier => Path.Combine(DossierDonnees, "proprietes.json");

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                IDictionary<string, object> proprietes = File.Exists(Fichier)
                    ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(Fichier))
                    : new Dictionary<string, object>();
                return Task.FromResult(proprietes);
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                File.WriteAllText(Fichier, JsonConvert.SerializeObject(properties));
                return Task.CompletedTask;
            }
        }
    }

    /// <summary>
    /// Le fil de l'interface : les suites des tâches y sont postées et exécutées quand l'hôte fait
    /// tourner la boucle ; les méthodes async void en cours y sont comptées.
    /// </summary>
    public class BoucleUI : SynchronizationContext
    {
        private readonly BlockingCollection<Action> file = new BlockingCollection<Action>();
        private int operations;

        public override void Post(SendOrPostCallback d, object state) => file.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => d(state);

        public override void OperationStarted() => Interlocked.Increment(ref operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Une nouvelle application : les opérations de la précédente ne comptent plus.</summary>
        internal void Reprendre() => Volatile.Write(ref operations, 0);

        /// <summary>
        /// Exécute l'action puis tout ce qu'elle a mis en route, jusqu'au calme : plus rien à
        /// exécuter et plus d'opération en cours, une alerte qui attend sa réponse, ou cinq
        /// secondes sans rien à exécuter.
        /// </summary>
        public void Executer(Action action, TimeSpan? delaiMax = null)
        {
            var ancien = Current;
            SetSynchronizationContext(this);
            try
            {
                action?.Invoke();
                Plateforme.Rendre();
                var fin = DateTime.UtcNow + (delaiMax ?? TimeSpan.FromSeconds(20));
                var calme = DateTime.UtcNow + TimeSpan.FromSeconds(5);
                while (DateTime.UtcNow < fin && DateTime.UtcNow < calme)
                {
                    if (file.TryTake(out Action suivante, 20))
                    {
                        suivante();
                        Plateforme.Rendre();
                        calme = DateTime.UtcNow + TimeSpan.FromSeconds(5);
                        continue;
                    }
                    bool alerte;
                    lock (Plateforme.Alertes)
                    {
                        alerte = Plateforme.Alertes.Count > 0;
                    }
                    if (Volatile.Read(ref operations) <= 0 || alerte)
                    {
                        break;
                    }
                }
                Plateforme.Rendre();
            }
            finally
            {
                SetSynchronizationContext(ancien);
            }
        }
    }
}
