/*
 * Calls the app's HTTP helper and REST services directly against listeners on the loopback
 * address. The constructor makes sure the shared test server is running before each test, since
 * xUnit creates a new instance of the class for every test.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using OBVETEC.Entites.Coordonnee;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Services.Impl;
using OBVETEC.Tools;
using Xunit;

namespace OBVETEC.Tests
{
    /// <summary>
    /// Les services de l'application contre le serveur : réponses lues, refus et délais.
    /// </summary>
    public class ServicesTests
    {
        public ServicesTests()
        {
            ServeurDeTest.Assurer();
        }

        [Fact]
        public async Task UnDelaiDepasseDevientTimeoutApplicationException()
        {
            // This listener accepts connections but never answers, so the request can only end by
            // time-out.
            var muet = new TcpListener(IPAddress.Loopback, 0);
            muet.Start();
            // The time-out is static; it is lowered to one second for this test and restored in
            // finally.
            int delai = HttpHelper.TimeoutSecondes;
            try
            {
                HttpHelper.TimeoutSecondes = 1;
                await Assert.ThrowsAsync<TimeoutApplicationException>(() =>
                    HttpHelper.GetAsync("http://127.0.0.1:" + ((IPEndPoint)muet.LocalEndpoint).Port + "/api/v1/appmobile/version"));
            }
            finally
            {
                HttpHelper.TimeoutSecondes = delai;
                muet.Stop();
            }
        }

        [Fact]
        public async Task LesCoordonneesSontLuesSelonLeurMedia()
        {
            await new AuthentificationRestService().authentifier("a1234567", "123456");
            // Coordinates are read according to their media type, and one email, two telephones
            // and one address are expected.
            var coordonnees = await new CoordonneeRestService().GetCoordonneesByBpuPersonneCriteres("1000001");

            Assert.Equal("marie.dupont@exemple.fr", coordonnees.Select(c => c.coordonneeMediatique).OfType<Email>().Single().valeur.valeur);
            Assert.Equal(2, coordonnees.Select(c => c.coordonneeMediatique).OfType<Telephone>().Count());
            Assert.Equal("75013", coordonnees.Select(c => c.coordonneeMediatique).OfType<Adresse>().Single().adressePostale.codePostal);
        }
    }
}
