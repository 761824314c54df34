using System;
using System.IO;
using System.Text;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Quatevia.ePOP3;
using Quatevia.ePOP3.Interface.Client;
using Quatevia.Windows.Forms;
using configuration;
using traitement_donnees;

namespace genrha2008
{
    /// <summary>
    /// Description résumée de OFrmPp.
    /// </summary>
    public class OFrmPp : System.Windows.Forms.Form
    {
        #region variables
        /// <summary>
        /// Reads and writes the persisted settings through RenvoiVariableIni and EcritVariableIni,
        /// fills the period combos and supplies background colours. It receives OCnfTt in
        /// OFrmPp_Load.
        /// </summary>
        private OGestionInterface OGstTt;
        /// <summary>
        /// Built from the executable path in the constructor. It supplies the working folders
        /// (sDirRef, sDirLog, sDirExp, sPathApp) and is shared with OTtCurr and OGstTt in
        /// OFrmPp_Load.
        /// </summary>
        private OConfig OCnfTt;
        /// <summary>
        /// Processor for a run, created in OFrmPp_Load, so every handler that uses it relies on
        /// Load having reached that point.
        /// </summary>
        private OTtRHS OTtCurr;
        /// <summary>
        /// Chaining mode set by TypeChainage: "A", "B" or "C". It is reset to empty when a run
        /// fails, and only "C" changes the flow of bLancement_Click.
        /// </summary>
        private string sTypChain = string.Empty;
        /// <summary>
        /// Window title built by LancAppParam.
        /// </summary>
        private string sParam = string.Empty;
        /// <summary>
        /// These four are refreshed from the ini store by LancAppParam. ParamBase joins sFiness,
        /// sAnnee and sMois, and CtlFinessRHS filters the FINESS reference on sAnnee.
        /// </summary>
        private string sLibTrim = string.Empty;
        private string sAnnee = string.Empty;
        private string sMois = string.Empty;
        private string sFiness = string.Empty;
        /// <summary>
        /// Version signature computed once at load, given to OTtCurr and shown in the About window.
        /// </summary>
        private string sSignAppli = string.Empty;
        /// <summary>
        /// FINESS reference signature computed at load for the About window.
        /// </summary>
        private string sSignFINESS_ref = string.Empty;
        /// <summary>
        /// Export file of the last successful run, empty until then. When it is empty, the export
        /// and transmission handlers borrow a .cmp from the export folder and clear it again
        /// afterwards.
        /// </summary>
        private string sFicExp = string.Empty;
        /// <summary>
        /// Report paths copied from OTtCurr in the finally block of every run, successful or not.
        /// The report menu handlers test them for emptiness to decide whether to fall back to files
        /// in the log folder.
        /// </summary>
        private string sLogXML = string.Empty;
        private string sLogCORR = string.Empty;
        /// <summary>
        /// Input paths mirrored from the text boxes by the browse and clear handlers.
        /// bLancement_Click hands these fields, not the text boxes, to OTtCurr and to the ini
        /// store, so typing directly in a box does not change the path used.
        /// </summary>
        private string sFicRHS = string.Empty;
        private string sFicANO = string.Empty;
        private string sFicHOSP = string.Empty;
        private string sFicMED = string.Empty;
        private string sFicMEDATU = string.Empty;
        private string sFicUM = string.Empty;
        /// <summary>
        /// ePOP client settings, loaded from file at load and reloaded after the options dialog,
        /// then used by bExportePMSI_Click. An empty FileName means no settings were saved yet, and
        /// it opens the options dialog at startup.
        /// </summary>
        private EPOPClientConfiguration _OCnfEpmsi = null;
        /// <summary>
        /// Cleared at the start of the UM step of each run.
        /// </summary>
        private List<traitement.format.UM> LstUMEntreeDatagrid = null;
        /// <summary>
        /// These three heights are captured in OFrmPp_Load and used by xpGroupBox1_StateChanged to
        /// shrink and then restore the layout.
        /// </summary>
        private int oriHeight;
        private int oriHeightXPBox;
        private int oriHeightGbFICHCOMP;
        /// <summary>
        /// True only after a run in mode A or B has reached Exportation. It is set false at the
        /// start of every run and, together with sFicExp, gates bExport_Click and
        /// bExportePMSI_Click.
        /// </summary>
        private bool EtatTraitement = false;
        /// <summary>
        /// True until the UM dialog has been validated once. It is set back to true when that
        /// dialog is cancelled, so the next run shows it again.
        /// </summary>
        private bool TraitementInitial = true;
        /// <summary>
        /// Set by the RHS and UM-import browse buttons, even when their file dialog is cancelled,
        /// so the next run rebuilds the UM list and shows the UM dialog.
        /// </summary>
        private bool ModifFichierEnt = false;
        /// <summary>
        /// Count of distinct anonymous numbers produced by CalcNA and handed to OTtCurr before
        /// Sauvegarde.
        /// </summary>
        private int _nbNumerosAnonymes = 0;
        /// <summary>
        /// A value written here is overwritten by CalcNA before bLancement_Click passes the count
        /// to OTtCurr.
        /// </summary>
        public int nbNumerosAnonymes
        {
            get { return _nbNumerosAnonymes; }
            set { _nbNumerosAnonymes = value; }
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// 
        /// </summary>
        public OFrmPp()
        {
            // Builds the controls, the ini helper, the configuration read from the executable's
            // location and an empty ePOP configuration. Any failure shows a message and asks the
            // application to exit.
            try
            {
                //
                // Requis pour la prise en charge du Concepteur Windows Forms
                //
                InitializeComponent();
                //
                // Vérification de la présence d'un répertoire dans les paramètres utilisateurs
                // Si pas de répertoire trouvé dans les paramètres on en propose un
                //
                OGstTt = new OGestionInterface();
                //
                // Chargement de la config
                //
                OCnfTt = new configuration.OConfig(Application.ExecutablePath);
                //
                // Chargement de la l'instance ePop
                //
                _OCnfEpmsi = new EPOPClientConfiguration();
                _nbNumerosAnonymes = 0;
                EtatTraitement = false;
                LstUMEntreeDatagrid = new List<traitement.format.UM>();
            }
            catch (Exception e)
            {
                MessageBox.Show("Erreur lors de l'initialisation de la fenêtre principale" + Environment.NewLine + e.Message, "Erreur fatale", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
            }
        }

        /// <summary>
        /// Runs before the window is first shown. It restores settings and paths, computes
        /// signatures, and loads references and ePOP settings, and any failure shows a message and
        /// exits the application.
        /// </summary>
        private void OFrmPp_Load(object sender, EventArgs e)
        {
            try
            {
                //
                // Mise à Jour des préférences
                //
                if (genrha2008.Properties.Settings.Default.UpdateRequired)
                {
                    // Upgrade copies the user settings saved under a previous version of the
                    // application into the current one, for both settings classes, and the flag is
                    // then cleared in memory.
                    Quatevia.Commun.ParametrageRepertoire.Properties.Settings.Default.Upgrade();
                    genrha2008.Properties.Settings.Default.Upgrade();
                    genrha2008.Properties.Settings.Default.UpdateRequired = false;
                }

                // The processor and the ini helper share one configuration object, so both see the
                // same folder paths.
                OTtCurr = new OTtRHS();
                OTtCurr.OConfCurr = OCnfTt;
                OGstTt.OConfCurr = this.OCnfTt;

                // These are captured before InitOngletPp_BH restores the group box status, because
                // a status change that raises StateChanged makes xpGroupBox1_StateChanged offset
                // the layout by these values.
                this.oriHeight = this.Height;
                this.oriHeightXPBox = this.xpGroupBox1.HeightXPGroup;
                this.oriHeightGbFICHCOMP = this.gbFICHCOMP.Height;

                //
                // Vérification de toute l'arborescence et nettoyage des répertoirs utiles
                //
                OCnfTt.VerifDossiers();
                // DeleteDossiers is also called after each run and when quitting.
                OCnfTt.DeleteDossiers();
                //
                // Init environnement avec les variables initialisées dans le fichier configuration
                //
                InitOngletPp_BH();
                //
                // Écriture du nom de la fenêtre principale
                //
                this.Text = LancAppParam();
                //
                // Chargement de la liste déroulante des périodes
                //
                InitCbTrim();
                //
                // Rechargement mois/Trim précédemment utilisé
                //
                this.cbAnnee.Text = OGstTt.RenvoiVariableIni("Annee");
                // Setting Text to a value found in a combo's items changes its selection and can
                // raise SelectedIndexChanged, which writes the value straight back to the ini
                // store.
                this.cbPeriode.Text = OGstTt.RenvoiVariableIni("Libp");
                // An empty stored year means nothing was saved yet. Both combos then fall back to
                // their first entry, which requires InitCbTrim to have filled them.
                if (this.cbAnnee.Text.Trim() == string.Empty)
                {
                    this.cbAnnee.SelectedIndex = 0;
                    this.cbPeriode.SelectedIndex = 0;
                }
                //
                // Écriture du paramètre de base afin de l'envoie vers le contrôleur
                //
                ParamBase();
                //
                // Calcul des signature : control de version , signature finess ref
                //
                this.sSignFINESS_ref = OTtCurr.CalcCtlFINESS_ref();
                this.sSignAppli = OTtCurr.CalcCtlVersion();
                OTtCurr.sSgnCNAM = OTtCurr.CalcCtlCNAM();
                OTtCurr.sSgnAppli = this.sSignAppli;
                //
                // Chargement de l'icône
                //
                Assembly MyAssembly = Assembly.GetExecutingAssembly();
                // The icon is read as an embedded resource by its manifest name, which combines
                // the default namespace, the folder and the file name. If the name does not match,
                // the lookup fails and the catch ends the application.
                this.Icon = new Icon(MyAssembly.GetManifestResourceStream("genrha2008.Resources.quatevia.ico"));
                //
                // Chargement des différents paramètres ePop pour l'envoie au DIM
                //
                if (_OCnfEpmsi == null)
                {
                    _OCnfEpmsi = new EPOPClientConfiguration();
                }
                // LoadFromFile reads the saved ePOP settings, and the FileName it leaves is tested
                // below to decide whether the options dialog opens.
                _OCnfEpmsi.LoadFromFile();

                //
                // Algo 2009 : Inititalisation ref
                //
                OTtCurr.sFichierReference = OCnfTt.sDirRef + @"\Diag.ref";
                // The references are loaded from the reference folder at startup. bLancement_Click
                // reloads them before every run and also loads the FINESS reference there.
                OTtCurr.sFichierReferenceFINESS = OCnfTt.sDirRef + @"\CtrlFiness.exe";


                OTtCurr.InitialiseReference();

                //
                // Chargement automatique des paramètres si aucun paramètre chargé
                //
                if (genrha2008.Properties.Settings.Default.AffichParam
                        || string.IsNullOrEmpty(this._OCnfEpmsi.FileName))
                {
                    // PerformClick raises the menu item's Click event, so mniParams_Click opens
                    // the options dialog before the main window appears.
                    mniParams.PerformClick();
                }
            }
            catch (Exception eTmp)
            {
                MessageBox.Show("Erreur lors de l'initialisation de la fenêtre principale" + Environment.NewLine + eTmp.Message, "Erreur fatale", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
            }

        }
        /// <summary>
        /// Config des paramètres de la fenêtre principale
        /// </summary>
        /// <returns></returns>
        private string LancAppParam()
        {
            // Refreshes the period and FINESS fields from the ini store. ParamBase and
            // CtlFinessRHS read these fields afterwards, so callers run this method before
            // ParamBase.
            sFiness = OGstTt.RenvoiVariableIni("Finess");
            sLibTrim = OGstTt.RenvoiVariableIni("Libp");
            sMois = OGstTt.RenvoiVariableIni("Periode");
            sAnnee = OGstTt.RenvoiVariableIni("Annee");

            sParam = "Appli = " + OCnfTt.sAppli + " Version = " + OCnfTt.sVersion;
            // The FINESS, period label and year are appended only when all three are set, and
            // sMois is not checked. For example, an empty FINESS leaves only the application name
            // and version in the title.
            if (sFiness != "" && sLibTrim != "" && sAnnee != "")
            {
                sParam += " - FINESS = " + sFiness + " Période = " + sLibTrim + " Année = " + sAnnee;
            }
            return sParam;
        }
        /// <summary>
        /// Enregistrement des paramètres envoyés vers le PC
        /// </summary>
        private void ParamBase()
        {
            // Joins FINESS, year and period code with dots: "F", "A" and "M" give "F.A.M", and
            // with nothing stored the result is "..".
            OTtCurr.sParametres = sFiness + "." + sAnnee + "." + sMois;
        }
        /// <summary>
        /// 
        /// </summary>
        private void InitOngletPp_BH()
        {
            // Restores each path from the ini store into its text box, then copies the boxes into
            // the sFic* fields.
            tbRHS.Text = OGstTt.RenvoiVariableIni("FicRHS");
            tbANOHOSP.Text = OGstTt.RenvoiVariableIni("FicAno");
            tbHOSPPMSI.Text = OGstTt.RenvoiVariableIni("FicHosp");
            tbFicMED.Text = OGstTt.RenvoiVariableIni("FicMed");
            tbficMEDATU.Text = OGstTt.RenvoiVariableIni("FicMedATU");
            tbFicImportUM.Text = OGstTt.RenvoiVariableIni("FicImportUM");
            // The box is checked only when the stored RSF file still exists on disk. Unchecking it
            // raises cbHospPmsi_CheckedChanged, which empties tbHOSPPMSI, so sFicHOSP below reads
            // empty. The box starts checked, so an existing file leaves the path in place.
            cbHospPmsi.Checked = File.Exists(OGstTt.RenvoiVariableIni("FicHosp"));
            sFicRHS = tbRHS.Text;
            sFicANO = tbANOHOSP.Text;
            sFicHOSP = tbHOSPPMSI.Text;
            sFicMED = tbFicMED.Text;
            sFicMEDATU = tbficMEDATU.Text;
            sFicUM = tbFicImportUM.Text;
            //
            // Ajout de la couleur de fond acceptant un color activeCaption désigné.
            //
            this.BackColor = OGstTt.RecupBackGrdCfg();
            // The group box colour is derived from the form colour set on the line before, so the
            // two assignments must keep this order.
            this.gbFICHCOMP.BackColor = OGstTt.RecupBackGrdCfg_GbSSR(this.BackColor);
            ttFrmPp.SetToolTip(this.bFicRHS, "Rechercher le fichier RHS de vos exploitations");
            ttFrmPp.SetToolTip(this.bFicANOHosp, "Rechercher le fichier d'anonymisation du MCO");
            ttFrmPp.SetToolTip(this.bFicHOSPp, "Rechercher le fichier RSF généré par les logiciels de POE du SSR/HAD");
            ttFrmPp.SetToolTip(this.bFicMED, "Rechercher le fichier médicament");
            ttFrmPp.SetToolTip(this.bFicMEDATU, "Rechercher le fichier médicament ATU");
            ttFrmPp.SetToolTip(this.bClearFIcMed, "Effacer le contenu");
            ttFrmPp.SetToolTip(this.bCLearFicMEDATU, "Effacer le contenu");
            ttFrmPp.SetToolTip(this.btClearAnoH, "Effacer le contenu");
            ttFrmPp.SetToolTip(this.btClearHOSPp, "Effacer le contenu");
            ttFrmPp.SetToolTip(this.btClearRHS, "Effacer le contenu");
            // The path tooltips show the paths as they were loaded here, and the browse handlers
            // do not update them.
            ttFrmPp.SetToolTip(this.tbRHS, this.tbRHS.Text);
            ttFrmPp.SetToolTip(this.tbANOHOSP, this.tbANOHOSP.Text);
            ttFrmPp.SetToolTip(this.tbHOSPPMSI, this.tbHOSPPMSI.Text);
            ttFrmPp.SetToolTip(this.tbFicMED, this.tbFicMED.Text);
            ttFrmPp.SetToolTip(this.tbficMEDATU, this.tbficMEDATU.Text);

            // Right-click menu whose entries click the browse, run and send buttons.
            this.ContextMenuStrip = this.CmenuFrmPP;
            //
            // Gestion affichage XPGroupbox
            //

            xpGroupBox1.Status = sttToGroupBoxState(OGstTt.RenvoiVariableIni("sttXPGrpBox"));

            //
            // Page de Saisie rationalisée
            //
            if (OGstTt.RenvoiVariableIni("OptionMED") ==  "N.R.")
            {
                // This mirrors IdFicMedAtu: "N.R." selects one combined file and "OUI" selects two
                // files. Any other value, an empty one included, selects medications only.
                // Checking a radio button runs its CheckedChanged handler, which enables or
                // disables the ATU controls.
                rbMEDATU_UnFic.Checked = true;
            }
            else if (OGstTt.RenvoiVariableIni("OptionMED") ==  "OUI")
            {
                rbMEDATU_DeuxFic.Checked = true;
            }
            else
            {
                rbMED.Checked=true;
            }
        }

        /// <summary>
        /// Méthode private qui permet de mettre le text en state de l'option de la xpgroupbox
        /// </summary>
        /// <param name="sTmp">
        /// Variable parfaitement explicite
        /// </param>
        /// <returns></returns>
        private XPGroupBox.GroupBoxState sttToGroupBoxState(string sTmp)
        {
            // Unknown or empty text, as when nothing has been saved yet, gives Collapsed, which is
            // also the state set in InitializeComponent.
            XPGroupBox.GroupBoxState retour = XPGroupBox.GroupBoxState.Collapsed;
            switch (sTmp)
            {
                case "Collapsed":
                    retour = XPGroupBox.GroupBoxState.Collapsed;
                    break;
                case "Expanded":
                    retour = XPGroupBox.GroupBoxState.Expanded;
                    break;
                default:
                    retour = XPGroupBox.GroupBoxState.Collapsed;
                    break;
            }
            return retour;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private string IdFicMedAtu()
        {
            // Reverse of the mapping in InitOngletPp_BH: rbMED, or no button checked, gives "NON".
            // The result is both saved as OptionMED and passed to CtlFichComp.
            string sRetour = "NON";
            if (this.rbMEDATU_UnFic.Checked)
            {
                sRetour = "N.R.";
            }
            else if (this.rbMEDATU_DeuxFic.Checked)
            {
                sRetour = "OUI";
            }
            return sRetour;
        }
        /// <summary>
        /// 
        /// </summary>
        private void InitCbTrim()
        {
            //
            // Initialisation comboTrimSemestre
            //
            OGstTt.InitCbTrim(cbPeriode, cbAnnee);
            // The stored year is restored only when OGstTt.InitCbTrim has put it in the year list.
            // Otherwise both combos fall back to their first entries, which throws if the lists
            // are empty.
            string sTrimDeb = OGstTt.RenvoiVariableIni("Annee");
            if ((this.cbAnnee.Items.Contains(sTrimDeb)))
            {
                this.cbAnnee.Text = OGstTt.RenvoiVariableIni("Annee");
                this.cbPeriode.Text = OGstTt.RenvoiVariableIni("Libp");
            }
            else
            {
                this.cbAnnee.SelectedIndex = 0;
                this.cbPeriode.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reads only the first line of the RHS file, locates the FINESS on it, checks it against
        /// the FINESS reference for the selected year and saves it in the ini store. Any failure
        /// reaches the caller as an exception, and the saved FINESS then stays as it was.
        /// </summary>
        private void CtlFinessRHS(string sChktt)
        {
            string FinessRef = string.Empty;
            string nvRef = string.Empty;
            string teSte = string.Empty;

            try
            {
                // Encoding.Default reads the file with the system's ANSI code page on the .NET
                // Framework.
                using (StreamReader oSR = new StreamReader(sChktt, Encoding.Default))
                {

                    string sLigne = oSR.ReadLine();
                    // A line longer than 25 characters keeps both three-character probes and a
                    // nine-character FINESS read at offset 13, which ends at index 21, inside the
                    // line.
                    if (sLigne != null && sLigne.Length > 25)
                    {
                        // Two probes decide where the FINESS sits. If characters 9 to 11 begin
                        // with "12", it is at 0, and if characters 10 to 12 begin with "2.", it is
                        // at 13. The second test runs last, so a line matching both uses 13, and a
                        // line matching neither is rejected.
                        nvRef = sLigne.Substring(9, 3);
                        teSte = sLigne.Substring(10, 3);
                        int pos1 = -1;
                        if (nvRef.StartsWith("12"))
                        {
                            pos1 = 0;
                        }
                        if (teSte.StartsWith("2."))
                        {
                            pos1 = 13;
                        }
                        if (pos1 == -1)
                        {
                            throw new Exception("N'est pas un fichier RSA valide ou n'est pas compatible avec la version actuelle de l'aplicatif (SSR 1.8,SSR .2.0.,HAD 1.0 et HAD .2.0).");
                        }
                        else
                        {
                            // For example, with pos1 = 13 the FINESS is characters 13 to 21, and
                            // with pos1 = 0 it is characters 0 to 8.
                            FinessRef = sLigne.Substring(pos1, 9);
                            //
                            // Appel du noyau Diamant pour vérifier la validité du finess
                            //
                            ControlFiness.CtrlFinessSrv ocFiness = new ControlFiness.CtrlFinessSrv(OTtCurr.OConfCurr.sDirRef + @"\CtrlFiness.exe");
                            // Keeps only reference rows whose Ssr is "2" and whose year is either
                            // the selected sAnnee or the literal "HA". An empty result means the
                            // FINESS is not known for that year.
                            List<ControlFiness.CtrlFiness> lstFinessListTemp = ocFiness.RechListFinessParCol(ControlFiness.NomColonne.Finess, FinessRef).Where(e => e.Ssr == "2" && (e.Annee == sAnnee || e.Annee == "HA")).ToList();
                            if (lstFinessListTemp.Count() == 0)
                            {
                                throw new Exception("le numéro finess est probablement saisi de manière erronée dans le fichier RHS " +
                                FinessRef + ".\nEn principe le numéro finess est composé de 9 caractères.\nIl est en général de la forme " +
                                "\n7 chiffres suivis de 2 lettres pour les établissements publics,\nde 9 chiffres pour les établissements privés" +
                                "\net commence par \nles chiffres '1' pour les hospitalisations à domicile et '2' pour les SSR ? \nVeuillez " +
                                "vérifier le numéro FINESS en question.");
                            }
                        }
                    }
                    else
                    {
                        throw new Exception(
                        "N'est pas un fichier RSA valide ou n'est pas compatible avec la version actuelle de l'application (RSA V1.8,RSA V. 2.0,.HAD V. 1.0 et HAD V. 2.0).\nLe fichier est vide ou absent.");
                    }
                    // Reached only after validation, so the ini store keeps the last valid FINESS,
                    // which LancAppParam then puts in the title.
                    OGstTt.EcritVariableIni("Finess", FinessRef);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                nvRef = null;
                teSte = null;
            }
        }

        /// <summary>
        /// Sets sTypChain from the files given. "A" means an ANO file without HOSPPMSI, "B" means
        /// an ANO file plus an RSF file, and "C" means no ANO file, confirmed by the user. It stays
        /// empty when the user declines the warning, and the run stops.
        /// </summary>
        private void TypeChainage()
        {
            // Every failure, the user's refusal included, is rethrown as an OException with the
            // same message. bLancement_Click calls this first, so it stops before any path is
            // saved or any file is read.
            try
            {
                if (sFicRHS != string.Empty)
                {
                    if (sFicANO != string.Empty)
                    {
                        // With an ANO file, the HOSPPMSI checkbox decides the mode: unchecked
                        // gives A, and checked gives B, which also requires an RSF path.
                        if (cbHospPmsi.Checked == false)
                        {
                            sTypChain = @"A";
                        }
                        else
                        {
                            if (sFicHOSP != string.Empty)
                            {
                                //
                                // Code de référencement par rapport au help
                                //
                                sTypChain = @"B";
                            }
                            else
                            {
                                throw new Exception("Vous avez choisi de générer des zones HOSPPMSI, un fichier RSF doit être spécifié (fichier à sélectionner dans " +
                                    "le cadre 'Fichiers complémentaires' à droite de l'interface principale)");
                            }
                        }
                    }
                    else
                    {
                        // Without an ANO file, the user must confirm. Yes gives mode C, which
                        // makes bLancement_Click skip chaining and export.
                        if (MessageBox.Show("ATTENTION \nVous allez créer un export sans les chaînages MCO et la valorisation de vos lignes FICHCOMP, " +
                            "\n\nOK pour continuer", "" +
                            "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            sTypChain = @"C";
                        }
                        else
                        {
                            sTypChain = string.Empty;
                            throw new Exception("Arrêt de l'exécution demandée par l'utilisateur");
                        }
                    }
                }
                else
                {
                    throw new Exception("Le fichier RHS ne peut pas être vide.");
                }
            }
            catch (Exception e)
            {
                throw new global::commun.OException(e.Message, e.InnerException);
            }


        }

        /// <summary>
        /// Asks for a target file and copies one output file there, for the three files kept in
        /// mode C. Both a cancel and a target under the application folder throw, which ends the
        /// run through the catch in bLancement_Click.
        /// </summary>
        private void SauvegardeFichier(string sInputFile)
        {
            try
            {
                FileInfo fCurrent = new FileInfo(sInputFile);
                svFld.Title = "Sauvegarder sous ... " + fCurrent.Name;
                svFld.FileName = fCurrent.Name;
                svFld.InitialDirectory = "c:\\";
                DialogResult resultat = svFld.ShowDialog(this);
                if (resultat == DialogResult.Cancel)
                {
                    throw new global::commun.OException("Sauvegarde annulée par l'utilisateur");
                }
                FileInfo fUser = new FileInfo(svFld.FileName);
                //
                // Contrôle sur l'utilisation du répertoire utilisée par le logiciel
                //
                if (fUser.DirectoryName.StartsWith(OCnfTt.sPathApp))
                {
                    throw new global::commun.OException("Le fichier ne peut pas être sauvegardé dans le dossier utilisé par l'application.");
                }
                // The true argument overwrites an existing file of the same name.
                File.Copy(sInputFile, svFld.FileName, true);
                MessageBox.Show("le fichier " + fCurrent.Name + " a bien été sauvegardé dans le répertoire " + fUser.DirectoryName, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception e)
            {
                throw new global::commun.OException("Erreur lors de la demande de sauvegarde des fichiers suppléménetaires" + Environment.NewLine + e.Message, e.InnerException);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        private void AfficheLogvw()
        {
            // Opens every file in the log folder whose name ends with "txt" using its associated
            // program. Any error, a missing folder included, is ignored, and this is the text
            // fallback when the report window cannot be shown.
            try
            {
                //
                // Vérification de l'existence d'un fichier log
                //
                foreach (string ficTmp in Directory.GetFiles(OCnfTt.sDirLog))
                {
                    if (ficTmp.EndsWith("txt"))
                    {
                        //
                        // Lancement du fichier log
                        //
                        System.Diagnostics.Process.Start(ficTmp);
                    }
                }
            }
            catch
            {

            }
        }
        #region Event

        /// <summary>
        /// Procedure permettant de traiter le fichier RHS
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bLancement_Click(object sender, EventArgs e)
        {
            // Set on both the success and the error path, and written to the status bar only after
            // the report and cleanup, since every step overwrites the status text.
            string sMsgStatut = string.Empty;
            try
            {
                    //
                    // Attention cette procedure effectue le traitement qui provoque déjà la génération du fichier log par la suite...
                    //
                    EtatTraitement = false;
                    // EtatTraitement is cleared first, so once this run fails the export handlers
                    // no longer accept the previous run's result.
                    stbProgess.Text = "Initialisations ...";
                    OCnfTt.RefreshDossiers();
                    //
                    // Récup Finess, et type de chaînage et contrôle si le fichier RHS est conforme.
                    //
                    TypeChainage();
                    // TypeChainage runs first, so a missing RHS path is reported before the file
                    // is read. CtlFinessRHS then saves the FINESS found in the file.
                    CtlFinessRHS(sFicRHS);
                    //
                    // Param série rationalisée
                    //
                    ParamBase();
                    //
                    // Algo 2009
                    //
                    OTtCurr.sFichierReference = OCnfTt.sDirRef + @"\Diag.ref";
                    OTtCurr.sFichierReferenceFINESS = OCnfTt.sDirRef + @"\CtrlFiness.exe";
                    // Both references are reloaded for each run, and the FINESS reference is
                    // loaded only here, before any RHS check.
                    OTtCurr.InitialiseReference();
                    OTtCurr.InitialiseFINESSReference();

                    //
                    // Initialisation de l'objet de gestion d'erreur...
                    //
                    GestionErr.InitialiserErr();

                    // Paths and options are saved before processing starts, so they are kept even
                    // when a later step fails.
                    OGstTt.EcritVariableIni("FicRHS", sFicRHS);
                    OGstTt.EcritVariableIni("FicAno", sFicANO);
                    OGstTt.EcritVariableIni("FicHosp", sFicHOSP);
                    // rbMED_CheckedChanged and rbMEDATU_UnFic_CheckedChanged empty only the ATU
                    // text box. Testing the boxes here stops an old path still held in sFicMED or
                    // sFicMEDATU from being saved.
                    if (String.IsNullOrEmpty(tbFicMED.Text))
                    {
                        sFicMED = String.Empty;
                    }
                    OGstTt.EcritVariableIni("FicMed", sFicMED);

                    if (String.IsNullOrEmpty(tbficMEDATU.Text))
                    {
                        sFicMEDATU = String.Empty;
                    }
                    OGstTt.EcritVariableIni("FicMedATU", sFicMEDATU);
                    // Status.ToString() gives "Collapsed" or "Expanded", the two texts
                    // sttToGroupBoxState reads back.
                    OGstTt.EcritVariableIni("sttXPGrpBox", xpGroupBox1.Status.ToString());
                    // The mode value ("NON", "N.R." or "OUI") is kept apart from the ATU path;
                    // InitOngletPp_BH reads both back at the next start.
                    OGstTt.EcritVariableIni("OptionMED", IdFicMedAtu());
                    OGstTt.EcritVariableIni("FicImportUM", sFicUM);

                    // The processor receives this run's input paths and chaining mode before any
                    // of its steps runs.
                    OTtCurr.sFicRHSEnt = sFicRHS;
                    OTtCurr.sFicANOHOri = sFicANO;
                    OTtCurr.sFicHPPOri = sFicHOSP;
                    OTtCurr.sFicImportUMOri = sFicUM;
                    OTtCurr.sTypTt = sTypChain;
                    stbProgess.Text = "Contrôle RHS ...";
                    OTtCurr.CtlFmtRHS();
                    // lNbErr comes from CtlFmtRHS. The user may carry on so that the log lists the
                    // errors, and No ends the run through the catch.
                    if (OTtCurr.lNbErr > 0)
                    {
                        if (MessageBox.Show("Vous avez " + OTtCurr.lNbErr + " erreur(s) dans votre RHS, " + '\n' + "Le contrôle structurel permet d'identifier les erreurs bloquantes dans le RHS à la fois au niveau du format des champs, mais aussi au niveau des contrôles de cohérence des champs identifiants dans le séjour (NIR, nouveau nés, sexe, n°finess...). L'anomalie en question a été détectée au niveau d'un bloc séjour et ne permet pas de déterminer l'origine précise de l'erreur. " + '\n' + '\n' + "Continuer l'exécution ? (pour les préciser et les corriger suite au log)", "Attention", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            throw new Exception("Arrêt de l'exécution demandée par l'utilisateur");
                        }
                    }


                    stbProgess.Text = "Vérification des UM ...";
                    LstUMEntreeDatagrid.Clear();

                    // The full UM step runs on the first run, after an RHS or UM file was browsed,
                    // or when VerifDonneesMod reports a change; otherwise the current UM list is
                    // only written out again. Both flags are cleared before the dialog, so only a
                    // cancel, which resets TraitementInitial, forces the dialog next time.
                    if (this.TraitementInitial || this.ModifFichierEnt || this.OTtCurr.VerifDonneesMod())
                    {
                        this.ModifFichierEnt = false;
                        this.TraitementInitial = false;

                        // GestionUM builds OTtCurr.lstUM, which is written in import format and
                        // then edited in the UM dialog.
                        OTtCurr.GestionUM();
                        //
                        // Ecriture du fichier de sortie des données d'entree RUM
                        //
                        OTtCurr.CreationFichierUMFmtImport(OTtCurr.sFicImportUMRtt, OTtCurr.lstUM);
                        //
                        // UI Gestionnaire d'UM
                        //
                        global::traitement_donnees.GestionUM.OGestionUM oGestionUM = new global::traitement_donnees.GestionUM.OGestionUM();
                        oGestionUM.sFichierSauvegarde = OCnfTt.sFicUMSvg;
                        oGestionUM.sFichierSauvegardeMnf = OCnfTt.sFicUMSvgMnf;
                        oGestionUM.lstUMCurr = OTtCurr.lstUM;
                        oGestionUM.lstAutorRef = OTtCurr.lstAutorisationRef;
                        oGestionUM.lstFinessRef = OTtCurr.lstFinessRef;
                        // The dialog is modal, and its list is copied back into OTtCurr only when
                        // bValidation is true.
                        oGestionUM.ShowDialog(this);
                        if (!oGestionUM.bValidation)
                        {
                            this.TraitementInitial = true;
                            throw new Exception("Traitement annulé suite à l'annulation de la saisie des UM");
                        }
                        OTtCurr.lstUM = oGestionUM.lstUMCurr;
                    }
                    else
                    {
                        OTtCurr.CreationFichierUMFmtImport(OTtCurr.sFicImportUMRtt, OTtCurr.lstUM);
                    }

                    // Runs in both branches, once lstUM is final.
                    OTtCurr.CreationFichierIUM();

                    stbProgess.Text = "Anonymisation ...";
                    //
                    // Anonymisation RHS
                    //
                    OTtCurr.AnoRHS();
                    //
                    // Chainage ANO - RHS
                    //
                    if (sTypChain != @"C")
                    {
                        // Modes A and B run chaining, the sequence check, the FICHCOMP files, the
                        // anonymous-number count, the save and the export, in this order. The
                        // export comes last because sFicExp and EtatTraitement are taken from it.
                        stbProgess.Text = "Chaînage ...";
                        OTtCurr.ChainageRHS();
                        stbProgess.Text = "Contrôle de séquence ...";
                        OTtCurr.CtlSeqRHS();

                        stbProgess.Text = "Traitement des fichiers compl. ...";
                        OTtCurr.sFicMEDOri = sFicMED;
                        OTtCurr.sFicMEDATUOri = sFicMEDATU;
                        // The medication mode from IdFicMedAtu is passed along with the MED and
                        // ATU paths set just above.
                        OTtCurr.CtlFichComp(this.IdFicMedAtu());
                        stbProgess.Text = "Sauvegarde des paramètres ...";

                        //
                        // Calcul du nombre de NA :
                        //
                        this.CalcNA();
                        OTtCurr.nbNumerosAnonymes = this._nbNumerosAnonymes;

                        OTtCurr.Sauvegarde();
                        stbProgess.Text = "Exportation des données ...";
                        OTtCurr.Exportation();
                        sFicExp = OTtCurr.sFicEXPORT;
                        // This is the only place that sets EtatTraitement, which enables both
                        // export buttons.
                        EtatTraitement = true;
                        sMsgStatut = "Traitement terminé";
                    }
                    else
                    {
                        stbProgess.Text = "Traitement des fichiers compl. ...";
                        // In mode C, each of the three output files goes through a save dialog.
                        // Cancelling any of them throws, which skips the remaining ones and the
                        // final message.
                        SauvegardeFichier(OTtCurr.sFicRHA);
                        SauvegardeFichier(OTtCurr.sFicSHA);
                        SauvegardeFichier(OTtCurr.sFicLEG);
                        sMsgStatut = "Traitement terminé, mais export et chaînage annulé (GenRHA2009 version C selectionnée)";
                    }

                    // Reached only when nothing threw. Both modes show the same message, and the
                    // status bar later shows the text for the mode.
                    MessageBox.Show("Traitement terminé", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            catch (Exception eTmp)
            {
               // sTypChain is reset so that a failed run leaves no mode behind.
               MessageBox.Show("Erreur lors de l'exécution du traitement" + Environment.NewLine + eTmp.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                sTypChain = string.Empty;
                sMsgStatut = "Erreur lors du traitement";

            }
            finally
            {
                // Runs on success and failure alike, so the report menus point at this run's logs
                // whatever happened.
                this.sLogXML = OTtCurr.sLogXML;
                this.sLogCORR = OTtCurr.sLogCORR;

            }
            // The report is produced and shown even after a failure. mniVisuHTML_Click traps its
            // own errors once its viewer exists, so the text fallback here mainly covers
            // GestionLog and the viewer's construction.
            try
            {
                stbProgess.Text = "Ouverture Rapport ...";
                OTtCurr.GestionLog();
                mniVisuHTML.PerformClick();
            }
            catch
            {
                AfficheLogvw();
            }
            finally
            {
                stbProgess.Text = "Nettoyage ...";
                // Nettoyage and DeleteDossiers run whatever happened above, after the report has
                // been opened.
                OTtCurr.Nettoyage();
                OCnfTt.DeleteDossiers();
            }
            // Set last because every step above overwrote the status bar.
            stbProgess.Text = sMsgStatut;
        }

        /// <summary>
        /// Enregistrement du nb de NA
        /// </summary>
        private void CalcNA()
        {
            // Counts the distinct 17-character values found at columns 28 to 44 of the ANO file;
            // the Hashtable keeps the line number where each value first appears. For example,
            // three lines whose columns read K1, K2 and K1 give a count of 2.
            Hashtable merge = new Hashtable();

            // Encoding.Default is also used by CtlFinessRHS to read the RHS file.
            using (System.IO.StreamReader oSR = new System.IO.StreamReader(this.OTtCurr.sFicANO, Encoding.Default))
            {
                string sLigne;
                int iNL = 0;
                while ((sLigne = oSR.ReadLine()) != null)
                {
                    iNL++;
                    // A blank or short line carries no anonymous number.
                    if (sLigne.Length < 45) continue;
                    //Stocker merge unique,numerior anonymse,numero de finess
                    string sTmp = sLigne.Substring(28, 17);
                    if (!merge.ContainsKey(sTmp))
                    {
                        merge.Add(sTmp, iNL);
                    }
                }
            }
            //Nombre de NA:
            this._nbNumerosAnonymes = merge.Keys.Count;
        }
        /// <summary>
        /// Ouverture de la documentation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mniDoc_Click(object sender, EventArgs e)
        {
            // Opens the documentation file with its associated program. A missing file does
            // nothing apart from the status text.
            try
            {
                stbProgess.Text = "Ouverture de la documentation ...";
                if (File.Exists(OCnfTt.sFicDoc))
                {
                    System.Diagnostics.Process.Start(OCnfTt.sFicDoc);
                }
            }
            catch (Exception eTmp)
            {
                MessageBox.Show(eTmp.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Méthode qui est invoquée lors de l'événement clic du menu à propos
        /// </summary>
        /// <param name="sender">
        /// Objet
        /// </param>
        /// <param name="e">
        /// Arguments
        /// </param>
        private void mniApropos_Click(object sender, EventArgs e)
        {
            try
            {
                // The About window shows the application and FINESS signatures computed at load,
                // and an ePOP signature computed each time the window opens.
                AboutAppli fTmp = new AboutAppli();
                fTmp.SignatureApplication = this.sSignAppli;
                fTmp.SignatureEPop = Quatevia.ePOP3.Basket.CalculateEpopSigning();
                fTmp.SignatureFINESS_ref = this.sSignFINESS_ref;
                fTmp.ShowDialog(this);
            }
            catch (Exception eMsg)
            {
                MessageBox.Show("Erreur lors de l'affichage de la fenêtre à propos" + System.Environment.NewLine + eMsg.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Provoque l'affichage de la fenêtre de paramètres utilisateurs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mniParams_Click(object sender, EventArgs e)
        {
            // The options dialog receives the shared configuration object. AfficheParamEPop is set
            // when no ePOP settings file is known, which is the same test OFrmPp_Load uses to open
            // this dialog at startup.
            stbProgess.Text = "Chargement des paramètres ...";
            //
            // Chargement des paramètres partagés entre les 2 exécutables
            //
            OParamOpt fenpOPT = new OParamOpt();
            try
            {
                fenpOPT.OCnf = OCnfTt;
                if (string.IsNullOrEmpty(this._OCnfEpmsi.FileName))
                {
                    fenpOPT.AfficheParamEPop = true;
                }
                fenpOPT.ShowDialog(this);
                // la fenêtre enregistre la configuration ePop par sa propre instance : on la relit
                _OCnfEpmsi.LoadFromFile();
            }
            catch (Exception eTmp)
            {
                MessageBox.Show("Erreur lors de l'affichage de la fenêtre des paramètres" + Environment.NewLine + eTmp.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The dialog is closed and released in every case, including when ShowDialog fails.
                fenpOPT.Close();
                fenpOPT.Dispose();
            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbPeriode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saves both the period code (Periode) and its label (Libp), then rebuilds the title
            // and the ParamBase value. LancAppParam must run first because ParamBase reads the
            // fields it refreshes.
            stbProgess.Text = "Ecriture des paramètres ...";
            string sPeriode = OGstTt.RenvoiPer(cbPeriode);

            OGstTt.EcritVariableIni("Periode", sPeriode);
            OGstTt.EcritVariableIni("Libp", OGstTt.RenvoiPerLib(cbPeriode));
            this.Text = LancAppParam();
            ParamBase();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbAnnee_SelectedIndexChanged(object sender, EventArgs e)
        {
            stbProgess.Text = "Ecriture des paramètres ...";

            // The year is saved first so that RefreshCbTrim rebuilds the period list for it. If
            // that changes the period selection, cbPeriode_SelectedIndexChanged saves the new
            // period.
            OGstTt.EcritVariableIni("Annee", OGstTt.RenvoiAnnee(cbAnnee));

            OGstTt.RefreshCbTrim(cbPeriode, cbAnnee);
            this.Text = LancAppParam();
            ParamBase();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                stbProgess.Text = "Recherche du fichier d'entrée ...";
                //
                // On ne fournit plus l'anciene methode pour importer les UM... 
                //
                this.ModifFichierEnt = true;

                oFileDlg.Title = lbFicRHS.Text;
                oFileDlg.Filter = "Fichier RHS de vos exploiations (*.rhs)|*.rhs";
                if (oFileDlg.ShowDialog() == DialogResult.OK)
                {
                    tbRHS.Text = oFileDlg.FileName;
                    this.sFicRHS = tbRHS.Text;
                    // The FINESS check runs at once on the chosen file, so a wrong file is
                    // reported right away. On failure, the catch empties the box and the field,
                    // and the saved FINESS stays as it was.
                    CtlFinessRHS(tbRHS.Text);
                    this.Text = LancAppParam();
                    ParamBase();
                }
            }
            catch (Exception eTmp)
            {
                MessageBox.Show("Le fichier indiqué n'a pas pu être chargé" + Environment.NewLine + eTmp.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbRHS.Text = string.Empty;
                this.sFicRHS = tbRHS.Text;

            }
        }
        /// <summary>
        /// Evénement envoyé lors de la changeentre HOSP/PMSI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbHospPmsi_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking empties and locks the RSF inputs and hides the matching context-menu
            // entry; checking unlocks them but does not bring back a cleared path. sFicHOSP
            // follows the box in both cases, and TypeChainage reads it.
            if (cbHospPmsi.Checked == false)
            {
                tbHOSPPMSI.Text = "";
                tbHOSPPMSI.Enabled = false;
                this.bFicHOSPp.Enabled = false;
                this.btClearHOSPp.Enabled = false;
                // Disabled look: the group box takes the colour derived from the configured
                // background, as gbFICHCOMP does at load. When checked, it takes its parent's
                // colour.
                this.gbHospPmsi.BackColor = this.OGstTt.RecupBackGrdCfg_GbSSR(this.OGstTt.RecupBackGrdCfg());
                nomDuFichierHOSPPMSIToolStripMenuItem.Visible = false;
            }
            else
            {
                tbHOSPPMSI.Enabled = true;
                this.bFicHOSPp.Enabled = true;
                this.btClearHOSPp.Enabled = true;
                this.gbHospPmsi.BackColor = this.gbHospPmsi.Parent.BackColor;
                nomDuFichierHOSPPMSIToolStripMenuItem.Visible = true;
            }
            sFicHOSP = tbHOSPPMSI.Text;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bFicANOHosp_Click(object sender, EventArgs e)
        {
            // oFileDlg is shared by every browse button, so each handler sets the title and filter
            // before showing it. A cancel leaves both the box and the field unchanged.
            oFileDlg.Title = lbANOHosp.Text;
            oFileDlg.Filter = "Fichier d'anonymisation du MCO (*.ano)|*.ano";
            if (oFileDlg.ShowDialog() == DialogResult.OK)
            {
                tbANOHOSP.Text = oFileDlg.FileName;
                sFicANO = tbANOHOSP.Text;
            }

        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bFicHOSPp_Click(object sender, EventArgs e)
        {
            // The checkbox text is used as the dialog title.
            oFileDlg.Title = cbHospPmsi.Text;
            oFileDlg.Filter = "Fichier RSF généré (*.rsf)|*.rsf";
            if (oFileDlg.ShowDialog() == DialogResult.OK)
            {
                tbHOSPPMSI.Text = oFileDlg.FileName;
                sFicHOSP = tbHOSPPMSI.Text;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btClearRHS_Click(object sender, EventArgs e)
        {
            // Each clear button empties its box and field together, because the run reads the
            // field.
            tbRHS.Text = string.Empty;
            this.sFicRHS = tbRHS.Text;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btClearAnoH_Click(object sender, EventArgs e)
        {
            tbANOHOSP.Text = string.Empty;
            sFicANO = tbANOHOSP.Text;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btClearHOSPp_Click(object sender, EventArgs e)
        {
            tbHOSPPMSI.Text = string.Empty;
            sFicHOSP = tbHOSPPMSI.Text;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bExport_Click(object sender, EventArgs e)
        {
            // Carries the status text. It stays empty when the folder dialog returns neither OK
            // nor Cancel or when any other error occurs, so the status bar is then cleared.
            string sReturnExportText = String.Empty;
            bool bFicmpCreate = false;
            try
            {
                //
                // AJOUT: Si le fichier n'est pas encore créé mais que l'utilisateur a sélectionné un fichier dans l'explorateur
                // on crée le fichier de sauvgarde.
                //
                string[] files = System.IO.Directory.GetFiles(OCnfTt.sDirExp, "*.cmp");
                // Without a run in this session, the first .cmp in the export folder is exported
                // instead, after a warning. bFicmpCreate makes the finally block clear that path
                // again, so it does not stand in for a later run's result.
                if ((this.sFicExp == string.Empty) && (files.Length != 0) && (files[0] != string.Empty))
                {
                    MessageBox.Show("ATTENTION\nMême si le traitement n'a pas été lancé vous avez sélectionné un fichier dans l'explorateur, un fichier a donc été créé sans avoir creusé les erreurs de traitement" +
                                    Environment.NewLine + "le prochain export se trouvera donc à l'endroit initialement prévu par l'application (\\export)", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.sFicExp = files[0];
                    bFicmpCreate = true;
                }
                else if (this.sFicExp == string.Empty)
                {
                    throw new global::commun.OException("Vous devez lancer un traitement pour accéder à cette fonctionnalité.");
                }

                // When sFicExp holds a result but EtatTraitement is false, as after a failed run,
                // the else branch reports a cancel.
                if (EtatTraitement || bFicmpCreate)
                {
                    FileInfo fInputFileInfo = new FileInfo(this.sFicExp);
                    fbdDialog.Description = "Sélectionner un répertoire pour exporter le fichier";
                    // Only OK and Cancel are handled, and Cancel throws so that the catch shows
                    // the message.
                    switch (fbdDialog.ShowDialog(this))
                    {
                        case DialogResult.Cancel:
                            sReturnExportText = "Sauvegarde annulée par l'utilisateur.";
                            throw new global::commun.OException(sReturnExportText);
                        case DialogResult.OK:
                            //
                            // ePOP commun pour transmission DIM (intégration EpmsiInfo.Basket plus directe, mais ePop est très entrelacé)
                            //
                            Basket B = new Basket("");
                            B.AddFile(this.sFicExp);
                            B.Export(fbdDialog.SelectedPath);
                            sReturnExportText = "Export terminé";
                            // sReturnExportText also goes to the status bar.
                            MessageBox.Show(sReturnExportText, "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                    }
                }
                else
                {
                    throw new global::commun.OException("Sauvegarde annulée par l'utilisateur");
                }

            }
            catch (Exception eTmp)
            {
                MessageBox.Show("Erreur lors de la demande d'exportation des données" + System.Environment.NewLine + eTmp.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {

                if (bFicmpCreate)
                {
                    this.sFicExp = string.Empty;
                }
            }

            stbProgess.Text = sReturnExportText;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bExportePMSI_Click(object sender, EventArgs e)
        {
            // Selects the file to send in the same way as bExport_Click, then transmits it through
            // the ePOP client to a server chosen by the EPMSIURL application setting.
            bool bFicmpCreate = false;
            try
            {
                //
                // AJOUT: Si le fichier n'est pas encore créé mais que l'utilisateur a sélectionné un fichier dans l'explorateur
                // on crée le fichier de sauvgarde.
                //
                string[] files = System.IO.Directory.GetFiles(OCnfTt.sDirExp, "*.cmp");
                if ((this.sFicExp == string.Empty) && (files.Length != 0) && (files[0] != string.Empty))
                {
                    MessageBox.Show("ATTENTION\nMême si le traitement n'a pas été lancé vous avez sélectionné un fichier dans l'explorateur, un fichier a donc été créé sans avoir creusé les erreurs de traitement" +
                                    Environment.NewLine + "le prochain export se trouvera donc à l'endroit initialement prévu par l'application (\\export)", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.sFicExp = files[0];
                    bFicmpCreate = true;
                }
                else if (this.sFicExp == string.Empty)
                {
                    throw new global::commun.OException("Vous devez lancer un traitement pour accéder à cette fonctionnalité.");
                }

                if (EtatTraitement || bFicmpCreate)
                {
                    //
                    // Transmission
                    //
                    try
                    {
                        //
                        // on vérifie que le support permet l'envoi
                        //
                        String sEpmsiURL = ConfigurationSettings.AppSettings["EPMSIURL"];
                        //
                        // on demande confirmation si le support autorise l'envoi
                        //
                        if (!string.IsNullOrEmpty(sEpmsiURL) && MessageBox.Show("Vous allez envoyer vos données en mode protégé (anonymisé), \n\nCliquez sur OK pour Continuer", "Confirmez l'envoi vers le " + sEpmsiURL.ToUpper(), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                        {
                            // A return inside the inner try still runs its finally block, so on
                            // cancel the window is restored and a borrowed .cmp path is cleared.
                            // An empty setting skips the confirmation altogether.
                            return;
                        }

                        //
                        // chargement du paramétrage en vue de l'envoi (service ePOP3)
                        //
                        if (null == this._OCnfEpmsi)
                        {
                            // Rebuilt and reloaded when the field is null, as it is after
                            // bQuitter_Click.
                            this._OCnfEpmsi = new EPOPClientConfiguration();
                            this._OCnfEpmsi.LoadFromFile();
                        }

                        Quatevia.ePOP3.Basket B = new Quatevia.ePOP3.Basket("");
                        B.AddFile(this.sFicExp);
                        //
                        // intégration ePop vers client  (Note : recopie à l'identique du traitement du serveur).
                        //
                        switch ((sEpmsiURL ?? string.Empty).ToUpper())
                        {
                            case "PROD":
                                _OCnfEpmsi.EpmsiURL = "http://prod-server.example/EpopServer/xml-rpc/";
                                break;
                            
                            case "TEST":
                                _OCnfEpmsi.EpmsiURL = "http://test-server.example/EpopServer/xml-rpc/";
                                break;

                            default:
                                _OCnfEpmsi.EpmsiURL = "";
                                break;
                        }
                        // Sends the basket with the settings loaded from the ePOP file plus the
                        // address set above.
                        ClientTransmitter.TransmitBasket(B, this._OCnfEpmsi);
                    }
                    catch (Exception eTmp)
                    {
                        throw eTmp;
                    }
                    finally
                    {
                        //
                        // retour sur fenêtre appelante
                        //
                        this.Enabled = true;
                        // Restores the window whether the send succeeded, failed or was cancelled.
                        this.Cursor = Cursors.Default;
                        this.Focus();
                        this.BringToFront();
                        if (bFicmpCreate)
                        {
                            this.sFicExp = string.Empty;
                        }
                    }
                }
            }
            catch (Exception eTmp)
            {
                MessageBox.Show("Erreur lors de la demande d'exportation des données" + System.Environment.NewLine + eTmp.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bQuitter_Click(object sender, EventArgs e)
        {
            // Releases the processor and the working folders before closing. Errors are ignored,
            // and the finally block closes the window in every case.
            try
            {
                OTtCurr.Dispose();
                OCnfTt.DeleteDossiers();
                //
                // Nettoyage des paramètres EPop
                //
                _OCnfEpmsi = null;
            }
            catch
            {
            }
            finally
            {
                this.Close();
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mniVisuHTML_Click(object sender, EventArgs e)
        {
            stbProgess.Text = "Récup Rapport ...";
            bool bFicmpCreate = false;
            // The viewer is built outside the try, so a failure in its constructor is not caught
            // here. It reaches the caller, and in bLancement_Click that falls back to the text
            // log.
            traitement.rapport.OFrmLog oVwLg = new traitement.rapport.OFrmLog("Visualisation du journal d'exécution");
            try
            {
                //
                // AJOUT: Si le fichier n'est pas encore créé mais que l'utilisateur a sélectionné un fichier dans l'explorateur
                // on crée le fichier de sauvgarde.
                //
                string[] files = System.IO.Directory.GetFiles(OCnfTt.sDirLog, "LogRHA*.htm");
                // With no run in this session, the report left in the log folder is
                // shown. sLogXML is emptied again afterwards.
                if ((this.sLogXML == string.Empty) && (files.Length != 0) && (files[0] != string.Empty))
                {
                    MessageBox.Show("ATTENTION\nMême si le traitement n'a pas été lancé vous avez sélectionné un fichier dans l'explorateur, un fichier a donc été créé sans avoir creusé les erreurs de traitement" +
                                        Environment.NewLine + "le prochain export se trouvera donc à l'endroit initialement prévu par l'application (\\rapport)", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.sLogXML = files[0];
                    bFicmpCreate = true;
                }

                // ViewLog receives either this run's report or the borrowed one, and any failure
                // from here on shows the message below.
                oVwLg.ViewLog(sLogXML);
                oVwLg.ShowDialog(this);

                oVwLg.Close();
            }
            catch
            {
                MessageBox.Show("Erreur lors de la récupération du RAPPORT XML, le log n'a peut-être pas été créé ou il a été supprimé. GENRHA s'apprête à visualiser le RAPPORT TEXT.\nSi vous n'avez pas lancé de processus GENRHA2009, il s'agit peut être du dernier RAPPORT TEXT.", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
                oVwLg.Close();
            }
            finally
            {
                if (bFicmpCreate)
                {
                    this.sLogXML = string.Empty;
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mniVisuTEXT_Click(object sender, EventArgs e)
        {
            try
            {
                // The report files are looked up only to decide whether to warn, and AfficheLogvw
                // then opens the .txt logs whatever the outcome.
                string[] files = System.IO.Directory.GetFiles(OCnfTt.sDirLog, "LogRHA*.htm");
                if ((this.sLogXML == string.Empty) && (files.Length != 0) && (files[0] != string.Empty))
                {
                    MessageBox.Show("ATTENTION\nMême si le traitement n'a pas été lancé vous avez sélectionné un fichier dans l'explorateur, un fichier a donc été créé sans avoir creusé les erreurs de traitement" +
                                        Environment.NewLine + "le prochain export se trouvera donc à l'endroit initialement prévu par l'application (\\rapport)", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
                AfficheLogvw();
            }
            catch
            {
                MessageBox.Show("Erreur lors de la récupération du RAPPORT TEXT, le log n'a peut-être pas été créé ou il a été supprimé.\nSi vous n'avez pas lancé de processus GENRHA2009, il s'agit peut être du dernier RAPPORT TEXT", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mniFicCORR_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the first log file whose name contains "corr" and ends in .txt. When none
                // matches, files[0] throws and the catch shows the message, whether or not a run
                // has taken place.
                string[] files = System.IO.Directory.GetFiles(OCnfTt.sDirLog, "*corr*.txt");
                if ((this.sLogCORR == string.Empty) && (files.Length != 0) && (files[0] != string.Empty))
                {
                    MessageBox.Show("ATTENTION\nMême si le traitement n'a pas été lancé vous avez sélectionné un fichier dans l'explorateur, un fichier a donc été créé sans avoir creusé les erreurs de traitement" +
                                        Environment.NewLine + "le prochain export se trouvera donc à l'endroit initialement prévu par l'application (\\rapport)", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
                System.Diagnostics.Process.Start(files[0]);
            }
            catch
            {
                MessageBox.Show("Erreur lors de la récupération du fichier CORR, le log n'a peut-être pas été créé ou il a été supprimé.\nSi vous n'avez pas lancé de processus GENRHA2009, il s'agit peut être du dernier CORR", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Bouton qui permet d'afficher le groupe de FICHCOMP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xpGroupBox1_StateChanged(object sender, EventArgs e)
        {
            // Expanding shrinks the form and the FICHCOMP group by oriHeightXPBox and lifts both
            // panels by the same amount; collapsing restores the saved heights and lowers the
            // panels. The panel moves are relative, so the layout stays right only while the two
            // states alternate.
            if (xpGroupBox1.Status == XPGroupBox.GroupBoxState.Expanded)
            {
                this.Height -= this.oriHeightXPBox;
                panel1.Location = new Point(panel1.Location.X, panel1.Location.Y - this.oriHeightXPBox);
                panel2.Location = new Point(panel2.Location.X, panel2.Location.Y - this.oriHeightXPBox);
                gbFICHCOMP.Height -= this.oriHeightXPBox;
                xpGroupBox1.Text = " Spécifier les fichiers complémentaires ...";
            }
            else
            {
                this.Height = this.oriHeight;
                panel1.Location = new Point(panel1.Location.X, panel1.Location.Y + this.oriHeightXPBox);
                panel2.Location = new Point(panel2.Location.X, panel2.Location.Y + this.oriHeightXPBox);
                gbFICHCOMP.Height = this.oriHeightGbFICHCOMP;
                this.xpGroupBox1.Text = " Autres fichiers complémentaires ...";
            }
        }


        /// <summary>
        /// Medication-only mode hides and empties the ATU input and removes the spaces around the
        /// slash in the MED label, turning "médicaments / ATU" back into "médicaments/ATU".
        /// sFicMEDATU keeps its old value until bLancement_Click checks the box.
        /// </summary>
        private void rbMED_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMED.Checked)
            {
                //
                // Page de Saisie rationalisée
                //
                lbFicMEDATU.Visible = false;
                tbficMEDATU.Enabled = false;
                bFicMEDATU.Enabled = false;
                bCLearFicMEDATU.Enabled = false;
                tbficMEDATU.Text = String.Empty;
                lbFicMED.Text = lbFicMED.Text.Replace(" / ", "/");
            }
        }

        /// <summary>
        /// Applies the same locking as rbMED_CheckedChanged, since a single combined file leaves
        /// the ATU box unused.
        /// </summary>
        private void rbMEDATU_UnFic_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMEDATU_UnFic.Checked)
            {
                //
                // Page de Saisie rationalisée
                //
                lbFicMEDATU.Visible = false;
                tbficMEDATU.Enabled = false;
                bFicMEDATU.Enabled = false;
                bCLearFicMEDATU.Enabled = false;
                tbficMEDATU.Text = String.Empty;
                lbFicMED.Text = lbFicMED.Text.Replace(" / ", "/");

            }
        }

        /// <summary>
        /// Two-file mode unlocks the ATU input and spaces out the slash, so "Fichier
        /// médicaments/ATU :" reads "Fichier médicaments / ATU :". Each handler acts only when its
        /// button becomes checked, so choosing another mode undoes the label change.
        /// </summary>
        private void rbMEDATU_DeuxFic_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMEDATU_DeuxFic.Checked)
            {
                //
                // Page de Saisie rationalisée
                //
                lbFicMEDATU.Visible = true;
                tbficMEDATU.Enabled = true;
                bFicMEDATU.Enabled = true;
                bCLearFicMEDATU.Enabled = true;
                lbFicMED.Text = lbFicMED.Text.Replace("/", " / ");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bFicMED_Click(object sender, EventArgs e)
        {
            // The MED label doubles as the dialog title, so it shows the slash form set by the
            // radio buttons.
            oFileDlg.Title = lbFicMED.Text;
            oFileDlg.Filter = "Fichier Medicaments (*.med)|*.med";
            if (oFileDlg.ShowDialog() == DialogResult.OK)
            {
                tbFicMED.Text = oFileDlg.FileName;
                sFicMED = tbFicMED.Text;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bClearFIcMed_Click(object sender, EventArgs e)
        {
            tbFicMED.Text = string.Empty;
            sFicMED = tbFicMED.Text;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bFicMEDATU_Click(object sender, EventArgs e)
        {
            oFileDlg.Title = lbFicMEDATU.Text;
            oFileDlg.Filter = "Fichier Medicaments ATU(*.ATU)|*.ATU";
            if (oFileDlg.ShowDialog() == DialogResult.OK)
            {
                tbficMEDATU.Text = oFileDlg.FileName;
                sFicMEDATU = tbficMEDATU.Text;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bCLearFicMEDATU_Click(object sender, EventArgs e)
        {
            tbficMEDATU.Text = string.Empty;
            sFicMEDATU = tbficMEDATU.Text;
        }

        #region Menu contextuel
        /// <summary>
        /// Each context-menu entry clicks the matching button, so it shares that button's handler
        /// and checks.
        /// </summary>
        private void nomDuFichierDeRHSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bFicRHS.PerformClick();
        }

        private void nomDuFichierANOHOSPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bFicANOHosp.PerformClick();
        }

        private void nomDuFichierHOSPPMSIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // cbHospPmsi_CheckedChanged hides this entry while the RSF inputs are disabled.
            bFicHOSPp.PerformClick();
        }

        private void lancementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bLancement.PerformClick();
        }

        private void envoiEPMSIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bExportePMSI.PerformClick();
        }

        private void toolStripMenuItemEnvoiRemarques_Click(object sender, EventArgs e)
        {
            // Opens a web address with the default browser.
            System.Diagnostics.Process.Start("http://extranet-server.example/envoi/");
        }
        #endregion

        private void bFicImportUM_Click(object sender, EventArgs e)
        {
            // Set before the dialog, so even a cancelled browse makes the next run rebuild the UM
            // list.
            ModifFichierEnt = true;
            oFileDlg.Title = lbFicImportUM.Text;
            oFileDlg.Filter = "Fichier d'entrée des UM (*.csv)|*.csv";
            if (oFileDlg.ShowDialog() == DialogResult.OK)
            {
                tbFicImportUM.Text = oFileDlg.FileName;
                sFicUM = tbFicImportUM.Text;
            }
        }

        private void cClearImportUM_Click(object sender, EventArgs e)
        {
            tbFicImportUM.Text = string.Empty;
            sFicUM = tbFicImportUM.Text;
        }

        #endregion
        #endregion

        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Owns the tooltip and the context menu created with it, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.StatusStrip statusEtape;
        private System.Windows.Forms.ComboBox cbPeriode;
        private System.Windows.Forms.ComboBox cbAnnee;
        private System.Windows.Forms.Label lbPeriode;
        private System.Windows.Forms.TextBox tbRHS;
        private System.Windows.Forms.Label lbFicRHS;
        private System.Windows.Forms.MenuStrip mnPp;
        private System.Windows.Forms.ToolStripMenuItem mniVisul;
        private System.Windows.Forms.ToolStripMenuItem mniVisuHTML;
        private System.Windows.Forms.ToolStripMenuItem mniVisuTEXT;
        private System.Windows.Forms.ToolStripMenuItem mniParam;
        private System.Windows.Forms.ToolStripMenuItem mniParams;
        private System.Windows.Forms.ToolStripMenuItem mniHelp;
        private System.Windows.Forms.ToolStripMenuItem mniDoc;
        private System.Windows.Forms.ToolStripMenuItem mniApropos;
        private System.Windows.Forms.Button btClearRHS;
        /// <summary>
        /// Shared by every browse handler, each of which sets the title and filter before showing
        /// it.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog oFileDlg;
        private System.Windows.Forms.SaveFileDialog svFld;
        private System.Windows.Forms.FolderBrowserDialog fbdDialog;
        /// <summary>
        /// Shows the current run step and then the outcome of the last action.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel stbProgess;
        private System.Windows.Forms.GroupBox gbFICHCOMP;
        private System.Windows.Forms.ToolStripMenuItem mniFicCORR;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Collapsible box holding the medication-mode radio buttons. Its state is saved at each
        /// run and restored at load.
        /// </summary>
        private Quatevia.Windows.Forms.XPGroupBox xpGroupBox1;
        private System.Windows.Forms.RadioButton rbMEDATU_DeuxFic;
        private System.Windows.Forms.RadioButton rbMEDATU_UnFic;
        private System.Windows.Forms.RadioButton rbMED;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbFicMED;
        private System.Windows.Forms.Button bClearFIcMed;
        private System.Windows.Forms.TextBox tbFicMED;
        private System.Windows.Forms.Button bFicMED;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lbANOHosp;
        private System.Windows.Forms.Button bLancement;
        private System.Windows.Forms.Button bExportePMSI;
        private System.Windows.Forms.Button bExport;
        private System.Windows.Forms.GroupBox gbHospPmsi;
        private System.Windows.Forms.Label lbFicHospPmsi;
        private System.Windows.Forms.Button btClearHOSPp;
        private System.Windows.Forms.Button bFicHOSPp;
        private System.Windows.Forms.TextBox tbHOSPPMSI;
        private System.Windows.Forms.Button btClearAnoH;
        private System.Windows.Forms.CheckBox cbHospPmsi;
        private System.Windows.Forms.TextBox tbANOHOSP;
        private System.Windows.Forms.Button bQuitter;
        private System.Windows.Forms.Button bCLearFicMEDATU;
        private System.Windows.Forms.Label lbFicMEDATU;
        private System.Windows.Forms.TextBox tbficMEDATU;
        private System.Windows.Forms.Button bFicMEDATU;
        private System.Windows.Forms.Button bFicANOHosp;
        private System.Windows.Forms.Button bFicRHS;
        private System.Windows.Forms.ToolTip ttFrmPp;
        /// <summary>
        /// Set as the form's context menu in InitOngletPp_BH.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip CmenuFrmPP;
        private System.Windows.Forms.ToolStripMenuItem nomDuFichierDeRHSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nomDuFichierANOHOSPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nomDuFichierHOSPPMSIToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lancementToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem envoiEPMSIToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEnvoiRemarques;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.Label lbFicImportUM;
        private System.Windows.Forms.Button bFicImportUM;
        private System.Windows.Forms.Button cClearImportUM;
        private System.Windows.Forms.TextBox tbFicImportUM;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, and with it the tooltip and the context menu.
            // Controls in the Controls collection are disposed by the base Form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OFrmPp));
            this.statusEtape = new System.Windows.Forms.StatusStrip();
            this.stbProgess = new System.Windows.Forms.ToolStripStatusLabel();
            this.cbPeriode = new System.Windows.Forms.ComboBox();
            this.cbAnnee = new System.Windows.Forms.ComboBox();
            this.lbPeriode = new System.Windows.Forms.Label();
            this.tbRHS = new System.Windows.Forms.TextBox();
            this.lbFicRHS = new System.Windows.Forms.Label();
            this.mnPp = new System.Windows.Forms.MenuStrip();
            this.mniVisul = new System.Windows.Forms.ToolStripMenuItem();
            this.mniVisuHTML = new System.Windows.Forms.ToolStripMenuItem();
            this.mniVisuTEXT = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mniFicCORR = new System.Windows.Forms.ToolStripMenuItem();
            this.mniParam = new System.Windows.Forms.ToolStripMenuItem();
            this.mniParams = new System.Windows.Forms.ToolStripMenuItem();
            this.mniHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mniDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.mniApropos = new System.Windows.Forms.ToolStripMenuItem();
            this.oFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.svFld = new System.Windows.Forms.SaveFileDialog();
            this.fbdDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.gbFICHCOMP = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bFicMEDATU = new System.Windows.Forms.Button();
            this.bCLearFicMEDATU = new System.Windows.Forms.Button();
            this.lbFicMEDATU = new System.Windows.Forms.Label();
            this.tbficMEDATU = new System.Windows.Forms.TextBox();
            this.lbFicMED = new System.Windows.Forms.Label();
            this.bClearFIcMed = new System.Windows.Forms.Button();
            this.tbFicMED = new System.Windows.Forms.TextBox();
            this.bFicMED = new System.Windows.Forms.Button();
            this.xpGroupBox1 = new Quatevia.Windows.Forms.XPGroupBox();
            this.rbMEDATU_DeuxFic = new System.Windows.Forms.RadioButton();
            this.rbMEDATU_UnFic = new System.Windows.Forms.RadioButton();
            this.rbMED = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bFicANOHosp = new System.Windows.Forms.Button();
            this.lbANOHosp = new System.Windows.Forms.Label();
            this.bLancement = new System.Windows.Forms.Button();
            this.bExportePMSI = new System.Windows.Forms.Button();
            this.bExport = new System.Windows.Forms.Button();
            this.gbHospPmsi = new System.Windows.Forms.GroupBox();
            this.lbFicHospPmsi = new System.Windows.Forms.Label();
            this.btClearHOSPp = new System.Windows.Forms.Button();
            this.bFicHOSPp = new System.Windows.Forms.Button();
            this.tbHOSPPMSI = new System.Windows.Forms.TextBox();
            this.btClearAnoH = new System.Windows.Forms.Button();
            this.cbHospPmsi = new System.Windows.Forms.CheckBox();
            this.tbANOHOSP = new System.Windows.Forms.TextBox();
            this.bQuitter = new System.Windows.Forms.Button();
            this.btClearRHS = new System.Windows.Forms.Button();
            this.bFicRHS = new System.Windows.Forms.Button();
            this.ttFrmPp = new System.Windows.Forms.ToolTip(this.components);
            this.CmenuFrmPP = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.nomDuFichierDeRHSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nomDuFichierANOHOSPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nomDuFichierHOSPPMSIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.lancementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.envoiEPMSIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemEnvoiRemarques = new System.Windows.Forms.ToolStripMenuItem();
            this.lbFicImportUM = new System.Windows.Forms.Label();
            this.bFicImportUM = new System.Windows.Forms.Button();
            this.cClearImportUM = new System.Windows.Forms.Button();
            this.tbFicImportUM = new System.Windows.Forms.TextBox();
            this.statusEtape.SuspendLayout();
            this.mnPp.SuspendLayout();
            this.gbFICHCOMP.SuspendLayout();
            this.panel1.SuspendLayout();
            this.xpGroupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbHospPmsi.SuspendLayout();
            this.CmenuFrmPP.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusEtape
            // 
            this.statusEtape.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stbProgess});
            this.statusEtape.Location = new System.Drawing.Point(0, 654);
            this.statusEtape.Name = "statusEtape";
            this.statusEtape.Size = new System.Drawing.Size(568, 22);
            this.statusEtape.TabIndex = 18;
            this.statusEtape.Text = "statusEtape";
            // 
            // stbProgess
            // 
            this.stbProgess.BackColor = System.Drawing.Color.Transparent;
            this.stbProgess.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stbProgess.Name = "stbProgess";
            this.stbProgess.Size = new System.Drawing.Size(93, 17);
            this.stbProgess.Text = "Prêt";
            // 
            // cbPeriode
            // 
            this.cbPeriode.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbPeriode.FormattingEnabled = true;
            this.cbPeriode.Location = new System.Drawing.Point(201, 40);
            this.cbPeriode.Name = "cbPeriode";
            this.cbPeriode.Size = new System.Drawing.Size(273, 26);
            this.cbPeriode.TabIndex = 0;
            this.cbPeriode.SelectedIndexChanged += new System.EventHandler(this.cbPeriode_SelectedIndexChanged);
            // 
            // cbAnnee
            // 
            this.cbAnnee.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbAnnee.FormattingEnabled = true;
            this.cbAnnee.Location = new System.Drawing.Point(477, 40);
            this.cbAnnee.Name = "cbAnnee";
            this.cbAnnee.Size = new System.Drawing.Size(73, 26);
            this.cbAnnee.TabIndex = 1;
            this.cbAnnee.SelectedIndexChanged += new System.EventHandler(this.cbAnnee_SelectedIndexChanged);
            // 
            // lbPeriode
            // 
            this.lbPeriode.AutoSize = true;
            this.lbPeriode.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbPeriode.Location = new System.Drawing.Point(3, 42);
            this.lbPeriode.Name = "lbPeriode";
            this.lbPeriode.Size = new System.Drawing.Size(192, 20);
            this.lbPeriode.TabIndex = 11;
            this.lbPeriode.Text = "Période de transmission :";
            // 
            // tbRHS
            // 
            this.tbRHS.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbRHS.Location = new System.Drawing.Point(45, 101);
            this.tbRHS.Name = "tbRHS";
            this.tbRHS.Size = new System.Drawing.Size(435, 24);
            this.tbRHS.TabIndex = 2;
            // 
            // lbFicRHS
            // 
            this.lbFicRHS.AutoSize = true;
            this.lbFicRHS.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFicRHS.Location = new System.Drawing.Point(41, 78);
            this.lbFicRHS.Name = "lbFicRHS";
            this.lbFicRHS.Size = new System.Drawing.Size(202, 20);
            this.lbFicRHS.TabIndex = 12;
            this.lbFicRHS.Text = "Fichier RHS :";
            // 
            // mnPp
            // 
            this.mnPp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniVisul,
            this.mniParam,
            this.mniHelp});
            this.mnPp.Location = new System.Drawing.Point(0, 0);
            this.mnPp.Name = "mnPp";
            this.mnPp.Size = new System.Drawing.Size(568, 24);
            this.mnPp.TabIndex = 19;
            this.mnPp.Text = "mnPp";
            // 
            // mniVisul
            // 
            this.mniVisul.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniVisuHTML,
            this.mniVisuTEXT,
            this.toolStripSeparator1,
            this.mniFicCORR});
            this.mniVisul.Name = "mniVisul";
            this.mniVisul.Size = new System.Drawing.Size(77, 20);
            this.mniVisul.Text = "Visualiser";
            // 
            // mniVisuHTML
            // 
            this.mniVisuHTML.Name = "mniVisuHTML";
            this.mniVisuHTML.Size = new System.Drawing.Size(211, 22);
            this.mniVisuHTML.Text = "Rapport XML";
            this.mniVisuHTML.Click += new System.EventHandler(this.mniVisuHTML_Click);
            // 
            // mniVisuTEXT
            // 
            this.mniVisuTEXT.Name = "mniVisuTEXT";
            this.mniVisuTEXT.Size = new System.Drawing.Size(211, 22);
            this.mniVisuTEXT.Text = "Rapport texte";
            this.mniVisuTEXT.Click += new System.EventHandler(this.mniVisuTEXT_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(208, 6);
            // 
            // mniFicCORR
            // 
            this.mniFicCORR.Name = "mniFicCORR";
            this.mniFicCORR.Size = new System.Drawing.Size(211, 22);
            this.mniFicCORR.Text = "Fichier CORR";
            this.mniFicCORR.Click += new System.EventHandler(this.mniFicCORR_Click);
            // 
            // mniParam
            // 
            this.mniParam.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniParams});
            this.mniParam.Name = "mniParam";
            this.mniParam.Size = new System.Drawing.Size(81, 20);
            this.mniParam.Text = "Paramètres";
            // 
            // mniParams
            // 
            this.mniParams.Name = "mniParams";
            this.mniParams.Size = new System.Drawing.Size(152, 22);
            this.mniParams.Text = "Options";
            this.mniParams.Click += new System.EventHandler(this.mniParams_Click);
            // 
            // mniHelp
            // 
            this.mniHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniDoc,
            this.mniApropos});
            this.mniHelp.Name = "mniHelp";
            this.mniHelp.Size = new System.Drawing.Size(24, 20);
            this.mniHelp.Text = "?";
            // 
            // mniDoc
            // 
            this.mniDoc.Name = "mniDoc";
            this.mniDoc.Size = new System.Drawing.Size(175, 22);
            this.mniDoc.Text = "Documentation";
            this.mniDoc.Click += new System.EventHandler(this.mniDoc_Click);
            // 
            // mniApropos
            // 
            this.mniApropos.Name = "mniApropos";
            this.mniApropos.Size = new System.Drawing.Size(175, 22);
            this.mniApropos.Text = "A propos";
            this.mniApropos.Click += new System.EventHandler(this.mniApropos_Click);
            // 
            // gbFICHCOMP
            // 
            this.gbFICHCOMP.Controls.Add(this.panel1);
            this.gbFICHCOMP.Controls.Add(this.xpGroupBox1);
            this.gbFICHCOMP.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbFICHCOMP.Location = new System.Drawing.Point(21, 185);
            this.gbFICHCOMP.Name = "gbFICHCOMP";
            this.gbFICHCOMP.Size = new System.Drawing.Size(536, 232);
            this.gbFICHCOMP.TabIndex = 13;
            this.gbFICHCOMP.TabStop = false;
            this.gbFICHCOMP.Text = "Fichiers complémentaires";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bFicMEDATU);
            this.panel1.Controls.Add(this.bCLearFicMEDATU);
            this.panel1.Controls.Add(this.lbFicMEDATU);
            this.panel1.Controls.Add(this.tbficMEDATU);
            this.panel1.Controls.Add(this.lbFicMED);
            this.panel1.Controls.Add(this.bClearFIcMed);
            this.panel1.Controls.Add(this.tbFicMED);
            this.panel1.Controls.Add(this.bFicMED);
            this.panel1.Location = new System.Drawing.Point(6, 130);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(524, 95);
            this.panel1.TabIndex = 20;
            // 
            // bFicMEDATU
            // 
            this.bFicMEDATU.Image = ((System.Drawing.Image)(resources.GetObject("bFicMEDATU.Image")));
            this.bFicMEDATU.Location = new System.Drawing.Point(460, 66);
            this.bFicMEDATU.Name = "bFicMEDATU";
            this.bFicMEDATU.Size = new System.Drawing.Size(24, 26);
            this.bFicMEDATU.TabIndex = 36;
            this.bFicMEDATU.UseVisualStyleBackColor = true;
            this.bFicMEDATU.Click += new System.EventHandler(this.bFicMEDATU_Click);
            // 
            // bCLearFicMEDATU
            // 
            this.bCLearFicMEDATU.BackColor = System.Drawing.Color.Transparent;
            this.bCLearFicMEDATU.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCLearFicMEDATU.Image = ((System.Drawing.Image)(resources.GetObject("bCLearFicMEDATU.Image")));
            this.bCLearFicMEDATU.Location = new System.Drawing.Point(488, 67);
            this.bCLearFicMEDATU.Name = "bCLearFicMEDATU";
            this.bCLearFicMEDATU.Size = new System.Drawing.Size(24, 26);
            this.bCLearFicMEDATU.TabIndex = 34;
            this.bCLearFicMEDATU.UseVisualStyleBackColor = false;
            this.bCLearFicMEDATU.Click += new System.EventHandler(this.bCLearFicMEDATU_Click);
            // 
            // lbFicMEDATU
            // 
            this.lbFicMEDATU.AutoSize = true;
            this.lbFicMEDATU.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFicMEDATU.Location = new System.Drawing.Point(20, 49);
            this.lbFicMEDATU.Name = "lbFicMEDATU";
            this.lbFicMEDATU.Size = new System.Drawing.Size(248, 18);
            this.lbFicMEDATU.TabIndex = 35;
            this.lbFicMEDATU.Text = "Fichier médicaments ATU :";
            // 
            // tbficMEDATU
            // 
            this.tbficMEDATU.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbficMEDATU.Location = new System.Drawing.Point(17, 68);
            this.tbficMEDATU.Name = "tbficMEDATU";
            this.tbficMEDATU.Size = new System.Drawing.Size(436, 21);
            this.tbficMEDATU.TabIndex = 32;
            // 
            // lbFicMED
            // 
            this.lbFicMED.AutoSize = true;
            this.lbFicMED.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFicMED.Location = new System.Drawing.Point(20, 3);
            this.lbFicMED.Name = "lbFicMED";
            this.lbFicMED.Size = new System.Drawing.Size(320, 18);
            this.lbFicMED.TabIndex = 14;
            this.lbFicMED.Text = "Fichier médicaments/ATU :";
            // 
            // bClearFIcMed
            // 
            this.bClearFIcMed.BackColor = System.Drawing.Color.Transparent;
            this.bClearFIcMed.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bClearFIcMed.Image = ((System.Drawing.Image)(resources.GetObject("bClearFIcMed.Image")));
            this.bClearFIcMed.Location = new System.Drawing.Point(489, 20);
            this.bClearFIcMed.Name = "bClearFIcMed";
            this.bClearFIcMed.Size = new System.Drawing.Size(24, 26);
            this.bClearFIcMed.TabIndex = 10;
            this.bClearFIcMed.UseVisualStyleBackColor = false;
            this.bClearFIcMed.Click += new System.EventHandler(this.bClearFIcMed_Click);
            // 
            // tbFicMED
            // 
            this.tbFicMED.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbFicMED.Location = new System.Drawing.Point(17, 22);
            this.tbFicMED.Name = "tbFicMED";
            this.tbFicMED.Size = new System.Drawing.Size(434, 21);
            this.tbFicMED.TabIndex = 8;
            // 
            // bFicMED
            // 
            this.bFicMED.Image = ((System.Drawing.Image)(resources.GetObject("bFicMED.Image")));
            this.bFicMED.Location = new System.Drawing.Point(460, 19);
            this.bFicMED.Name = "bFicMED";
            this.bFicMED.Size = new System.Drawing.Size(24, 26);
            this.bFicMED.TabIndex = 9;
            this.bFicMED.UseVisualStyleBackColor = true;
            this.bFicMED.Click += new System.EventHandler(this.bFicMED_Click);
            // 
            // xpGroupBox1
            // 
            this.xpGroupBox1.CanCollapse = true;
            this.xpGroupBox1.Controls.Add(this.rbMEDATU_DeuxFic);
            this.xpGroupBox1.Controls.Add(this.rbMEDATU_UnFic);
            this.xpGroupBox1.Controls.Add(this.rbMED);
            this.xpGroupBox1.HeaderFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpGroupBox1.Icon = null;
            this.xpGroupBox1.Location = new System.Drawing.Point(17, 24);
            this.xpGroupBox1.Name = "xpGroupBox1";
            this.xpGroupBox1.Size = new System.Drawing.Size(510, 100);
            this.xpGroupBox1.Status = Quatevia.Windows.Forms.XPGroupBox.GroupBoxState.Collapsed;
            this.xpGroupBox1.TabIndex = 8;
            this.xpGroupBox1.TabStop = false;
            this.xpGroupBox1.Text = " Autres fichiers complémentaires ...";
            this.xpGroupBox1.StateChanged += new System.EventHandler(this.xpGroupBox1_StateChanged);
            // 
            // rbMEDATU_DeuxFic
            // 
            this.rbMEDATU_DeuxFic.AutoSize = true;
            this.rbMEDATU_DeuxFic.BackColor = System.Drawing.Color.Transparent;
            this.rbMEDATU_DeuxFic.Location = new System.Drawing.Point(8, 71);
            this.rbMEDATU_DeuxFic.Name = "rbMEDATU_DeuxFic";
            this.rbMEDATU_DeuxFic.Size = new System.Drawing.Size(376, 19);
            this.rbMEDATU_DeuxFic.TabIndex = 2;
            this.rbMEDATU_DeuxFic.Text = "Médicaments et médicaments ATU dans deux fichiers distincts";
            this.rbMEDATU_DeuxFic.UseVisualStyleBackColor = false;
            this.rbMEDATU_DeuxFic.CheckedChanged += new System.EventHandler(this.rbMEDATU_DeuxFic_CheckedChanged);
            // 
            // rbMEDATU_UnFic
            // 
            this.rbMEDATU_UnFic.AutoSize = true;
            this.rbMEDATU_UnFic.BackColor = System.Drawing.Color.Transparent;
            this.rbMEDATU_UnFic.Location = new System.Drawing.Point(8, 47);
            this.rbMEDATU_UnFic.Name = "rbMEDATU_UnFic";
            this.rbMEDATU_UnFic.Size = new System.Drawing.Size(345, 19);
            this.rbMEDATU_UnFic.TabIndex = 1;
            this.rbMEDATU_UnFic.Text = "Médicaments et médicaments ATU dans un seul fichier";
            this.rbMEDATU_UnFic.UseVisualStyleBackColor = false;
            this.rbMEDATU_UnFic.CheckedChanged += new System.EventHandler(this.rbMEDATU_UnFic_CheckedChanged);
            // 
            // rbMED
            // 
            this.rbMED.AutoSize = true;
            this.rbMED.BackColor = System.Drawing.Color.Transparent;
            this.rbMED.Location = new System.Drawing.Point(8, 24);
            this.rbMED.Name = "rbMED";
            this.rbMED.Size = new System.Drawing.Size(243, 19);
            this.rbMED.TabIndex = 0;
            this.rbMED.Text = "Médicaments uniquement";
            this.rbMED.UseVisualStyleBackColor = false;
            this.rbMED.CheckedChanged += new System.EventHandler(this.rbMED_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.bFicANOHosp);
            this.panel2.Controls.Add(this.lbANOHosp);
            this.panel2.Controls.Add(this.bLancement);
            this.panel2.Controls.Add(this.bExportePMSI);
            this.panel2.Controls.Add(this.bExport);
            this.panel2.Controls.Add(this.gbHospPmsi);
            this.panel2.Controls.Add(this.btClearAnoH);
            this.panel2.Controls.Add(this.cbHospPmsi);
            this.panel2.Controls.Add(this.tbANOHOSP);
            this.panel2.Controls.Add(this.bQuitter);
            this.panel2.Location = new System.Drawing.Point(0, 423);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(568, 228);
            this.panel2.TabIndex = 20;
            // 
            // bFicANOHosp
            // 
            this.bFicANOHosp.Image = ((System.Drawing.Image)(resources.GetObject("bFicANOHosp.Image")));
            this.bFicANOHosp.Location = new System.Drawing.Point(487, 29);
            this.bFicANOHosp.Name = "bFicANOHosp";
            this.bFicANOHosp.Size = new System.Drawing.Size(24, 26);
            this.bFicANOHosp.TabIndex = 37;
            this.bFicANOHosp.UseVisualStyleBackColor = true;
            this.bFicANOHosp.Click += new System.EventHandler(this.bFicANOHosp_Click);
            // 
            // lbANOHosp
            // 
            this.lbANOHosp.AutoSize = true;
            this.lbANOHosp.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbANOHosp.Location = new System.Drawing.Point(45, 6);
            this.lbANOHosp.Name = "lbANOHosp";
            this.lbANOHosp.Size = new System.Drawing.Size(231, 20);
            this.lbANOHosp.TabIndex = 24;
            this.lbANOHosp.Text = "Fichier ANO du MCO :";
            // 
            // bLancement
            // 
            this.bLancement.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLancement.Location = new System.Drawing.Point(26, 154);
            this.bLancement.Name = "bLancement";
            this.bLancement.Size = new System.Drawing.Size(127, 32);
            this.bLancement.TabIndex = 21;
            this.bLancement.Text = "Lancement";
            this.bLancement.UseVisualStyleBackColor = true;
            this.bLancement.Click += new System.EventHandler(this.bLancement_Click);
            // 
            // bExportePMSI
            // 
            this.bExportePMSI.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bExportePMSI.Location = new System.Drawing.Point(207, 192);
            this.bExportePMSI.Name = "bExportePMSI";
            this.bExportePMSI.Size = new System.Drawing.Size(174, 32);
            this.bExportePMSI.TabIndex = 23;
            this.bExportePMSI.Text = "Envoi des données";
            this.bExportePMSI.UseVisualStyleBackColor = true;
            this.bExportePMSI.Click += new System.EventHandler(this.bExportePMSI_Click);
            // 
            // bExport
            // 
            this.bExport.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bExport.Location = new System.Drawing.Point(244, 154);
            this.bExport.Name = "bExport";
            this.bExport.Size = new System.Drawing.Size(90, 32);
            this.bExport.TabIndex = 22;
            this.bExport.Text = "Export";
            this.bExport.UseVisualStyleBackColor = true;
            this.bExport.Click += new System.EventHandler(this.bExport_Click);
            // 
            // gbHospPmsi
            // 
            this.gbHospPmsi.Controls.Add(this.lbFicHospPmsi);
            this.gbHospPmsi.Controls.Add(this.btClearHOSPp);
            this.gbHospPmsi.Controls.Add(this.bFicHOSPp);
            this.gbHospPmsi.Controls.Add(this.tbHOSPPMSI);
            this.gbHospPmsi.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHospPmsi.Location = new System.Drawing.Point(33, 65);
            this.gbHospPmsi.Name = "gbHospPmsi";
            this.gbHospPmsi.Size = new System.Drawing.Size(524, 75);
            this.gbHospPmsi.TabIndex = 25;
            this.gbHospPmsi.TabStop = false;
            this.gbHospPmsi.Text = "Zones HOSPPMSI";
            // 
            // lbFicHospPmsi
            // 
            this.lbFicHospPmsi.AutoSize = true;
            this.lbFicHospPmsi.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFicHospPmsi.Location = new System.Drawing.Point(12, 25);
            this.lbFicHospPmsi.Name = "lbFicHospPmsi";
            this.lbFicHospPmsi.Size = new System.Drawing.Size(237, 20);
            this.lbFicHospPmsi.TabIndex = 3;
            this.lbFicHospPmsi.Text = "Fichier RSF :";
            // 
            // btClearHOSPp
            // 
            this.btClearHOSPp.BackColor = System.Drawing.Color.Transparent;
            this.btClearHOSPp.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btClearHOSPp.Image = ((System.Drawing.Image)(resources.GetObject("btClearHOSPp.Image")));
            this.btClearHOSPp.Location = new System.Drawing.Point(482, 45);
            this.btClearHOSPp.Name = "btClearHOSPp";
            this.btClearHOSPp.Size = new System.Drawing.Size(24, 26);
            this.btClearHOSPp.TabIndex = 2;
            this.btClearHOSPp.UseVisualStyleBackColor = false;
            this.btClearHOSPp.Click += new System.EventHandler(this.btClearHOSPp_Click);
            // 
            // bFicHOSPp
            // 
            this.bFicHOSPp.Image = ((System.Drawing.Image)(resources.GetObject("bFicHOSPp.Image")));
            this.bFicHOSPp.Location = new System.Drawing.Point(454, 45);
            this.bFicHOSPp.Name = "bFicHOSPp";
            this.bFicHOSPp.Size = new System.Drawing.Size(24, 26);
            this.bFicHOSPp.TabIndex = 1;
            this.bFicHOSPp.UseVisualStyleBackColor = true;
            this.bFicHOSPp.Click += new System.EventHandler(this.bFicHOSPp_Click);
            // 
            // tbHOSPPMSI
            // 
            this.tbHOSPPMSI.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbHOSPPMSI.Location = new System.Drawing.Point(12, 45);
            this.tbHOSPPMSI.Name = "tbHOSPPMSI";
            this.tbHOSPPMSI.Size = new System.Drawing.Size(435, 24);
            this.tbHOSPPMSI.TabIndex = 0;
            // 
            // btClearAnoH
            // 
            this.btClearAnoH.BackColor = System.Drawing.Color.Transparent;
            this.btClearAnoH.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btClearAnoH.Image = ((System.Drawing.Image)(resources.GetObject("btClearAnoH.Image")));
            this.btClearAnoH.Location = new System.Drawing.Point(514, 29);
            this.btClearAnoH.Name = "btClearAnoH";
            this.btClearAnoH.Size = new System.Drawing.Size(24, 26);
            this.btClearAnoH.TabIndex = 20;
            this.btClearAnoH.UseVisualStyleBackColor = false;
            this.btClearAnoH.Click += new System.EventHandler(this.btClearAnoH_Click);
            // 
            // cbHospPmsi
            // 
            this.cbHospPmsi.AutoSize = true;
            this.cbHospPmsi.Checked = true;
            this.cbHospPmsi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHospPmsi.Location = new System.Drawing.Point(12, 75);
            this.cbHospPmsi.Name = "cbHospPmsi";
            this.cbHospPmsi.Size = new System.Drawing.Size(15, 14);
            this.cbHospPmsi.TabIndex = 26;
            this.cbHospPmsi.UseVisualStyleBackColor = true;
            this.cbHospPmsi.CheckedChanged += new System.EventHandler(this.cbHospPmsi_CheckedChanged);
            // 
            // tbANOHOSP
            // 
            this.tbANOHOSP.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbANOHOSP.Location = new System.Drawing.Point(45, 29);
            this.tbANOHOSP.Name = "tbANOHOSP";
            this.tbANOHOSP.Size = new System.Drawing.Size(435, 24);
            this.tbANOHOSP.TabIndex = 18;
            // 
            // bQuitter
            // 
            this.bQuitter.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bQuitter.Location = new System.Drawing.Point(469, 154);
            this.bQuitter.Name = "bQuitter";
            this.bQuitter.Size = new System.Drawing.Size(75, 32);
            this.bQuitter.TabIndex = 27;
            this.bQuitter.Text = "Quitter";
            this.bQuitter.UseVisualStyleBackColor = true;
            this.bQuitter.Click += new System.EventHandler(this.bQuitter_Click);
            // 
            // btClearRHS
            // 
            this.btClearRHS.BackColor = System.Drawing.Color.Transparent;
            this.btClearRHS.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btClearRHS.Image = ((System.Drawing.Image)(resources.GetObject("btClearRHS.Image")));
            this.btClearRHS.Location = new System.Drawing.Point(514, 101);
            this.btClearRHS.Name = "btClearRHS";
            this.btClearRHS.Size = new System.Drawing.Size(24, 26);
            this.btClearRHS.TabIndex = 4;
            this.btClearRHS.UseVisualStyleBackColor = false;
            this.btClearRHS.Click += new System.EventHandler(this.btClearRHS_Click);
            // 
            // bFicRHS
            // 
            this.bFicRHS.Image = ((System.Drawing.Image)(resources.GetObject("bFicRHS.Image")));
            this.bFicRHS.Location = new System.Drawing.Point(487, 101);
            this.bFicRHS.Name = "bFicRHS";
            this.bFicRHS.Size = new System.Drawing.Size(24, 26);
            this.bFicRHS.TabIndex = 37;
            this.bFicRHS.UseVisualStyleBackColor = true;
            this.bFicRHS.Click += new System.EventHandler(this.btBrowse_Click);
            // 
            // CmenuFrmPP
            // 
            this.CmenuFrmPP.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.nomDuFichierDeRHSToolStripMenuItem,
            this.nomDuFichierANOHOSPToolStripMenuItem,
            this.nomDuFichierHOSPPMSIToolStripMenuItem,
            this.toolStripSeparator2,
            this.lancementToolStripMenuItem,
            this.envoiEPMSIToolStripMenuItem,
            this.toolStripSeparator3,
            this.toolStripSeparator4,
            this.toolStripMenuItemEnvoiRemarques});
            this.CmenuFrmPP.Name = "CmenuFrmPP";
            this.CmenuFrmPP.Size = new System.Drawing.Size(285, 176);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.toolStripMenuItem1.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(284, 22);
            this.toolStripMenuItem1.Text = "Menu";
            // 
            // nomDuFichierDeRHSToolStripMenuItem
            // 
            this.nomDuFichierDeRHSToolStripMenuItem.Name = "nomDuFichierDeRHSToolStripMenuItem";
            this.nomDuFichierDeRHSToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.nomDuFichierDeRHSToolStripMenuItem.Text = "Nom du fichier de RHS";
            this.nomDuFichierDeRHSToolStripMenuItem.Click += new System.EventHandler(this.nomDuFichierDeRHSToolStripMenuItem_Click);
            // 
            // nomDuFichierANOHOSPToolStripMenuItem
            // 
            this.nomDuFichierANOHOSPToolStripMenuItem.Name = "nomDuFichierANOHOSPToolStripMenuItem";
            this.nomDuFichierANOHOSPToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.nomDuFichierANOHOSPToolStripMenuItem.Text = "Nom du fichier ANO HOSP";
            this.nomDuFichierANOHOSPToolStripMenuItem.Click += new System.EventHandler(this.nomDuFichierANOHOSPToolStripMenuItem_Click);
            // 
            // nomDuFichierHOSPPMSIToolStripMenuItem
            // 
            this.nomDuFichierHOSPPMSIToolStripMenuItem.Name = "nomDuFichierHOSPPMSIToolStripMenuItem";
            this.nomDuFichierHOSPPMSIToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.nomDuFichierHOSPPMSIToolStripMenuItem.Text = "Nom du fichier HOSP PMSI";
            this.nomDuFichierHOSPPMSIToolStripMenuItem.Click += new System.EventHandler(this.nomDuFichierHOSPPMSIToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(281, 6);
            // 
            // lancementToolStripMenuItem
            // 
            this.lancementToolStripMenuItem.Name = "lancementToolStripMenuItem";
            this.lancementToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.lancementToolStripMenuItem.Text = "Lancement";
            this.lancementToolStripMenuItem.Click += new System.EventHandler(this.lancementToolStripMenuItem_Click);
            // 
            // envoiEPMSIToolStripMenuItem
            // 
            this.envoiEPMSIToolStripMenuItem.Name = "envoiEPMSIToolStripMenuItem";
            this.envoiEPMSIToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
            this.envoiEPMSIToolStripMenuItem.Text = "Envoi des données";
            this.envoiEPMSIToolStripMenuItem.Click += new System.EventHandler(this.envoiEPMSIToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(281, 6);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(281, 6);
            // 
            // toolStripMenuItemEnvoiRemarques
            // 
            this.toolStripMenuItemEnvoiRemarques.Name = "toolStripMenuItemEnvoiRemarques";
            this.toolStripMenuItemEnvoiRemarques.Size = new System.Drawing.Size(284, 22);
            this.toolStripMenuItemEnvoiRemarques.Text = "Envoyer vos remarques";
            this.toolStripMenuItemEnvoiRemarques.Click += new System.EventHandler(this.toolStripMenuItemEnvoiRemarques_Click);
            // 
            // lbFicImportUM
            // 
            this.lbFicImportUM.AutoSize = true;
            this.lbFicImportUM.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFicImportUM.Location = new System.Drawing.Point(41, 128);
            this.lbFicImportUM.Name = "lbFicImportUM";
            this.lbFicImportUM.Size = new System.Drawing.Size(240, 16);
            this.lbFicImportUM.TabIndex = 38;
            this.lbFicImportUM.Text = "Fichier d'import des UM :";
            // 
            // bFicImportUM
            // 
            this.bFicImportUM.Image = ((System.Drawing.Image)(resources.GetObject("bFicImportUM.Image")));
            this.bFicImportUM.Location = new System.Drawing.Point(487, 147);
            this.bFicImportUM.Name = "bFicImportUM";
            this.bFicImportUM.Size = new System.Drawing.Size(24, 26);
            this.bFicImportUM.TabIndex = 41;
            this.bFicImportUM.UseVisualStyleBackColor = true;
            this.bFicImportUM.Click += new System.EventHandler(this.bFicImportUM_Click);
            // 
            // cClearImportUM
            // 
            this.cClearImportUM.BackColor = System.Drawing.Color.Transparent;
            this.cClearImportUM.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cClearImportUM.Image = ((System.Drawing.Image)(resources.GetObject("cClearImportUM.Image")));
            this.cClearImportUM.Location = new System.Drawing.Point(514, 147);
            this.cClearImportUM.Name = "cClearImportUM";
            this.cClearImportUM.Size = new System.Drawing.Size(24, 26);
            this.cClearImportUM.TabIndex = 40;
            this.cClearImportUM.UseVisualStyleBackColor = false;
            this.cClearImportUM.Click += new System.EventHandler(this.cClearImportUM_Click);
            // 
            // tbFicImportUM
            // 
            this.tbFicImportUM.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbFicImportUM.Location = new System.Drawing.Point(45, 147);
            this.tbFicImportUM.Name = "tbFicImportUM";
            this.tbFicImportUM.Size = new System.Drawing.Size(435, 22);
            this.tbFicImportUM.TabIndex = 39;
            // 
            // OFrmPp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(568, 676);
            this.Controls.Add(this.bFicImportUM);
            this.Controls.Add(this.cClearImportUM);
            this.Controls.Add(this.tbFicImportUM);
            this.Controls.Add(this.lbFicImportUM);
            this.Controls.Add(this.bFicRHS);
            this.Controls.Add(this.lbPeriode);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.btClearRHS);
            this.Controls.Add(this.tbRHS);
            this.Controls.Add(this.gbFICHCOMP);
            this.Controls.Add(this.lbFicRHS);
            this.Controls.Add(this.cbAnnee);
            this.Controls.Add(this.cbPeriode);
            this.Controls.Add(this.statusEtape);
            this.Controls.Add(this.mnPp);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MainMenuStrip = this.mnPp;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OFrmPp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.OFrmPp_Load);
            this.statusEtape.ResumeLayout(false);
            this.statusEtape.PerformLayout();
            this.mnPp.ResumeLayout(false);
            this.mnPp.PerformLayout();
            this.gbFICHCOMP.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.xpGroupBox1.ResumeLayout(false);
            this.xpGroupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.gbHospPmsi.ResumeLayout(false);
            this.gbHospPmsi.PerformLayout();
            this.CmenuFrmPP.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
