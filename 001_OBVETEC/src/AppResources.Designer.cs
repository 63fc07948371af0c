namespace OBVETEC {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée, destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("OBVETEC.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chargement.
        /// </summary>
        public static string ActivityIndicatorChargement {
            get {
                return ResourceManager.GetString("ActivityIndicatorChargement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retour.
        /// </summary>
        public static string ApplicationAppelNonAutoriseBouton {
            get {
                return ResourceManager.GetString("ApplicationAppelNonAutoriseBouton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La fonction appel téléphonique n\'est pas activée.\nPour l\'autoriser, Mes Paramètres -&gt; Santé -&gt; Autoriser appels téléphoniques.
        /// </summary>
        public static string ApplicationAppelNonAutoriseMessage {
            get {
                return ResourceManager.GetString("ApplicationAppelNonAutoriseMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Information.
        /// </summary>
        public static string ApplicationAppelNonAutoriseTitre {
            get {
                return ResourceManager.GetString("ApplicationAppelNonAutoriseTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour scanner des documents, vous devez autoriser l\'application à utiliser votre appareil photo. Pour ce faire : Mes Paramètres -&gt; Applications -&gt; Points Accueil -&gt; Autorisations, cliquez sur l\u2019interrupteur &quot;Appareil Photo&quot; pour l\u2019activer..
        /// </summary>
        public static string ApplicationCameraNonAutoriseMessage {
            get {
                return ResourceManager.GetString("ApplicationCameraNonAutoriseMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Appareil photo non autorisé.
        /// </summary>
        public static string ApplicationCameraNonAutoriseTitre {
            get {
                return ResourceManager.GetString("ApplicationCameraNonAutoriseTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour consulter les établissements alentours, vous devez autoriser l\'application à accéder à votre position. Pour ce faire : Mes Paramètres -&gt; Applications -&gt; Points Accueil -&gt; Autorisations, cliquez sur l\u2019interrupteur &quot;Localisation&quot; pour l\u2019activer.
        /// </summary>
        public static string ApplicationLocalisationNonAutoriseMessage {
            get {
                return ResourceManager.GetString("ApplicationLocalisationNonAutoriseMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Localisation non activée.
        /// </summary>
        public static string ApplicationLocalisationNonAutoriseTitre {
            get {
                return ResourceManager.GetString("ApplicationLocalisationNonAutoriseTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche la chaîne localisée de clé AppResources_Designer.
        /// </summary>
        public static string AppResources_Designer {
            get {
                return ResourceManager.GetString("AppResources_Designer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 
        ///Points Accueil peut vous demander des justificatifs dont le document &quot;Attestation de la non perception de pension de retraite d\u2019un autre régime&quot;.
        ///
        ///Si vous ne pouvez pas fournir un des justificatifs manquants, vous devez obligatoirement remplir cette attestation en détaillant votre situation, le faire signer pour vous même et joindre la copie de la carte d\u2019identité du signataire.
        ///
        ///Pour cela, vous pouvez utiliser le modèle accessible au téléchargement via le bouton &quot;Attestation&quot; présent dans la vue &quot;Mes remboursements&quot;, en bas de page.
        ///
        ///Une fois rempli, il sera nécessaire de l\u2019envoyer au service des Points Accueil via ce même bouton. .
        /// </summary>
        public static string AttestationProblemeInternationaleCorps {
            get {
                return ResourceManager.GetString("AttestationProblemeInternationaleCorps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attestation.
        /// </summary>
        public static string AttestationProblemeInternationaleTitre {
            get {
                return ResourceManager.GetString("AttestationProblemeInternationaleTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Identifiant.
        /// </summary>
        public static string AuthentificationAffichageIdentifiant {
            get {
                return ResourceManager.GetString("AuthentificationAffichageIdentifiant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de renseigner l\u2019identifiant et le mot de passe pour vous connecter.
        /// </summary>
        public static string AuthentificationAlertMessageEmailMotDePasseConnection {
            get {
                return ResourceManager.GetString("AuthentificationAlertMessageEmailMotDePasseConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L\u2019identifiant que vous venez de renseigner est erroné. Il doit respecter le format « prenom.NOM@exemple.fr » ou « Prenom.Nom@exemple.com ».
        /// </summary>
        public static string AuthentificationAlertMessagePatternLoginConnection {
            get {
                return ResourceManager.GetString("AuthentificationAlertMessagePatternLoginConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de renseigner votre identifiant pour pouvoir réinitialiser votre mot de passe.
        /// </summary>
        public static string AuthentificationAlertMessageSurReinitMotDePasse {
            get {
                return ResourceManager.GetString("AuthentificationAlertMessageSurReinitMotDePasse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors de l\u2019ouverture du formulaire de mot de passe oublié.
        /// </summary>
        public static string AuthentificationPageAlertProblemeOuvertureUrlMessage {
            get {
                return ResourceManager.GetString("AuthentificationPageAlertProblemeOuvertureUrlMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème ouverture URL.
        /// </summary>
        public static string AuthentificationPageAlertProblemeOuvertureUrlTitre {
            get {
                return ResourceManager.GetString("AuthentificationPageAlertProblemeOuvertureUrlTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voir la fiche Santé mobile
        ///
        ///
        ///.
        /// </summary>
        public static string BoutonEffectuerUneDemande {
            get {
                return ResourceManager.GetString("BoutonEffectuerUneDemande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lancer ameli.fr.
        /// </summary>
        public static string BtAmeliefr {
            get {
                return ResourceManager.GetString("BtAmeliefr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non.
        /// </summary>
        public static string btAnnuler {
            get {
                return ResourceManager.GetString("btAnnuler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Appeler.
        /// </summary>
        public static string BtAppeler {
            get {
                return ResourceManager.GetString("BtAppeler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fermer.
        /// </summary>
        public static string btFermer {
            get {
                return ResourceManager.GetString("btFermer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Télécharger.
        /// </summary>
        public static string btTelecharger {
            get {
                return ResourceManager.GetString("btTelecharger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ok.
        /// </summary>
        public static string btValider {
            get {
                return ResourceManager.GetString("btValider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Voir Ma carte Tiers Payant.
        /// </summary>
        public static string CarteTPBtRecevoirmacarteTP {
            get {
                return ResourceManager.GetString("CarteTPBtRecevoirmacarteTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Télécharger ma carte Tiers Payant.
        /// </summary>
        public static string CarteTPBtTelechargermacarteTP {
            get {
                return ResourceManager.GetString("CarteTPBtTelechargermacarteTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous ne bénéficiez pas de carte Tiers Payant.
        /// </summary>
        public static string CarteTPPageLabelAucuneCarte {
            get {
                return ResourceManager.GetString("CarteTPPageLabelAucuneCarte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ma carte Tiers Payant.
        /// </summary>
        public static string CarteTPPageLabelTitre {
            get {
                return ResourceManager.GetString("CarteTPPageLabelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche la chaîne localisée du numéro d'appel Antilles.
        /// </summary>
        public static string ContactLblAppelAntilles1 {
            get {
                return ResourceManager.GetString("ContactLblAppelAntilles1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche la chaîne localisée du numéro d'appel Métropole.
        /// </summary>
        public static string ContactLblAppelMetropole1 {
            get {
                return ResourceManager.GetString("ContactLblAppelMetropole1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche la chaîne localisée du numéro d'appel La Réunion.
        /// </summary>
        public static string ContactLblAppelReunion {
            get {
                return ResourceManager.GetString("ContactLblAppelReunion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nous situer.
        /// </summary>
        public static string ContactLblLocalisation {
            get {
                return ResourceManager.GetString("ContactLblLocalisation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nous écrire.
        /// </summary>
        public static string ContactLblMessagerie {
            get {
                return ResourceManager.GetString("ContactLblMessagerie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contact.
        /// </summary>
        public static string ContactPageTitre {
            get {
                return ResourceManager.GetString("ContactPageTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucun contact utile correspondant à cet étranger.
        /// </summary>
        public static string ContactsUtilesLabelAucunContact {
            get {
                return ResourceManager.GetString("ContactsUtilesLabelAucunContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retrouver les coordonnées des organismes locaux.
        /// </summary>
        public static string ContactsUtilesPageLabelSousTitre {
            get {
                return ResourceManager.GetString("ContactsUtilesPageLabelSousTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contacts utiles.
        /// </summary>
        public static string ContactsUtilesPageLabelTitre {
            get {
                return ResourceManager.GetString("ContactsUtilesPageLabelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nous appeler Antilles.
        /// </summary>
        public static string ContactTitreAppelAntilles {
            get {
                return ResourceManager.GetString("ContactTitreAppelAntilles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nous appeler Métropole.
        /// </summary>
        public static string ContactTitreAppelMetropole {
            get {
                return ResourceManager.GetString("ContactTitreAppelMetropole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nous appeler La Réunion.
        /// </summary>
        public static string ContactTitreAppelReunion {
            get {
                return ResourceManager.GetString("ContactTitreAppelReunion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Où nous trouver.
        /// </summary>
        public static string ContactTitreLocalisation {
            get {
                return ResourceManager.GetString("ContactTitreLocalisation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Messagerie.
        /// </summary>
        public static string ContactTitreMessagerie {
            get {
                return ResourceManager.GetString("ContactTitreMessagerie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Télécharger vos attestations.
        /// </summary>
        public static string ContratAttestations {
            get {
                return ResourceManager.GetString("ContratAttestations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Prévoyance.
        /// </summary>
        public static string ContratBoutonPrevoyance {
            get {
                return ResourceManager.GetString("ContratBoutonPrevoyance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Santé.
        /// </summary>
        public static string ContratBoutonSante {
            get {
                return ResourceManager.GetString("ContratBoutonSante", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contacts utiles.
        /// </summary>
        public static string ContratBtContactUtiles {
            get {
                return ResourceManager.GetString("ContratBtContactUtiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Nous écrire.
        /// </summary>
        public static string ContratBtNousEcrire {
            get {
                return ResourceManager.GetString("ContratBtNousEcrire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Recevoir ma carte TP.
        /// </summary>
        public static string ContratBtRecevoirmacarteTP {
            get {
                return ResourceManager.GetString("ContratBtRecevoirmacarteTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Voir Ma carte TP.
        /// </summary>
        public static string ContratBtVoirmacarteTP {
            get {
                return ResourceManager.GetString("ContratBtVoirmacarteTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Carte Tiers Payant.
        /// </summary>
        public static string ContratCarteTiersPayant {
            get {
                return ResourceManager.GetString("ContratCarteTiersPayant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ma mutuelle.
        /// </summary>
        public static string ContratContacterMutuelle {
            get {
                return ResourceManager.GetString("ContratContacterMutuelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune information sur les niveaux de remboursement des produits santé n\&apos;a été transmise par votre institut.
        /// </summary>
        public static string ContratGarantiesVide {
            get {
                return ResourceManager.GetString("ContratGarantiesVide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date d\&apos;effet.
        /// </summary>
        public static string ContratHeaderTableauDateEffet {
            get {
                return ResourceManager.GetString("ContratHeaderTableauDateEffet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Garantie.
        /// </summary>
        public static string ContratHeaderTableauGarantie {
            get {
                return ResourceManager.GetString("ContratHeaderTableauGarantie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes contrats.
        /// </summary>
        public static string ContratLabelTitre {
            get {
                return ResourceManager.GetString("ContratLabelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mon echéancier.
        /// </summary>
        public static string ContratLibelleEcheancier {
            get {
                return ResourceManager.GetString("ContratLibelleEcheancier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Appeler la CPAM.
        /// </summary>
        public static string ContratMaSecuSociale {
            get {
                return ResourceManager.GetString("ContratMaSecuSociale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Télécharger mes attestations.
        /// </summary>
        public static string ContratModalAttestationTitre {
            get {
                return ResourceManager.GetString("ContratModalAttestationTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Télécharger.
        /// </summary>
        public static string ContratModalAttestationTitreBoutons {
            get {
                return ResourceManager.GetString("ContratModalAttestationTitreBoutons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune information sur les attestations n\&apos;a été transmise par votre institut.
        /// </summary>
        public static string ContratModalAttestationVide {
            get {
                return ResourceManager.GetString("ContratModalAttestationVide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre contrat ne comporte aucun bénéficiaire. .
        /// </summary>
        public static string ContratPageAucunBeneficiaire {
            get {
                return ResourceManager.GetString("ContratPageAucunBeneficiaire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes ayants droits.
        /// </summary>
        public static string ContratPageBeneficiaires {
            get {
                return ResourceManager.GetString("ContratPageBeneficiaires", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Corps du message problème attestation.
        /// </summary>
        public static string ContratPageProblemeDroitAttestationContenu {
            get {
                return ResourceManager.GetString("ContratPageProblemeDroitAttestationContenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Titre message problème attestation.
        /// </summary>
        public static string ContratPageProblemeDroitAttestationEntete {
            get {
                return ResourceManager.GetString("ContratPageProblemeDroitAttestationEntete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Corps du message problème carte tiers payant.
        /// </summary>
        public static string ContratPageProblemeDroitCarteTPContenu {
            get {
                return ResourceManager.GetString("ContratPageProblemeDroitCarteTPContenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Titre message problème carte tiers payant.
        /// </summary>
        public static string ContratPageProblemeDroitCarteTPEntete {
            get {
                return ResourceManager.GetString("ContratPageProblemeDroitCarteTPEntete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Télécharger vos attestations.
        /// </summary>
        public static string ContratTelechargerAttestations {
            get {
                return ResourceManager.GetString("ContratTelechargerAttestations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune demande en ligne n\&apos;est disponible pour le moment.
        /// </summary>
        public static string DemandePageLabelAucuneDemande {
            get {
                return ResourceManager.GetString("DemandePageLabelAucuneDemande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Effectuer une demande.
        /// </summary>
        public static string DemandePageLabelTitre {
            get {
                return ResourceManager.GetString("DemandePageLabelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Demande d&apos;action sociale.
        /// </summary>
        public static string DemandesSollicitationACTION_SOCIALELibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationACTION_SOCIALELibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre demande.
        /// </summary>
        public static string DemandesSollicitationAUTRESLibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationAUTRESLibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Caution immobilière.
        /// </summary>
        public static string DemandesSollicitationCAUTION_IMMOLibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationCAUTION_IMMOLibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changer d&apos;adresse.
        /// </summary>
        public static string DemandesSollicitationCHANGEMENT_ADRESSELibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationCHANGEMENT_ADRESSELibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changer de compte bancaire.
        /// </summary>
        public static string DemandesSollicitationCHANGEMENT_COORDLibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationCHANGEMENT_COORDLibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changer une coordonnée.
        /// </summary>
        public static string DemandesSollicitationCHANGEMENT_COORDONNEESLibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationCHANGEMENT_COORDONNEESLibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Renseignement contrat prévoyance.
        /// </summary>
        public static string DemandesSollicitationCONTRAT_PREVOYANCELibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationCONTRAT_PREVOYANCELibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Renseignement contrat santé.
        /// </summary>
        public static string DemandesSollicitationCONTRAT_SANTELibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationCONTRAT_SANTELibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre demande.
        /// </summary>
        public static string DemandesSollicitationDEFAULTLibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationDEFAULTLibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gestion de votre contrat prévoyance.
        /// </summary>
        public static string DemandesSollicitationGESTION_CONTRATLibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationGESTION_CONTRATLibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gestion de votre contrat santé.
        /// </summary>
        public static string DemandesSollicitationGESTION_SANTELibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationGESTION_SANTELibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Demande liée aux indemnités prévoyanc.
        /// </summary>
        public static string DemandesSollicitationINDEMNITE_PREVOYANCELibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationINDEMNITE_PREVOYANCELibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Demande de radiation du régime.
        /// </summary>
        public static string DemandesSollicitationRADIATIONLibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationRADIATIONLibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre recouvrement.
        /// </summary>
        public static string DemandesSollicitationRECOUVREMENTLibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationRECOUVREMENTLibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre remboursement santé.
        /// </summary>
        public static string DemandesSollicitationREMBOURSEMENT_SANTELibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationREMBOURSEMENT_SANTELibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre remboursement sécurité sociale.
        /// </summary>
        public static string DemandesSollicitationREMBOURSEMENT_SECULibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationREMBOURSEMENT_SECULibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suivre votre demande en cours.
        /// </summary>
        public static string DemandesSollicitationSUIVI_PRISE_EN_CHARGELibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationSUIVI_PRISE_EN_CHARGELibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Effockstuivi.
        /// </summary>
        public static string DemandesSollicitationWEBLibelle {
            get {
                return ResourceManager.GetString("DemandesSollicitationWEBLibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Analyse biologique médicale.
        /// </summary>
        public static string DetailRemboursementTPOE_code_AUD {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_AUD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tiers payant Optique - Equipement.
        /// </summary>
        public static string DetailRemboursementTPOE_code_AUX {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_AUX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dispositif biomédical.
        /// </summary>
        public static string DetailRemboursementTPOE_code_BIO {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_BIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hospitalisation chirurgicale / Forfait journalier hospitalier.
        /// </summary>
        public static string DetailRemboursementTPOE_code_HOSP {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_HOSP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Appareillage.
        /// </summary>
        public static string DetailRemboursementTPOE_code_LPP {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_LPP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Médecine Générale.
        /// </summary>
        public static string DetailRemboursementTPOE_code_MG {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_MG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Médecins spécialistes.
        /// </summary>
        public static string DetailRemboursementTPOE_code_MGS {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_MGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Masseurs kinésithérapeutes.
        /// </summary>
        public static string DetailRemboursementTPOE_code_MK {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_MK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mesures associées.
        /// </summary>
        public static string DetailRemboursementTPOE_code_MS {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_MS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tiers payant Optique.
        /// </summary>
        public static string DetailRemboursementTPOE_code_OPT {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_OPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Prestations en espèces.
        /// </summary>
        public static string DetailRemboursementTPOE_code_PEC {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_PEC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tiers payant Pharmacie.
        /// </summary>
        public static string DetailRemboursementTPOE_code_PH {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_PH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pharmacie.
        /// </summary>
        public static string DetailRemboursementTPOE_code_PH2 {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_PH2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pharmacie.
        /// </summary>
        public static string DetailRemboursementTPOE_code_PH4 {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_PH4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Médicaments à vignettes.
        /// </summary>
        public static string DetailRemboursementTPOE_code_PH7 {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_PH7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Médicaments à vignettes – Remboursement direct.
        /// </summary>
        public static string DetailRemboursementTPOE_code_PH7_L {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_PH7_L", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Médicaments à vignettes – Livret thérapeutique bleu.
        /// </summary>
        public static string DetailRemboursementTPOE_code_PH7L4 {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_PH7L4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pharmacie.
        /// </summary>
        public static string DetailRemboursementTPOE_code_PHAR {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_PHAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Produits de santé divers.
        /// </summary>
        public static string DetailRemboursementTPOE_code_PROD {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_PROD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Radiologie.
        /// </summary>
        public static string DetailRemboursementTPOE_code_RAD {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_RAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Maternité et soins dentaires.
        /// </summary>
        public static string DetailRemboursementTPOE_code_SDENT {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_SDENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Soins externes (soins infirmiers, orthophonie, ergothérapie, etc.).
        /// </summary>
        public static string DetailRemboursementTPOE_code_SE {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_SE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Prestations en nature de l’assurance maladie.
        /// </summary>
        public static string DetailRemboursementTPOE_code_TRA {
            get {
                return ResourceManager.GetString("DetailRemboursementTPOE_code_TRA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Documents juridiques.
        /// </summary>
        public static string DocumentMesDocumentsJuridiques {
            get {
                return ResourceManager.GetString("DocumentMesDocumentsJuridiques", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Envoyer le courrier par mail.
        /// </summary>
        public static string DocumentsPdfViewerPageButtonRecevoirMail {
            get {
                return ResourceManager.GetString("DocumentsPdfViewerPageButtonRecevoirMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guide règlementaire.
        /// </summary>
        public static string DocumentJuridique_LIVRET_JURIDIQUE {
            get {
                return ResourceManager.GetString("DocumentJuridique_LIVRET_JURIDIQUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Règlement mutualiste.
        /// </summary>
        public static string DocumentJuridique_RM {
            get {
                return ResourceManager.GetString("DocumentJuridique_RM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Statuts de l’association.
        /// </summary>
        public static string DocumentJuridique_STATUTS {
            get {
                return ResourceManager.GetString("DocumentJuridique_STATUTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guide règlementaire.
        /// </summary>
        public static string DocumentJuridiqueLibelle_LIVRET_JURIDIQUE {
            get {
                return ResourceManager.GetString("DocumentJuridiqueLibelle_LIVRET_JURIDIQUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Règlement mutualiste.
        /// </summary>
        public static string DocumentJuridiqueLibelle_RM {
            get {
                return ResourceManager.GetString("DocumentJuridiqueLibelle_RM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Statuts de l’association.
        /// </summary>
        public static string DocumentJuridiqueLibelle_STATUTS {
            get {
                return ResourceManager.GetString("DocumentJuridiqueLibelle_STATUTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Documents juridiques.
        /// </summary>
        public static string DocumentsJuridiquesTitre {
            get {
                return ResourceManager.GetString("DocumentsJuridiquesTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucun document juridique n&apos;est disponible pour le moment..
        /// </summary>
        public static string DocumentsJuridiquesVide {
            get {
                return ResourceManager.GetString("DocumentsJuridiquesVide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes courriers.
        /// </summary>
        public static string DocumentsPrevoyanceTitre {
            get {
                return ResourceManager.GetString("DocumentsPrevoyanceTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucun courrier de prévoyance n&apos;est disponible pour le moment..
        /// </summary>
        public static string DocumentsPrevoyanceVide {
            get {
                return ResourceManager.GetString("DocumentsPrevoyanceVide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes guides santé.
        /// </summary>
        public static string DocumentsTitre {
            get {
                return ResourceManager.GetString("DocumentsTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucun guide santé n&apos;est disponible pour le moment..
        /// </summary>
        public static string DocumentsVide {
            get {
                return ResourceManager.GetString("DocumentsVide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Demander le financement de ma fiche.
        /// </summary>
        public static string EditoROBoutonBloc2 {
            get {
                return ResourceManager.GetString("EditoROBoutonBloc2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Je veux choisir des soins.
        /// </summary>
        public static string EditoROBoutonBloc3 {
            get {
                return ResourceManager.GetString("EditoROBoutonBloc3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez payer les soins de santé que vous recevez par carte bancaire ou, sous certaines conditions en espèces ou par chèque si le praticien est conventionné avec l’assurance maladie.
        ///
        ///Dans tous les cas, il vous faudra ensuite attendre le remboursement de la sécurité sociale  1 à 4 jours après le soin suivant le praticien et la transmission électronique par ce dernier.
        ///
        ///N’hésitez pas à contacter l’assurance maladie au numéro habituel ci-dessous ou lancer ameli.fr. .
        /// </summary>
        public static string EditoROtexteBloc2SecuSociale {
            get {
                return ResourceManager.GetString("EditoROtexteBloc2SecuSociale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vérifiez que votre mutuelle a bien reçu l’information de la sécurité sociale concernant votre ordonnance efr.
        ///
        ///Si votre mutuelle ne l’a pas reçu, votre fiche santé n’est pas financée.
        ///
        ///Pour la faire financer, vous pouvez appeler le :
        ///
        ///N’hésitez pas à contacter l’assurance maladie au numéro habituel ci-dessous ou lancer ameli.fr. .
        /// </summary>
        public static string EditoROtexteBloc2SecuSocialeBis {
            get {
                return ResourceManager.GetString("EditoROtexteBloc2SecuSocialeBis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour télécharger la fiche Santé, cliquez :.
        /// </summary>
        public static string EditoROtexteBloc3 {
            get {
                return ResourceManager.GetString("EditoROtexteBloc3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à N’hésitez pas à contacter l’assurance maladie au nouveau numéro :.
        /// </summary>
        public static string EditoROTexteSecuSociale {
            get {
                return ResourceManager.GetString("EditoROTexteSecuSociale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Assurés du régime général hors Alsace-Moselle.
        /// </summary>
        public static string EditoROTitreAssure {
            get {
                return ResourceManager.GetString("EditoROTitreAssure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Finalisez votre fiche.
        /// </summary>
        public static string EditoROTitreBloc2SecuSociale {
            get {
                return ResourceManager.GetString("EditoROTitreBloc2SecuSociale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Financez votre fiche.
        /// </summary>
        public static string EditoROTitreSecuSociale {
            get {
                return ResourceManager.GetString("EditoROTitreSecuSociale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de transmettre vos documents :); une ou plusieurs pièces jointes dépasse la taille limite de 1.5 Mo par document..
        /// </summary>
        public static string ErreurRequeteTropVolumineuse {
            get {
                return ResourceManager.GetString("ErreurRequeteTropVolumineuse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème d’accès au réseau, vérifiez votre connexion internet et réessayez..
        /// </summary>
        public static string ErrorMessageAccesReseau {
            get {
                return ResourceManager.GetString("ErrorMessageAccesReseau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il est temporairement impossible de vous connecter aux Points Accueil pour votre adhésion aux Produits connectés. Vous allez être notifié par mail dès que la solution sera de nouveau disponible.
        ///Cordialement.
        ///Les équipes Points Accueil.
        ///
        ///.
        /// </summary>
        public static string ErrorMessageConnexionLAMIE {
            get {
                return ResourceManager.GetString("ErrorMessageConnexionLAMIE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il n’est pas possible de remplacer votre carte Sésame Vitale car vous bénéficiez d’une complémentaire santé uniquement. Connectez-vous sur ameli.fr ou lancer ameli.fr pour la mettre à jour..
        /// </summary>
        public static string ErrorMessageConnexionPrevSeule {
            get {
                return ResourceManager.GetString("ErrorMessageConnexionPrevSeule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il n&apos;est pas possible de remplacer votre carte &quot;tiers payant&quot; car vous bénéficiez d&apos;une complémentaire santé uniquement. Connectez-vous sur ameli.fr ou lancer ameli.fr pour la mettre à jour..
        /// </summary>
        public static string ErrorMessageConnexionPrevSeuleLamieSante {
            get {
                return ResourceManager.GetString("ErrorMessageConnexionPrevSeuleLamieSante", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Merci de renseigner les deux champs pour pouvoir modifier votre mot de passe.
        /// </summary>
        public static string ErrorMessageErreurChampsModifierMdp {
            get {
                return ResourceManager.GetString("ErrorMessageErreurChampsModifierMdp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fermeture de l&apos;application.
        /// </summary>
        public static string ErrorMessageFermetureApplication {
            get {
                return ResourceManager.GetString("ErrorMessageFermetureApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L’ensemble des champs doivent être complétés pour le changement de coordonnées bancaires. .
        /// </summary>
        public static string ErrorMessageMessageErreurChampsCBPrelevement {
            get {
                return ResourceManager.GetString("ErrorMessageMessageErreurChampsCBPrelevement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L’ensemble des champs doivent être complétés pour le changement de coordonnées bancaires. .
        /// </summary>
        public static string ErrorMessageMessageErreurChampsCBRemboursement {
            get {
                return ResourceManager.GetString("ErrorMessageMessageErreurChampsCBRemboursement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L’ensemble des champs doivent être complétés pour le changement de coordonnées. .
        /// </summary>
        public static string ErrorMessageMessageErreurChampsCoordonneeAdresse {
            get {
                return ResourceManager.GetString("ErrorMessageMessageErreurChampsCoordonneeAdresse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les coordonnées bancaires de prélèvement ne peuvent pas être identiques à celles de remboursement. .
        /// </summary>
        public static string ErrorMessageMessageErreurChampsRemboursementPrelevementIdentiques {
            get {
                return ResourceManager.GetString("ErrorMessageMessageErreurChampsRemboursementPrelevementIdentiques", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous n’êtes pas encore cotisant, il n’est pas possible de mettre à jour votre carte Sésame Vitale..
        /// </summary>
        public static string ErrorMessagePreAdherent {
            get {
                return ResourceManager.GetString("ErrorMessagePreAdherent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un problème est survenu lors du fonctionnement de l\&apos;application. Merci de réessayer dans quelques instants.
        /// </summary>
        public static string ErrorMessageProblemeFonctionnement {
            get {
                return ResourceManager.GetString("ErrorMessageProblemeFonctionnement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de vérifier la validité de vos identifiants.
        ///
        ///Mot de passe oublié ?
        ///Il nous faut valider votre demande afin de poursuivre.
        ///En cliquant sur « Suivant », vous serez redirigé vers notre page de contrôle visiteur.
        ///
        ///Merci de renseigner votre numéro de sécurité sociale et votre date de naissance. Vous pourrez ensuite modifier votre mot de passe..
        /// </summary>
        public static string ErrorMessageVerifierEmailMotDePasse {
            get {
                return ResourceManager.GetString("ErrorMessageVerifierEmailMotDePasse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cette application est désormais obsolète. Vous allez être redirigé vers une version mise à jour..
        /// </summary>
        public static string ErrorMessageVersionApp {
            get {
                return ResourceManager.GetString("ErrorMessageVersionApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attention !.
        /// </summary>
        public static string ErrorTitreMessageAttention {
            get {
                return ResourceManager.GetString("ErrorTitreMessageAttention", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur inattendue !.
        /// </summary>
        public static string ErrorTitreMessageErreur {
            get {
                return ResourceManager.GetString("ErrorTitreMessageErreur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attention.
        /// </summary>
        public static string ErrorTitreMessageErreurChampsCBPrelevement {
            get {
                return ResourceManager.GetString("ErrorTitreMessageErreurChampsCBPrelevement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attention.
        /// </summary>
        public static string ErrorTitreMessageErreurChampsCBRemboursement {
            get {
                return ResourceManager.GetString("ErrorTitreMessageErreurChampsCBRemboursement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attention.
        /// </summary>
        public static string ErrorTitreMessageErreurChampsCoordonneeAdresse {
            get {
                return ResourceManager.GetString("ErrorTitreMessageErreurChampsCoordonneeAdresse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur.
        /// </summary>
        public static string ErrorTitreMessageErreurChampsModifierMdp {
            get {
                return ResourceManager.GetString("ErrorTitreMessageErreurChampsModifierMdp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attention.
        /// </summary>
        public static string ErrorTitreMessageErreurChampsRemboursementPrelevementIdentiques {
            get {
                return ResourceManager.GetString("ErrorTitreMessageErreurChampsRemboursementPrelevementIdentiques", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur.
        /// </summary>
        public static string ErrorTitreMessageErreurConnexion {
            get {
                return ResourceManager.GetString("ErrorTitreMessageErreurConnexion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Information.
        /// </summary>
        public static string ErrorTitreMessageMotDePasseOublie {
            get {
                return ResourceManager.GetString("ErrorTitreMessageMotDePasseOublie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accueil.
        /// </summary>
        public static string HamburgerMenuAccueil {
            get {
                return ResourceManager.GetString("HamburgerMenuAccueil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à     Contrat.
        /// </summary>
        public static string HamburgerMenuContrat {
            get {
                return ResourceManager.GetString("HamburgerMenuContrat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à    Données personnelles.
        /// </summary>
        public static string HamburgerMenuDonneesPersonnelles {
            get {
                return ResourceManager.GetString("HamburgerMenuDonneesPersonnelles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à    Informations cookies.
        /// </summary>
        public static string HamburgerMenuInformationsCookies {
            get {
                return ResourceManager.GetString("HamburgerMenuInformationsCookies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à    Informations personnelles.
        /// </summary>
        public static string HamburgerMenuInformationsPersonnelles {
            get {
                return ResourceManager.GetString("HamburgerMenuInformationsPersonnelles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à    Transmettre un justificatif.
        /// </summary>
        public static string HamburgerMenuJustificatif {
            get {
                return ResourceManager.GetString("HamburgerMenuJustificatif", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à    Mentions légales.
        /// </summary>
        public static string HamburgerMenuMentionsLegales {
            get {
                return ResourceManager.GetString("HamburgerMenuMentionsLegales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nous écrire.
        /// </summary>
        public static string HamburgerMenuNousEcrire {
            get {
                return ResourceManager.GetString("HamburgerMenuNousEcrire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Professionnels de santé.
        /// </summary>
        public static string HamburgerMenuPraticien {
            get {
                return ResourceManager.GetString("HamburgerMenuPraticien", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Prévention Plurielle.
        /// </summary>
        public static string HamburgerMenuPreventionPlurielle {
            get {
                return ResourceManager.GetString("HamburgerMenuPreventionPlurielle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à      Remboursements.
        /// </summary>
        public static string HamburgerMenuRemboursements {
            get {
                return ResourceManager.GetString("HamburgerMenuRemboursements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à        Mes demandes.
        /// </summary>
        public static string HamburgerMenuSuiviDemandes {
            get {
                return ResourceManager.GetString("HamburgerMenuSuiviDemandes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Service indisponible. Veuillez réesayer plus tard.
        /// </summary>
        public static string IndisponibiliteService {
            get {
                return ResourceManager.GetString("IndisponibiliteService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations bancaires.
        /// </summary>
        public static string InformationsBancaires {
            get {
                return ResourceManager.GetString("InformationsBancaires", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Points Accueil prélève vos cotisations par prélèvement SEPA : pour qu\&apos;une demande de changement de RIB soit envoyée à la banque, le service ne peut conserver les anciennes coordonnées.
        ///
        ///Pour votre sécurité, le changement ne sera réellement effectif que 10 jours ouvrés minimum après l\&apos;envoi de cette demande.
        ///
        ///Vous pouvez à tout moment souscrire à nos demandes SEPA depuis votre espace sécurisé.
        ///
        ///Le service aux membres par Points Accueil.
        ///
        ///.
        /// </summary>
        public static string InformationsBanquePrelevements {
            get {
                return ResourceManager.GetString("InformationsBanquePrelevements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Qu\&apos;il s\&apos;agisse de paiements en ligne ou non, veuillez vérifier avec attention les coordonnées de votre compte bancaire pour effectuer votre demande de changement du RIB.
        ///
        ///Nous n\&apos;utilisons pour vos coordonnées bancaires aucun moyen de paiement actuellement sécurisé : un hameçonnage est possible (email, autorisation, courrier du type E.ROB).
        ///
        ///Le RIB qui vous a été communiqué est conforme au format IBAN puisque Points Accueil a le droit d\&apos;utiliser un numéro IBAN (International Bank Account Number) à la place du Numéro de Compte.
        ///
        ///La Caisse des dépôts est agréée European Payment Council depuis 2008 par le Service Banque de France.
        ///Pour envoyer vos demandes à votre banque en vue de leur recevabilité comme ordre de virements utilisables pour vos paiements, il vous suffit de les transmettre par mail via l\&apos;espace sécurisé de l\&apos;application.
        ///
        ///.
        /// </summary>
        public static string InformationsBanqueRemboursements {
            get {
                return ResourceManager.GetString("InformationsBanqueRemboursements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations de connexion.
        /// </summary>
        public static string InformationsConnexion {
            get {
                return ResourceManager.GetString("InformationsConnexion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce formulaire est destiné à la modification de vos informations de connexion personnelles désignées par les mêmes termes « indentification » et « mot de passe » ou « code confidentiel » qui interviennent lors de votre accès aux remboursements ou par demande de modification des informations personnelles sur son mutuelliste.
        ///
        ///Le mot de passe est moins risqué s\&apos;il est demandé par un soi-disant « points accueil associé » en l\&apos;absence justifiée de votre carte en cours de validité.
        ///
        ///Il vous est essentiel de saisir une « adresse mail » valide et « mot de passe » (composé de 4 caractères minimum et 8 maximum soit un code secret composé de 8 chiffres) non communs aux tiers.
        ///
        ///N.B1 : Pour que l\&apos;accès à l\&apos;espace sécurisé soit validé sur votre « identifiant » ou « adresse mail », vous devez préférer l\&apos;abréviation du « prénom » suivie d\&apos;un point, puis du « nom » intégral tel que sportif connu avec en majuscule les premiers caractères, sans caractère spécial comme l&apos;accent « tréma » ou « cédille ».
        ///
        ///N.B2 : Ce n’est ni la mémoire de vos « coordonnées » ni la mutation de vos « droits » que nous avons conservées. Bien au contraire, nos services peuvent y avoir évolué avec le rôle prépondérant de la Carte électronique individuelle ou Sésame Vitale : Le « mot de passe » est moins risqué s\&apos;il est demandé par un soi-disant « points accueil associé » en l\&apos;absence justifiée de votre carte en cours de validité.
        ///Il vous est essentiel de saisir une « adresse mail » valide et « mot de passe » (composé de 4 caractères minimum et 8 maximum soit un code secret composé de 8 chiffres) non commun aux tiers.
        ///
        ///N.B1 : Pour que l\&apos;accès à l\&apos;espace sécurisé soit validé sur votre « identifiant » ou « adresse mail », vous devez préférer l\&apos;abréviation du « prénom » suivie d\&apos;un point, puis du « nom » intégral tel que sportif connu avec en majuscule les premiers caractères, sans caractère spécial comme l&apos;accent « tréma » ou « cédille ».
        ///
        ///N.B2 : Ce n’est ni la mémoire de vos « coordonnées » ni la mutation de vos « droits » que nous avons conservées. Bien au contraire, nos services peuvent y avoir évolué avec le rôle prépondérant de la Carte électronique individuelle ou Sésame Vitale..
        /// </summary>
        public static string InformationsConnexionTexte {
            get {
                return ResourceManager.GetString("InformationsConnexionTexte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez à tout moment décider de changer votre adresse postale.
        ///
        ///Notez que cela impliquera l&apos;envoi de nouvelles demandes pour les prélèvements et les virements.
        ///
        ///.
        /// </summary>
        public static string InformationsCoordonnees {
            get {
                return ResourceManager.GetString("InformationsCoordonnees", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attestation de compte.
        /// </summary>
        public static string InformationsModalBanque_attestationSepa {
            get {
                return ResourceManager.GetString("InformationsModalBanque_attestationSepa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changement de référence bancaire pour les prélèvements.
        /// </summary>
        public static string InformationsModalBanque_changementRIB_prelevement {
            get {
                return ResourceManager.GetString("InformationsModalBanque_changementRIB_prelevement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changement de référence bancaire pour les prélèvements et les versements.
        /// </summary>
        public static string InformationsModalBanque_changementRIB_prelevement_et_remboursement {
            get {
                return ResourceManager.GetString("InformationsModalBanque_changementRIB_prelevement_et_remboursement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changement de référence bancaire pour les versements.
        /// </summary>
        public static string InformationsModalBanque_changementRIB_remboursement {
            get {
                return ResourceManager.GetString("InformationsModalBanque_changementRIB_remboursement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Agence.
        /// </summary>
        public static string InformationsModificationAgence {
            get {
                return ResourceManager.GetString("InformationsModificationAgence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à BIC.
        /// </summary>
        public static string InformationsModificationBic {
            get {
                return ResourceManager.GetString("InformationsModificationBic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Identiques aux prélèvements.
        /// </summary>
        public static string InformationsModificationDescriptionIdentiques {
            get {
                return ResourceManager.GetString("InformationsModificationDescriptionIdentiques", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changement pour les prélèvements uniquement.
        /// </summary>
        public static string InformationsModificationDescriptionPrelevements {
            get {
                return ResourceManager.GetString("InformationsModificationDescriptionPrelevements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changement pour les remboursements uniquement.
        /// </summary>
        public static string InformationsModificationDescriptionRemboursements {
            get {
                return ResourceManager.GetString("InformationsModificationDescriptionRemboursements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IBAN.
        /// </summary>
        public static string InformationsModificationIban {
            get {
                return ResourceManager.GetString("InformationsModificationIban", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Si les comptes sont identiques.
        /// </summary>
        public static string InformationsModificationInformationsIdentiques {
            get {
                return ResourceManager.GetString("InformationsModificationInformationsIdentiques", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mon RIB.
        /// </summary>
        public static string InformationsModificationMonRib {
            get {
                return ResourceManager.GetString("InformationsModificationMonRib", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Prélèvements.
        /// </summary>
        public static string InformationsModificationPrelevements {
            get {
                return ResourceManager.GetString("InformationsModificationPrelevements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Remboursements.
        /// </summary>
        public static string InformationsModificationRemboursements {
            get {
                return ResourceManager.GetString("InformationsModificationRemboursements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Adresse électronique :.
        /// </summary>
        public static string InformationsModifierAdresseEmail {
            get {
                return ResourceManager.GetString("InformationsModifierAdresseEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Banque :.
        /// </summary>
        public static string InformationsModifierBanque {
            get {
                return ResourceManager.GetString("InformationsModifierBanque", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bureau télégraphique :.
        /// </summary>
        public static string InformationsModifierBTQ {
            get {
                return ResourceManager.GetString("InformationsModifierBTQ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations de connexion.
        /// </summary>
        public static string InformationsModifierConnexion {
            get {
                return ResourceManager.GetString("InformationsModifierConnexion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .
        /// </summary>
        public static string InformationsModifierCoordonnees {
            get {
                return ResourceManager.GetString("InformationsModifierCoordonnees", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Je suis marié(e) ou pacsé(e) et je souhaite changer de nom.
        /// </summary>
        public static string InformationsModifierCoordonneesChangementNom {
            get {
                return ResourceManager.GetString("InformationsModifierCoordonneesChangementNom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Je souhaite changer de RIB.
        /// </summary>
        public static string InformationsModifierCoordonneesMutation {
            get {
                return ResourceManager.GetString("InformationsModifierCoordonneesMutation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code postal :.
        /// </summary>
        public static string InformationsModifierCP {
            get {
                return ResourceManager.GetString("InformationsModifierCP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Complément d’information :.
        /// </summary>
        public static string InformationsModifierCplt1 {
            get {
                return ResourceManager.GetString("InformationsModifierCplt1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Complément d’information :.
        /// </summary>
        public static string InformationsModifierCplt2 {
            get {
                return ResourceManager.GetString("InformationsModifierCplt2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Complément d’information :.
        /// </summary>
        public static string InformationsModifierCplt3 {
            get {
                return ResourceManager.GetString("InformationsModifierCplt3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Identifiant :.
        /// </summary>
        public static string InformationsModifierIdentifiant {
            get {
                return ResourceManager.GetString("InformationsModifierIdentifiant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom :.
        /// </summary>
        public static string InformationsModifierNomVoie {
            get {
                return ResourceManager.GetString("InformationsModifierNomVoie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Numéro :.
        /// </summary>
        public static string InformationsModifierNumero {
            get {
                return ResourceManager.GetString("InformationsModifierNumero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pays :.
        /// </summary>
        public static string InformationsModifierPays {
            get {
                return ResourceManager.GetString("InformationsModifierPays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléphone fixe :.
        /// </summary>
        public static string InformationsModifierTelFixe {
            get {
                return ResourceManager.GetString("InformationsModifierTelFixe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléphone portable :.
        /// </summary>
        public static string InformationsModifierTelPort {
            get {
                return ResourceManager.GetString("InformationsModifierTelPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de voie :.
        /// </summary>
        public static string InformationsModifierTypeVoie {
            get {
                return ResourceManager.GetString("InformationsModifierTypeVoie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Localité : .
        /// </summary>
        public static string InformationsModifierVille {
            get {
                return ResourceManager.GetString("InformationsModifierVille", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  email non renseigné .
        /// </summary>
        public static string InformationsPersonnellesLabelAdresseEmailAbsent {
            get {
                return ResourceManager.GetString("InformationsPersonnellesLabelAdresseEmailAbsent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre code de parrainage :.
        /// </summary>
        public static string InformationsPersonnellesLabelCodeParrainage {
            get {
                return ResourceManager.GetString("InformationsPersonnellesLabelCodeParrainage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IBAN prélèvement non renseigné .
        /// </summary>
        public static string InformationsPersonnellesLabelPrelevementAbsent {
            get {
                return ResourceManager.GetString("InformationsPersonnellesLabelPrelevementAbsent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IBAN remboursement non renseigné .
        /// </summary>
        public static string InformationsPersonnellesLabelRemboursementAbsent {
            get {
                return ResourceManager.GetString("InformationsPersonnellesLabelRemboursementAbsent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléphone non renseigné .
        /// </summary>
        public static string InformationsPersonnellesLabelTelAbsent {
            get {
                return ResourceManager.GetString("InformationsPersonnellesLabelTelAbsent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations personnelles.
        /// </summary>
        public static string InformationsPersonnellesLabelTitre {
            get {
                return ResourceManager.GetString("InformationsPersonnellesLabelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour réinitialiser votre mot de passe, touchez ce texte : la page de réinitialisation s\'ouvrira dans votre navigateur.
        /// </summary>
        public static string InformationsResetMdpTexte {
            get {
                return ResourceManager.GetString("InformationsResetMdpTexte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mot de passe oublié.
        /// </summary>
        public static string InformationsResetMdpTitle {
            get {
                return ResourceManager.GetString("InformationsResetMdpTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes demandes.
        /// </summary>
        public static string LabelPageMesDemandes {
            get {
                return ResourceManager.GetString("LabelPageMesDemandes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème serveur.
        /// </summary>
        public static string LabelProfessionnelSanteErreurService {
            get {
                return ResourceManager.GetString("LabelProfessionnelSanteErreurService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionner maximum 3 types de soins.
        /// </summary>
        public static string LabelSelectionTypeSoins {
            get {
                return ResourceManager.GetString("LabelSelectionTypeSoins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connexion.
        /// </summary>
        public static string LoginPageButtonConnexion {
            get {
                return ResourceManager.GetString("LoginPageButtonConnexion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Comment accéder au service ?
        ///Ce service est complémentaire à notre Espace Privé.
        ///Vous disposez déjà d\u2019un compte Espace Privé ? Si vous êtes un nouveau sociétaire Prévoyance, vous disposez déjà d\u2019un compte sur l\u2019espace privé de notre site service.
        ///Si vous n\u2019avez jamais utilisé votre compte, contactez notre service client pour vous aider à l\u2019activer et le sécuriser.
        ///Si vous n\u2019êtes pas connu de nos services, notamment si vous êtes assuré Santé chez nous sans adhésion Prévoyance, nous ne sommes pas en mesure de vous fournir ces accès..
        /// </summary>
        public static string LoginPageLabelAide {
            get {
                return ResourceManager.GetString("LoginPageLabelAide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Identifiant.
        /// </summary>
        public static string LoginPageLabelIdentifiant {
            get {
                return ResourceManager.GetString("LoginPageLabelIdentifiant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mémoriser connexion.
        /// </summary>
        public static string LoginPageLabelMemoriser {
            get {
                return ResourceManager.GetString("LoginPageLabelMemoriser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mot de passe oublié ?.
        /// </summary>
        public static string LoginPageLabelOubli {
            get {
                return ResourceManager.GetString("LoginPageLabelOubli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mot de passe.
        /// </summary>
        public static string LoginPageLabelPassword {
            get {
                return ResourceManager.GetString("LoginPageLabelPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connexion.
        /// </summary>
        public static string LoginPageLabelTitre {
            get {
                return ResourceManager.GetString("LoginPageLabelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Première connexion ?.
        /// </summary>
        public static string LoginPageUrlCreationCompte {
            get {
                return ResourceManager.GetString("LoginPageUrlCreationCompte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nouveau message.
        /// </summary>
        public static string MaMessagerieNouveauMessage {
            get {
                return ResourceManager.GetString("MaMessagerieNouveauMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Messagerie.
        /// </summary>
        public static string MaMessagerieTitre {
            get {
                return ResourceManager.GetString("MaMessagerieTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ma carte.
        /// </summary>
        public static string MenuPageButtonCarte {
            get {
                return ResourceManager.GetString("MenuPageButtonCarte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes contrats.
        /// </summary>
        public static string MenuPageButtonContrat {
            get {
                return ResourceManager.GetString("MenuPageButtonContrat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations personnelles.
        /// </summary>
        public static string MenuPageButtonInfosPerso {
            get {
                return ResourceManager.GetString("MenuPageButtonInfosPerso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Messagerie.
        /// </summary>
        public static string MenuPageButtonMessagerie {
            get {
                return ResourceManager.GetString("MenuPageButtonMessagerie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mon contrat.
        /// </summary>
        public static string MenuPageButtonProfessionnel {
            get {
                return ResourceManager.GetString("MenuPageButtonProfessionnel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes demandes en cours.
        /// </summary>
        public static string MenuPageLabelAccesRapide {
            get {
                return ResourceManager.GetString("MenuPageLabelAccesRapide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cet assuré ne dispose pas encore de remboursements..
        /// </summary>
        public static string MenuPageLabelAucunRemboursement {
            get {
                return ResourceManager.GetString("MenuPageLabelAucunRemboursement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes remboursements.
        /// </summary>
        public static string MenuPageLabelRemboursements {
            get {
                return ResourceManager.GetString("MenuPageLabelRemboursements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voir plus...
        /// </summary>
        public static string MenuPageLabelVoirPlus {
            get {
                return ResourceManager.GetString("MenuPageLabelVoirPlus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous allez entrer en contact avec nos services Points Accueil pour une demande relative à votre contrat santé.
        ///Il vous sera demandé de choisir un motif en guise d\u2019objet de votre demande et de saisir votre message que vous pourrez accompagner d\u2019un justificatif photo ou scanné selon vos besoins.
        ///
        ///En cas d\u2019urgence, contactez notre service client..
        /// </summary>
        public static string MessageAlertCallContact {
            get {
                return ResourceManager.GetString("MessageAlertCallContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous allez entrer en contact avec la caisse d\u2019Assurance Maladie du Val de Marne..
        /// </summary>
        public static string MessageAlertCallCPAM {
            get {
                return ResourceManager.GetString("MessageAlertCallCPAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous allez entrer en contact avec nos services Points Accueil pour une demande administrative l\u2019URM 94 ou sur les règles de facturation ou remboursement.
        ///Il vous sera demandé de choisir un motif en guise d\u2019objet de votre demande et de saisir votre message que vous pourrez accompagner d\u2019un justificatif photo ou scanné selon vos besoins.
        ///
        ///En cas d\u2019urgence, contactez notre service client.
        ///
        ///Ne supprimez aucun objet indispensable au suivi de cette requête comme la date exacte de demande, son numéro ou encore la pièce jointe de requête éventuelle. Important : Dans le cadre d\u2019une réponse médicale, l\u2019agrément dentaire ou les équipements médicaux, ne touchez en aucun cas les informations détaillées correspondant à des frais de santé, d\u2019hospitalisation ou de traitements..
        /// </summary>
        public static string MessageAlertCallMutuelle {
            get {
                return ResourceManager.GetString("MessageAlertCallMutuelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes pièces jointes.
        /// </summary>
        public static string MessageireVosPiecesJointes {
            get {
                return ResourceManager.GetString("MessageireVosPiecesJointes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez saisir votre message.
        /// </summary>
        public static string MessagerieDetailPageReponsePlaceholder {
            get {
                return ResourceManager.GetString("MessagerieDetailPageReponsePlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nouvelle discussion.
        /// </summary>
        public static string MessagerieNouvelleDiscusion {
            get {
                return ResourceManager.GetString("MessagerieNouvelleDiscusion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à (<AUCUN>).
        /// </summary>
        public static string MessagerieNouvelleDiscusionNatureDemande {
            get {
                return ResourceManager.GetString("MessagerieNouvelleDiscusionNatureDemande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à (Aucun).
        /// </summary>
        public static string MessagerieNouvelleDiscusionObjetDemande {
            get {
                return ResourceManager.GetString("MessagerieNouvelleDiscusionObjetDemande", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à &lt;Non sélectionnée&gt;.
        /// </summary>
        public static string MessagerieSelectionTypePieceJointe {
            get {
                return ResourceManager.GetString("MessagerieSelectionTypePieceJointe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ne plus afficher ce message.
        /// </summary>
        public static string NePlusAfficherIndispoMain {
            get {
                return ResourceManager.GetString("NePlusAfficherIndispoMain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non.
        /// </summary>
        public static string Non {
            get {
                return ResourceManager.GetString("Non", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contenu de votre message.
        /// </summary>
        public static string NousEcrireMessageLabel {
            get {
                return ResourceManager.GetString("NousEcrireMessageLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre question.
        /// </summary>
        public static string NousEcrireMessagePlaceholder {
            get {
                return ResourceManager.GetString("NousEcrireMessagePlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Objet de votre demande.
        /// </summary>
        public static string NousEcrireObjetLabel {
            get {
                return ResourceManager.GetString("NousEcrireObjetLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le sinistre ?.
        /// </summary>
        public static string NousEcrireObjetPlaceholder {
            get {
                return ResourceManager.GetString("NousEcrireObjetPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre question sur.
        /// </summary>
        public static string NousEcrirePageObjetDefaut {
            get {
                return ResourceManager.GetString("NousEcrirePageObjetDefaut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nous écrire.
        /// </summary>
        public static string NousEcrireTitre {
            get {
                return ResourceManager.GetString("NousEcrireTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nature de votre demande.
        /// </summary>
        public static string NousEcrireTypeDemandeLabel {
            get {
                return ResourceManager.GetString("NousEcrireTypeDemandeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ok.
        /// </summary>
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ou.
        /// </summary>
        public static string ou {
            get {
                return ResourceManager.GetString("ou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Oui.
        /// </summary>
        public static string Oui {
            get {
                return ResourceManager.GetString("Oui", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Consulter le site.
        /// </summary>
        public static string PreventionPlurielleBtConsulterSite {
            get {
                return ResourceManager.GetString("PreventionPlurielleBtConsulterSite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Prévention Plurielle.
        /// </summary>
        public static string PreventionPlurielleLabelTitre {
            get {
                return ResourceManager.GetString("PreventionPlurielleLabelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retrouvez tous les bienfaits de l’activité physique pour votre santé avec Prévention Plurielle.
        ///
        ///Prévention Plurielle est un programme de remises en forme sous forme de véritables ateliers santé interactifs qui sont dédiés aux personnes atteintes de maladies chroniques mais aussi à celles sédentaires, à risque ou présentant des facteurs de risques. L’activité physique y est régulière et prend en compte les capacités physiques, fonctionnelles et psychologiques de chaque personne.
        ///
        ///Que vous soyez jeune ou plus âgé, valide ou en situation de handicap, consultez avec votre praticien ce programme pour choisir le groupe le mieux adapté à vos besoins..
        /// </summary>
        public static string PreventionPlurielleTexte {
            get {
                return ResourceManager.GetString("PreventionPlurielleTexte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Problème de récupération de votre localisation. Merci de vérifier votre localisation (GPS, Wifi, Itinérance).
        /// </summary>
        public static string ProblemeGeolocalisation {
            get {
                return ResourceManager.GetString("ProblemeGeolocalisation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le code postal doit contenir 4 chiffres..
        /// </summary>
        public static string ProfessionnelSantePageAlertCodePostal {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageAlertCodePostal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de résultats pour le code postal..
        /// </summary>
        public static string ProfessionnelSantePageAlertCPNoResult {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageAlertCPNoResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rechercher autour.
        /// </summary>
        public static string ProfessionnelSantePageLabelButtonAutour {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageLabelButtonAutour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Se rendre.
        /// </summary>
        public static string ProfessionnelSantePageLabelItineraire {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageLabelItineraire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ou.
        /// </summary>
        public static string ProfessionnelSantePageLabelOu {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageLabelOu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Trouver un partenariat AG2R LA MONDIALE.
        /// </summary>
        public static string ProfessionnelSantePageLabelSanteClairBouton {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageLabelSanteClairBouton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AG2R La Mondiale, assureur majeur de protection bucco-dentaire, a retenu Santéclair pour proposer aux assurés intéressés un réseau de professionnels de santé aux prix maîtrisés.
        ///
        ///Ces partenariats se concrétisent notamment par des accords tarifaires avec les prestataires.
        ///
        /// .
        /// </summary>
        public static string ProfessionnelSantePageLabelSanteClairMessage {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageLabelSanteClairMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Partenariat AG2R La Mondiale et Santéclair.
        /// </summary>
        public static string ProfessionnelSantePageLabelSanteClairTitre {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageLabelSanteClairTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résultats.
        /// </summary>
        public static string ProfessionnelSantePageLabelSelectionTitre {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageLabelSelectionTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionner un type de soins.
        /// </summary>
        public static string ProfessionnelSantePageLabelSelectionTypeSoins {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageLabelSelectionTypeSoins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mon réseau.
        /// </summary>
        public static string ProfessionnelSantePageLabelTitre {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageLabelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Se rendre.
        /// </summary>
        public static string ProfessionnelSantePageListSyRendre {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageListSyRendre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléphoner.
        /// </summary>
        public static string ProfessionnelSantePageListTelephoner {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageListTelephoner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Saisir un code postal.
        /// </summary>
        public static string ProfessionnelSantePagePlaceHolderCodePostal {
            get {
                return ResourceManager.GetString("ProfessionnelSantePagePlaceHolderCodePostal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionner.
        /// </summary>
        public static string ProfessionnelSantePageSelectionner {
            get {
                return ResourceManager.GetString("ProfessionnelSantePageSelectionner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Partenariat AG2R LA MONDIALE et Santélcair.
        /// </summary>
        public static string ProfessionnelSanteSanteClairPageLabelTitre {
            get {
                return ResourceManager.GetString("ProfessionnelSanteSanteClairPageLabelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes relevés mensuels.
        /// </summary>
        public static string ReleveleMensuelPageLabelTitre {
            get {
                return ResourceManager.GetString("ReleveleMensuelPageLabelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Total payé.
        /// </summary>
        public static string ReleveMensuelPageLblTotal {
            get {
                return ResourceManager.GetString("ReleveMensuelPageLblTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes relevés mensuels.
        /// </summary>
        public static string ReleveMensuelTitre {
            get {
                return ResourceManager.GetString("ReleveMensuelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Total sur la période :.
        /// </summary>
        public static string ReleveMensuelTotalPeriode {
            get {
                return ResourceManager.GetString("ReleveMensuelTotalPeriode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Envoyer le courrier par mail.
        /// </summary>
        public static string RemboursementDetailPageButtonRecevoirMail {
            get {
                return ResourceManager.GetString("RemboursementDetailPageButtonRecevoirMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Détail du remboursement.
        /// </summary>
        public static string RemboursementDetailPageLabelTitre {
            get {
                return ResourceManager.GetString("RemboursementDetailPageLabelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Glisser la liste vers le bas pour les mois précédents.
        /// </summary>
        public static string RemboursementPageAideScroll {
            get {
                return ResourceManager.GetString("RemboursementPageAideScroll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Prévoyance.
        /// </summary>
        public static string RemboursementPageBoutonPrevoyance {
            get {
                return ResourceManager.GetString("RemboursementPageBoutonPrevoyance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Santé.
        /// </summary>
        public static string RemboursementPageBoutonSante {
            get {
                return ResourceManager.GetString("RemboursementPageBoutonSante", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ma carte.
        /// </summary>
        public static string RemboursementPageButtonCarte {
            get {
                return ResourceManager.GetString("RemboursementPageButtonCarte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes décomptes.
        /// </summary>
        public static string RemboursementPageButtonDecomptesPrevoyance {
            get {
                return ResourceManager.GetString("RemboursementPageButtonDecomptesPrevoyance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations personnelles.
        /// </summary>
        public static string RemboursementPageButtonInfos {
            get {
                return ResourceManager.GetString("RemboursementPageButtonInfos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Messagerie.
        /// </summary>
        public static string RemboursementPageButtonMessagerie {
            get {
                return ResourceManager.GetString("RemboursementPageButtonMessagerie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes relevés mensuels.
        /// </summary>
        public static string RemboursementPageButtonRelevesMensuels {
            get {
                return ResourceManager.GetString("RemboursementPageButtonRelevesMensuels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes remboursements.
        /// </summary>
        public static string RemboursementPageButtonRemboursements {
            get {
                return ResourceManager.GetString("RemboursementPageButtonRemboursements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cet assuré ne dispose pas encore de remboursements..
        /// </summary>
        public static string RemboursementPageLabelAucunRemboursement {
            get {
                return ResourceManager.GetString("RemboursementPageLabelAucunRemboursement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mes remboursements.
        /// </summary>
        public static string RemboursementPageLabelTitre {
            get {
                return ResourceManager.GetString("RemboursementPageLabelTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Décompte prévoyance.
        /// </summary>
        public static string RembousementDetailPageLibelleRemboursementPrevoyance {
            get {
                return ResourceManager.GetString("RembousementDetailPageLibelleRemboursementPrevoyance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Remboursement santé.
        /// </summary>
        public static string RembousementDetailPageLibelleRemboursementSante {
            get {
                return ResourceManager.GetString("RembousementDetailPageLibelleRemboursementSante", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le compte bancaire pour le prélèvement et la coordonnée bancaire pour le remboursement sont modifiés sur votre compte !.
        /// </summary>
        public static string RetourMessageOkModifierCompteBancaire {
            get {
                return ResourceManager.GetString("RetourMessageOkModifierCompteBancaire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre adresse postale sera modifiée dès acceptation par votre mutuelle.
        /// </summary>
        public static string RetourMessageOkModifierCoordonnee {
            get {
                return ResourceManager.GetString("RetourMessageOkModifierCoordonnee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modification effectuée.
        /// </summary>
        public static string RetourTitreMessageOkModifierCompteBancaire {
            get {
                return ResourceManager.GetString("RetourTitreMessageOkModifierCompteBancaire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Adresse postale.
        /// </summary>
        public static string RetourTitreMessageOkModifierCoordonnee {
            get {
                return ResourceManager.GetString("RetourTitreMessageOkModifierCoordonnee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre mot de passe a été changé avec succès..
        /// </summary>
        public static string RetourTitreMessageOkModifierMdp {
            get {
                return ResourceManager.GetString("RetourTitreMessageOkModifierMdp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionnez.
        /// </summary>
        public static string Selectionnez {
            get {
                return ResourceManager.GetString("Selectionnez", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inscrivez-vous aussi ! Les univers immobilier, gestion de patrimoine, vie professionnel et personnel vont vous être ouverts avec cet immense service complémentaire que vous propose votre mutuelle Points Accueil d\&apos;espace privé ! Un service majeur aussi avec une cagnotte de points à gagner ! Par exemple : des points = des cadeaux ! Cliquez sur le lien ci-dessous et adhérez immédiatement à notre « Espace privé ».
        ///
        ///Pour ne pas oublier, à l\&apos;occasion de toutes vos actions et activités, merci de cliquer concrètement sur notre « points accueil », c\&apos;est toujours plus pour vous !.
        /// </summary>
        public static string TextePartagerParrainage {
            get {
                return ResourceManager.GetString("TextePartagerParrainage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Faire un appel.
        /// </summary>
        public static string TitleAlertMessageCallContact {
            get {
                return ResourceManager.GetString("TitleAlertMessageCallContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contacter l\u2019urssaf du Languedoc Roussillon.
        /// </summary>
        public static string TitleAlertMessageCallCPAM {
            get {
                return ResourceManager.GetString("TitleAlertMessageCallCPAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Faire un appel.
        /// </summary>
        public static string TitleAlertMessageCallMutuelle {
            get {
                return ResourceManager.GetString("TitleAlertMessageCallMutuelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L’assureur santé est seul juge de la prise en charge des frais.
        ///
        ///Il est possible que la prise en charge ne soit que partielle au regard des dispositions des contrats ou de la réglementation.
        ///
        ///Dans un tel cas, vous pouvez obtenir une information immédiate par internet (Mon suivi de demandes) ou lancer ameli.fr ou programmer un rappel avec votre conseiller Santé..
        /// </summary>
        public static string TransmettreDocumentPageAttentionTexte {
            get {
                return ResourceManager.GetString("TransmettreDocumentPageAttentionTexte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Santé.
        /// </summary>
        public static string TransmettreDocumentPageDomaineDefaut {
            get {
                return ResourceManager.GetString("TransmettreDocumentPageDomaineDefaut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur serveur, veuillez réessayer.
        /// </summary>
        public static string TransmettreDocumentPageEnvoiEchecMessage {
            get {
                return ResourceManager.GetString("TransmettreDocumentPageEnvoiEchecMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Envoi non effectué.
        /// </summary>
        public static string TransmettreDocumentPageEnvoiEchecTitre {
            get {
                return ResourceManager.GetString("TransmettreDocumentPageEnvoiEchecTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci pour votre envoi!.
        /// </summary>
        public static string TransmettreDocumentPageEnvoiSuccesMessage {
            get {
                return ResourceManager.GetString("TransmettreDocumentPageEnvoiSuccesMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vos documents ont bien été transmis et seront rapidement traités par nos services..
        /// </summary>
        public static string TransmettreDocumentPageEnvoiSuccesTitre {
            get {
                return ResourceManager.GetString("TransmettreDocumentPageEnvoiSuccesTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour scanner des documents, vous devez autoriser l\u2019application à utiliser votre appareil photo. Pour ce faire : Menu Système -&gt; Applications -&gt; Points Accueil -&gt; Autorisations, cliquez sur l\u2019interrupteur &quot;Appareil Photo&quot; pour l\u2019activer.
        /// </summary>
        public static string TransmettreDocumentPagePermissionErreurLibelle {
            get {
                return ResourceManager.GetString("TransmettreDocumentPagePermissionErreurLibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accès Appareil photo non autorisé.
        /// </summary>
        public static string TransmettreDocumentPagePermissionErreurTitre {
            get {
                return ResourceManager.GetString("TransmettreDocumentPagePermissionErreurTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de faire la sélection d\u2019une pièce jointe pour transmettre vos documents..
        /// </summary>
        public static string TransmettreDocumentPagePJAbsente {
            get {
                return ResourceManager.GetString("TransmettreDocumentPagePJAbsente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accéder à mes fichiers.
        /// </summary>
        public static string TransmettreDocumentPagePlaceholderFichier {
            get {
                return ResourceManager.GetString("TransmettreDocumentPagePlaceholderFichier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour un document que vous souhaitez transmettre plus grand que 1.5 Mo, merci de le vérifier, de le scanner de nouveau avec une réduction de résolution sans modifier la lisibilité de votre original..
        /// </summary>
        public static string TransmettreDocumentPageTailleErreurLibelle {
            get {
                return ResourceManager.GetString("TransmettreDocumentPageTailleErreurLibelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier trop volumineux.
        /// </summary>
        public static string TransmettreDocumentPageTailleErreurTitre {
            get {
                return ResourceManager.GetString("TransmettreDocumentPageTailleErreurTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Décompte.
        /// </summary>
        public static string TransmettreDocumentPageTypeDefaut {
            get {
                return ResourceManager.GetString("TransmettreDocumentPageTypeDefaut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Annuler.
        /// </summary>
        public static string TransmettreUnJustificatifAnnulerBoutonLabel {
            get {
                return ResourceManager.GetString("TransmettreUnJustificatifAnnulerBoutonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ayant droit concerné, si besoin.
        /// </summary>
        public static string TransmettreUnJustificatifAyantDroitLabel {
            get {
                return ResourceManager.GetString("TransmettreUnJustificatifAyantDroitLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez indiquer une information complémentaire.
        /// </summary>
        public static string TransmettreUnJustificatifDescriptionLabel {
            get {
                return ResourceManager.GetString("TransmettreUnJustificatifDescriptionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///     Domaine concerné.
        /// </summary>
        public static string TransmettreUnJustificatifDomaineLabel {
            get {
                return ResourceManager.GetString("TransmettreUnJustificatifDomaineLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à     Pièce jointe (1.5Mo maximum).
        /// </summary>
        public static string TransmettreUnJustificatifFichierLabel {
            get {
                return ResourceManager.GetString("TransmettreUnJustificatifFichierLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à   .
        /// </summary>
        public static string TransmettreUnJustificatifTailleFichierLabel {
            get {
                return ResourceManager.GetString("TransmettreUnJustificatifTailleFichierLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à        Transmettre un justificatif.
        /// </summary>
        public static string TransmettreUnJustificatifTitre {
            get {
                return ResourceManager.GetString("TransmettreUnJustificatifTitre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à     Type de document.
        /// </summary>
        public static string TransmettreUnJustificatifTypeDocumentLabel {
            get {
                return ResourceManager.GetString("TransmettreUnJustificatifTypeDocumentLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à   Le fichier doit être du type Pdf, Jpg ou Png..
        /// </summary>
        public static string TransmettreUnJustificatifTypeFichierLabel {
            get {
                return ResourceManager.GetString("TransmettreUnJustificatifTypeFichierLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Envoyer.
        /// </summary>
        public static string TransmettreUnJustificatifValiderBoutonLabel {
            get {
                return ResourceManager.GetString("TransmettreUnJustificatifValiderBoutonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter un assuré.
        /// </summary>
        public static string TypeObjetEchangeOE_AJOUTER_AYANT_DROIT {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_AJOUTER_AYANT_DROIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Je m&apos;inscris et je souhaite changer de niveau de garantie, souhaiter installer ou acquérir un équipement médical et je souhaite connaître mes possibilités de financement.
        /// </summary>
        public static string TypeObjetEchangeOE_CHANGER_COMPLEMENTAIRE_SANTE {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_CHANGER_COMPLEMENTAIRE_SANTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changer de RIB (virement SEPA).
        /// </summary>
        public static string TypeObjetEchangeOE_CHANGER_COORDONNEE_BANCAIRE {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_CHANGER_COORDONNEE_BANCAIRE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Communiquer mon NNI.
        /// </summary>
        public static string TypeObjetEchangeOE_COMMUNIQUER_NNI {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_COMMUNIQUER_NNI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Joindre un décompte ou facture médicale, laboratoire ou pharmacie &quot;ordonnance&quot; non reçu via télétransmission.
        /// </summary>
        public static string TypeObjetEchangeOE_DECLARER_DECOMPTE {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_DECLARER_DECOMPTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Déclarer une facture ou décompte dentaire.
        /// </summary>
        public static string TypeObjetEchangeOE_DECLARER_FACT_DENTAIRE {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_DECLARER_FACT_DENTAIRE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Déclarer une facture ou décompte optique.
        /// </summary>
        public static string TypeObjetEchangeOE_DECLARER_FACT_OPTIQUE {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_DECLARER_FACT_OPTIQUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Déclarer mon hospitalisation.
        /// </summary>
        public static string TypeObjetEchangeOE_DECLARER_HOSPITALISATION {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_DECLARER_HOSPITALISATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Signaler votre délai de carence à l&apos;étranger.
        /// </summary>
        public static string TypeObjetEchangeOE_DECLARER_SEJOUR_ETRANGER {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_DECLARER_SEJOUR_ETRANGER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Demander un devis.
        /// </summary>
        public static string TypeObjetEchangeOE_DEMANDER_DEVIS {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_DEMANDER_DEVIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cotisation.
        /// </summary>
        public static string TypeObjetEchangeOE_MA_COTISATION {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_MA_COTISATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mettre en télétransmission (Soins en ligne) une facture ou un courrier dentaire.
        /// </summary>
        public static string TypeObjetEchangeOE_METTRE_TELETRANSMISSION {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_METTRE_TELETRANSMISSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résiliation.
        /// </summary>
        public static string TypeObjetEchangeOE_MODALITE_RESILIATION {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_MODALITE_RESILIATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Demander un changement d&apos;échéance tarifaire (fréquence de paiement et date de prélèvement usuel).
        /// </summary>
        public static string TypeObjetEchangeOE_MODE_PRELEVEMENT {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_MODE_PRELEVEMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Possibilités de financement.
        /// </summary>
        public static string TypeObjetEchangeOE_POSSIBILITES_DE_FINANCEMENT {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_POSSIBILITES_DE_FINANCEMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retirer une télétransmission.
        /// </summary>
        public static string TypeObjetEchangeOE_RETIRER_TELETRANSMISSION {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_RETIRER_TELETRANSMISSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suivre mon remboursement.
        /// </summary>
        public static string TypeObjetEchangeOE_SUIVRE_REMBOURSEMENT {
            get {
                return ResourceManager.GetString("TypeObjetEchangeOE_SUIVRE_REMBOURSEMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à    Acte de mariage.
        /// </summary>
        public static string TypePieceJointeOE_ACTE_DE_MARIAGE {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_ACTE_DE_MARIAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à    Acte de naissance.
        /// </summary>
        public static string TypePieceJointeOE_ACTE_DE_NAISSANCE {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_ACTE_DE_NAISSANCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à    Fiche santé ou Attestation ou Fiche AME.
        /// </summary>
        public static string TypePieceJointeOE_ATTESTATION_DROIT {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_ATTESTATION_DROIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à   Bulletin d\&apos;adhésion.
        /// </summary>
        public static string TypePieceJointeOE_BULLETIN_D_ADHESION {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_BULLETIN_D_ADHESION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à    Décompte.
        /// </summary>
        public static string TypePieceJointeOE_DECOMPTE_ASSURANCE_MALADIE_OBLIGATOIRE {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_DECOMPTE_ASSURANCE_MALADIE_OBLIGATOIRE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à    Devis.
        /// </summary>
        public static string TypePieceJointeOE_DEVIS {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_DEVIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à     Facture / Prescription chirurgicale.
        /// </summary>
        public static string TypePieceJointeOE_FACTURE_DENTAIRE {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_FACTURE_DENTAIRE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à    Prescription / Facture hospitalisation.
        /// </summary>
        public static string TypePieceJointeOE_FACTURE_HOSPITALISATION {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_FACTURE_HOSPITALISATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à    Factures optiques.
        /// </summary>
        public static string TypePieceJointeOE_FACTURE_OPTIQUE {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_FACTURE_OPTIQUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lettre ou Formulaire de changement de mode prélèvements, de date prélèvement, de niveau de garanties.
        /// </summary>
        public static string TypePieceJointeOE_FORMULAIRE {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_FORMULAIRE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Livret de famille.
        /// </summary>
        public static string TypePieceJointeOE_LIVRET_DE_FAMILLE {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_LIVRET_DE_FAMILLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pré mandat autorisant le retrait des sommes en caisse ou le prélèvement bancaire.
        /// </summary>
        public static string TypePieceJointeOE_MANDAT {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_MANDAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Référence Bancaire IBAN BIC ou RIB ou RIP ou chèque signé.
        /// </summary>
        public static string TypePieceJointeOE_RIB_RIP_IBAN {
            get {
                return ResourceManager.GetString("TypePieceJointeOE_RIB_RIP_IBAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cotisation.
        /// </summary>
        public static string TypeTypeEchangeOE_COTISATION {
            get {
                return ResourceManager.GetString("TypeTypeEchangeOE_COTISATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gestion du compte.
        /// </summary>
        public static string TypeTypeEchangeOE_GESTION_DU_COMPTE {
            get {
                return ResourceManager.GetString("TypeTypeEchangeOE_GESTION_DU_COMPTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Remboursement.
        /// </summary>
        public static string TypeTypeEchangeOE_REMBOURSEMENT {
            get {
                return ResourceManager.GetString("TypeTypeEchangeOE_REMBOURSEMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche la chaîne localisée correspondant à la clé donnée.
        /// </summary>
        public static string getValue(string value) {
            return ResourceManager.GetString(value, resourceCulture);
        }
    }
}
