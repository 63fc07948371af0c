/*
 * Starts the stub server inside the test process on first use and exposes its data to the tests.
 * Lazy runs Demarrer once, the first time Donnees or Assurer is read, so every test shares one
 * server and one Donnees, and tests that edit the data must restore it. The mail checks read the
 * outbox folder that Donnees writes into.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Logging;
using OBVETEC.Server;

namespace OBVETEC.Tests
{
    /// <summary>
    /// Le serveur de stubs/Server, démarré une fois dans le processus des tests sur un port de
    /// 127.0.0.1 ; OBVETEC_API_URL y pointe, et OBVETEC_GEOCODING_URL par « localhost », un autre hôte.
    /// </summary>
    public static class ServeurDeTest
    {
        private static readonly Lazy<Donnees> instance = new Lazy<Donnees>(Demarrer);

        public static Donnees Donnees => instance.Value;

        public static string Url { get; private set; }

        public static void Assurer() => _ = instance.Value;

        public static int CourrielsEnvoyes() => Directory.GetFiles(Donnees.Outbox).Length;

        /// <summary>Le texte du PDF joint au dernier courriel écrit dans l'outbox.</summary>
        public static string DernierPdfEnvoye()
        {
            // Takes the base64 body between the blank line after its header and the next boundary,
            // decodes it and extracts the PDF text with PdfPig.
            string eml = File.ReadAllText(Directory.GetFiles(Donnees.Outbox).OrderBy(f => f).Last());
            string base64 = Regex.Match(eml, @"base64\r\n\r\n([^-]+)\r\n--").Groups[1].Value;
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(Convert.FromBase64String(base64)))
            {
                return string.Join("\n", pdf.GetPages().Select(p => p.Text));
            }
        }

        private static Donnees Demarrer()
        {
            // Binding port 0 lets the system pick a free port; the listener is then stopped so
            // that the web app can bind that port.
            var ecoute = new TcpListener(IPAddress.Loopback, 0);
            ecoute.Start();
            int port = ((IPEndPoint)ecoute.LocalEndpoint).Port;
            ecoute.Stop();
            Url = "http://127.0.0.1:" + port + "/";

            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            var app = builder.Build();
            // A unique temporary folder per run holds the outbox and the app's device data.
            string dossier = Path.Combine(Path.GetTempPath(), "obvetec-tests-" + Guid.NewGuid().ToString("N"));
            var donnees = new Donnees(Path.Combine(AppContext.BaseDirectory, "data.json"), dossier);
            Routes.Declarer(app, donnees);
            app.Urls.Add(Url);
            app.StartAsync().GetAwaiter().GetResult();

            Environment.SetEnvironmentVariable("OBVETEC_API_URL", Url);
            Environment.SetEnvironmentVariable("OBVETEC_GEOCODING_URL", "http://localhost:" + port + "/");
            Environment.SetEnvironmentVariable("OBVETEC_DATA", Path.Combine(dossier, "appareil"));
            // HttpHelper.host is static and read by the app, so it is set here as well as through
            // the environment.
            OBVETEC.Tools.HttpHelper.host = Url;
            return donnees;
        }
    }
}
