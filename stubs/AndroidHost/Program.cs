// Hôte Android stand-in : lit une commande par ligne sur l'entrée standard et affiche l'écran.
// Commandes : tap N, type N texte, pick N élément, back, go ROUTE, photo FICHIER, file FICHIER,
// position LATITUDE LONGITUDE, answer yes|no, pause, resume, screen, quit.
using System;

namespace OBVETEC.Hote
{
    public static class Program
    {
        public static int Main()
        {
            var ecran = Ecran.Demarrer();
            Console.Write(ecran.Texte());
            string ligne;
            while ((ligne = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + ligne);
                string sortie = ecran.Executer(ligne);
                if (sortie == null)
                {
                    break;
                }
                Console.Write(sortie);
            }
            return 0;
        }
    }
}
