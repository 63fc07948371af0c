using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace OBVETEC.Pages
{
    public partial class TransmettreDocumentPage : ContentPage
    {
        
        /// <summary>
        /// Maps each document label a member can pick to its document-type code. Quote labels such
        /// as "Dentaire" and "Optique" map to WS_DEVIS codes, and invoice and statement labels map
        /// to WT codes.
        /// </summary>
        private Dictionary<string, string> GetDictionnaryTypeDocument()
        {
            // Each call builds a new dictionary, so callers can change their copy without
            // affecting later calls. Keys are the labels shown to the member and must stay unique,
            // or the initializer throws ArgumentException when it runs. Values are the codes sent
            // on for that label.
            return new Dictionary<string, string>()
            {
                { "Prestation optique", "OBVETEC_WT_SOPT_FACTURE" },
                { "Prestation hospitalière", "OBVETEC_WT_SHOS_FACTURE" },
                { "Prestation dentaire", "OBVETEC_WT_SDEN_FACTURE" },
                { "Médecine douce / Prévention (Ostéo, Psychologue, Pédicure, etc.)", "OBVETEC_WT_FACTURE_PREVENTION" },
                { "Décompte Assurance Maladie obligatoire", "OBVETEC_WT_SAUT_DECOMPTE" },
                { "Autre document de remboursement santé", "OBVETEC_WT_SAUT_DOCUMENT" },
                { "Imprimé de demande d'indemnisation Maintien de salaire", "OBVETEC_WT_PSAL_DIMS" },
                { "Imprimé de demande d'indemnisation Maintien des primes", "OBVETEC_WT_PPRI_DIMP" },
                { "Bulletin de salaire", "OBVETEC_WT_PSAL_BSL" },
                { "Arrêté administratif pour incapacité de travail/mi-temps thérapeutique", "OBVETEC_WT_PSAL_AAIT" },
                { "Facture pour la dépendance", "OBVETEC_WT_PDEP_FACTURE" },
                { "Autre document d’indemnisation prévoyance", "OBVETEC_WT_PINF_BGS" },
                { "RIB/RIP/IBAN", "OBVETEC_WT_GPAI_RIB" },
                { "Arrêté administratif", "OBVETEC_WT_GSPER_AA" },
                { "Formulaire de changement d’offre", "OBVETEC_WT_GFOR_DCO" },
                { "Bulletin d’adhésion aux garanties facultatives", "OBVETEC_WT_GPRE_BGS" },
                { "Formulaire de changement de situation personnelle ou professionnelle", "OBVETEC_WT_GSPRO_BGS" },
                { "Autre document de mise à jour de votre contrat", "OBVETEC_WT_GSPER_BGS" },
                { "Assurance emprunteur", "OBVETEC_WT_ASEM" },
                { "Forfait sport", "OBVETEC_WT_PSPO_FAC" },
                { "Dentaire", "OBVETEC_WS_DEVIS_DENTAIRE" },
                { "Optique", "OBVETEC_WS_DEVIS_OPTIQUE" },
                { "Hospitalisation", "OBVETEC_WS_DEVIS_HOSPITALIER" },
                { "Audiologie", "OBVETEC_WS_DEVIS_AUDIOLOGIE" },
                { "Chirurgie laser de l'œil", "OBVETEC_WS_DEVIS_CHIRURGIE_LASER" },
                { "Appareillage, prothèses mammaires et capillaires", "OBVETEC_WS_DEVIS_APPAREILLAGE" },
                { "Autre domaine", "OBVETEC_WT_AUDO" }
            };
        }

        /// <summary>
        /// The handler is async void because event handlers must return void, so an exception from
        /// the navigation is not returned to the caller.
        /// </summary>
        public async void Click_Back(object sender, EventArgs e)
        {
            // The leading "//" makes this an absolute Shell route, so navigation goes to the
            // "accueil" route instead of pushing onto the current stack.
            await Shell.Current.GoToAsync($"//accueil");
        }
    }
}
