/*
 * Scans the app's XAML and C# sources for resource keys and checks that each one resolves in
 * AppResources. The assembly attribute turns off parallel runs for the whole test assembly,
 * because the tests share one server, static helpers and data.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OBVETEC.Tests
{
    public class RessourcesTests
    {
        /// <summary>
        /// Chaque clé lue par le XAML ({i18n:Translate ...}) ou par le code (AppResources.X)
        /// doit exister dans la ressource OBVETEC.AppResources.
        /// </summary>
        [Fact]
        public void ToutesLesClesLuesOntUnTexte()
        {
            string src = Path.Combine(Racine(), "001_OBVETEC", "src");
            var motifs = new[]
            {
                new Regex(@"\{i18n:Translate (?:Text=)?(\w+)\}"),
                new Regex(@"\bAppResources\.(\w+)\b"),
            };
            // The generated designer file is skipped, and ResourceManager and getValue are dropped
            // from the matches because they are reached through AppResources but are not keys.
            var cles = Directory.EnumerateFiles(src, "*.*", SearchOption.AllDirectories)
                .Where(f => (f.EndsWith(".xaml") || f.EndsWith(".cs")) && !f.EndsWith("AppResources.Designer.cs"))
                .SelectMany(f => motifs.SelectMany(m => m.Matches(File.ReadAllText(f)).Select(x => x.Groups[1].Value)))
                .Where(c => c != "ResourceManager" && c != "getValue")
                .Distinct().ToList();

            // A non-empty key list ensures that a wrong source path cannot make the test pass with
            // nothing checked.
            Assert.NotEmpty(cles);
            var manquantes = cles.Where(c => AppResources.ResourceManager.GetString(c) == null).ToList();
            Assert.Empty(manquantes);
        }

        private static string Racine()
        {
            // Walks up from the test binaries to the folder holding the solution file; if none is
            // found, Parent becomes null and the loop throws.
            var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "OBVETEC.sln")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }
}
