/*
 * Tests OFrmPp, the main window, without running a treatment. Each test writes INI options and,
 * when asked, a saved client configuration, then builds the form with an injected OConfig, shows
 * it and drives it through private handlers and fields reached by reflection. Modal windows opened
 * during those calls are answered by Fermeur responders, and Choisit fills and confirms the file
 * dialog. Persisted values are read back through a fresh configuration, and a second form on the
 * same configuration checks what a later start restores. The last tests exercise
 * OGestionInterface's period helpers and IniFile directly, with no form.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static tests.Outils;

namespace tests.Programme
{
    /// <summary>La fenêtre principale sans traitement : démarrage, paramètres, période, choix des fichiers, à propos, sortie.</summary>
    public class ProgrammeTests
    {
        /// <summary>
        /// The label the period list shows for period 6 of 2013. The default start writes it as
        /// Libp beside Periode 6.
        /// </summary>
        const string P6_2013 = "31/Déc au 30/Jun (Période 6)";

        static configuration.OConfig Config()
        {
            var oCnf = Conf();
            oCnf.VerifDossiers();
            return oCnf;
        }

        /// <summary>Démarre la fenêtre principale sur un fichier INI donné ; fRep répond aux fenêtres modales du démarrage.</summary>
        static genrha2008.OFrmPp Demarre(string[] ini, bool bEpop, Func<Form, DialogResult?> fRep, out Fermeur oF)
        {
            var oCnf = Config();
            // Deleting the INI first leaves only the keys passed in ini, read as key then value,
            // so the array needs an even length.
            File.Delete(oCnf.sFicIni);
            var oIni = new Ini.IniFile(oCnf.sFicIni);
            for (int i = 0; i < ini.Length; i += 2) oIni.IniWriteValue("Option", ini[i], ini[i + 1]);
            File.Delete(Quatevia.ePOP3.EPOPClientConfiguration.sFichierDefaut);
            // The saved client configuration is deleted each time and rewritten, with the
            // temporary folder as deposit, only when bEpop is set.
            if (bEpop) new Quatevia.ePOP3.EPOPClientConfiguration { RepertoireDepot = Path.GetTempPath() }.SaveToFile();
            genrha2008.Properties.Settings.Default.AffichParam = false;
            var oFrm = new genrha2008.OFrmPp();
            // The configuration is swapped in before Show, so it is in place when the form is
            // first shown. The Fermeur also starts before Show, so windows opened at startup get
            // answered.
            Pose(oFrm, "OCnfTt", oCnf);
            oF = new Fermeur(fRep);
            oFrm.Show();
            return oFrm;
        }

        static genrha2008.OFrmPp Demarre(out Fermeur oF)
        {
            return Demarre(new[] { "Annee", "2013", "Libp", P6_2013, "Periode", "6", "Finess", "990000011" }, true, Rep, out oF);
        }

        /// <summary>Accepte chaque fenêtre modale sauf le sélecteur de fichiers (Choisit s'en charge).</summary>
        static DialogResult? Rep(Form f) { return f.GetType().Name == "DialogForm" ? (DialogResult?)null : DialogResult.OK; }

        static string Fichier(string sNom, string sContenu)
        {
            string f = Path.Combine(Dossier(), sNom);
            File.WriteAllText(f, sContenu);
            return f;
        }

        /// <summary>
        /// Reads a key through a new configuration and interface object rather than the form's, so
        /// the assertion sees what was persisted.
        /// </summary>
        static string Ini(string sCle) { return new configuration.OGestionInterface { OConfCurr = Config() }.RenvoiVariableIni(sCle); }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Demarrage_TitreListesEtChoixRepris(bool bEpop)
        {
            Fermeur oF;
            var oFrm = Demarre(new[] { "Annee", "2013", "Libp", P6_2013, "Periode", "6", "Finess", "990000011" }, bEpop, f => DialogResult.Cancel, out oF);
            using (oF)
            using (oFrm)
            {
                Assert.Equal("Appli = genrha2008 Version = V1.0.0 - FINESS = 990000011 Période = " + P6_2013 + " Année = 2013", oFrm.Text);
                // There is one entry per year from 2008 through the year after the current one:
                // (year + 1) - 2008 + 1.
                Assert.Equal(DateTime.Now.Year + 1 - 2008 + 1, Champ<ComboBox>(oFrm, "cbAnnee").Items.Count);
                Assert.Equal("2013", Champ<ComboBox>(oFrm, "cbAnnee").Text);
                Assert.Equal(5, Champ<ComboBox>(oFrm, "cbPeriode").Items.Count);
                Assert.Equal(P6_2013, Champ<ComboBox>(oFrm, "cbPeriode").Text);
                // Sans configuration ePOP enregistrée, la fenêtre des paramètres s'ouvre d'elle-même.
                Assert.Equal(!bEpop, oF.Vus.Count == 1);
            }
        }

        [Fact]
        public void Parametres_DossiersEtEpopGardes_DossierRefuse()
        {
            Fermeur oF;
            // Only the year is written and no client configuration is saved, so the parameters
            // window opens at startup and Rep accepts it. oF is then disposed, so later windows go
            // only to this test's responders.
            var oFrm = Demarre(new[] { "Annee", "2013" }, false, Rep, out oF);
            oF.Dispose();
            // Each Fichier call creates a new folder, giving four distinct existing folders.
            string sTrav = Path.GetDirectoryName(Fichier("x", "")), sSauv = Path.GetDirectoryName(Fichier("x", "")), sLog = Path.GetDirectoryName(Fichier("x", ""));
            string sDepot = Path.GetDirectoryName(Fichier("x", ""));
            // Fills the work, backup and log folders and the deposit folder of the embedded client
            // configuration control, then clicks validate. The form is returned so the caller can
            // see whether it is still shown.
            Func<Form, string, Form> Saisie = (f, sT) =>
            {
                Champ<TextBox>(f, "tbDossTrav").Text = sT;
                Champ<TextBox>(f, "tbDossSauv").Text = sSauv;
                Champ<TextBox>(f, "tbDossLog").Text = sLog;
                var oCI = Champ<Quatevia.ePOP3.Interface.Client.ConfigurationInterface>(f, "OCnfEpmsi");
                Champ<TextBox>(oCI, "tbDepot").Text = sDepot;
                Clic(f, "btValid_Click");
                return f;
            };
            using (oFrm)
            {
                // Un dossier où l'on ne peut écrire, puis un dossier absent : refusés avec leur message, rien n'est enregistré.
                foreach (string sMauvais in new[] { "/proc/1", sTrav + "/absent" })
                    using (var oMsg = new Fermeur(f => f is configuration.OParamOpt ? (DialogResult?)null : DialogResult.OK))
                    using (new Fermeur(f => f is configuration.OParamOpt ? (DialogResult?)(Saisie(f, sMauvais).Visible ? DialogResult.Cancel : DialogResult.Abort) : null))
                    {
                        Clic(oFrm, "mniParams_Click");
                        // Each bad folder must produce its own message: missing write rights, or
                        // the missing folder named with its path.
                        Assert.Contains(oMsg.Vus, s => s.Contains(sMauvais == "/proc/1" ? "vous n'avez pas les droits" : "répertoire inexistant : " + sMauvais));
                    }
                // sSauv was entered in both refused attempts, so a saved backup folder equal to it
                // would mean a refused attempt had been stored.
                Assert.NotEqual(sSauv, Config().sDirSauv);
                using (new Fermeur(f => f is configuration.OParamOpt ? (DialogResult?)null : DialogResult.OK))
                using (new Fermeur(f => f is configuration.OParamOpt ? (DialogResult?)(Saisie(f, sTrav).Visible ? DialogResult.Cancel : DialogResult.Abort) : null))
                    Clic(oFrm, "mniParams_Click");
                // La fenêtre principale relit la configuration ePOP enregistrée (l'envoi s'en sert).
                Assert.Equal(sDepot, Champ<Quatevia.ePOP3.EPOPClientConfiguration>(oFrm, "_OCnfEpmsi").RepertoireDepot);
            }
            // Réouverte, la fenêtre montre les valeurs validées.
            var oCnf = Config();
            // Config builds a new OConfig, so these values come from what the accepted attempt
            // saved.
            Assert.Equal(new[] { sTrav, sSauv, sLog }, new[] { oCnf.sDirApp, oCnf.sDirSauv, oCnf.sDirLogCopy });
            using (var oOwner = new Form())
            using (var oPar = new configuration.OParamOpt { OCnf = oCnf })
            {
                string[] lus = null;
                // Shown fires after the form has loaded its values. Closing from there lets
                // ShowDialog return with the values already read.
                oPar.Shown += (s, e) =>
                {
                    lus = new[] { Champ<TextBox>(oPar, "tbDossTrav").Text, Champ<TextBox>(oPar, "tbDossSauv").Text, Champ<TextBox>(oPar, "tbDossLog").Text,
                        Champ<TextBox>(Champ<Control>(oPar, "OCnfEpmsi"), "tbDepot").Text };
                    oPar.Close();
                };
                oOwner.Show();
                oPar.ShowDialog(oOwner);
                Assert.Equal(new[] { sTrav, sSauv, sLog, sDepot }, lus);
            }
            // The saved folder settings outlive the test, so they are written back empty and later
            // starts don't pick up these folders.
            Quatevia.Commun.ParametrageRepertoire.ParamRepertoire.SaveParamRepertoire("", "", "");
        }

        [Fact]
        public void AnneeEtPeriode_ReecriventIniEtTitre()
        {
            Fermeur oF;
            var oFrm = Demarre(out oF);
            using (oF)
            using (oFrm)
            {
                // Picking a year in the combo writes the INI at once. With 2012 the period labels
                // change as well, as the title shows.
                Champ<ComboBox>(oFrm, "cbAnnee").SelectedItem = "2012";
                Assert.Equal("2012", Ini("Annee"));
                // Index 2 is period 9, written as Periode 9 with its label as Libp.
                Champ<ComboBox>(oFrm, "cbPeriode").SelectedIndex = 2;
                Assert.Equal("9", Ini("Periode"));
                Assert.Equal("2/Jan au 30/Sep (Période 9)", Ini("Libp"));
                Assert.EndsWith("Période = 2/Jan au 30/Sep (Période 9) Année = 2012", oFrm.Text);
            }
        }

        /// <summary>Le sélecteur de fichiers de Mono : le nom tapé dans sa zone, puis Ouvrir.</summary>
        static void Choisit(genrha2008.OFrmPp oFrm, string sClic, string sFichier)
        {
            // The dialog's window and file-name box are private FileDialog members reached by
            // reflection. The responder answers only that window, types the path and calls the
            // Open button's handler, so the dialog accepts the name as if Open had been pressed.
            var oDlg = Champ<OpenFileDialog>(oFrm, "oFileDlg");
            Func<Form, DialogResult?> fSaisie = f =>
            {
                if (f != typeof(FileDialog).GetField("form", NP).GetValue(oDlg)) return null;
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", NP).GetValue(oDlg)).Text = sFichier;
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", NP).Invoke(oDlg, new object[] { null, EventArgs.Empty });
                return DialogResult.OK;
            };
            using (new Fermeur(fSaisie))
                Clic(oFrm, sClic);
        }

        /// <summary>
        /// Each case gives the RHS file's only line, the INI year, the FINESS expected in the INI
        /// afterwards and, for a refused file, part of the error text. One line is accepted under
        /// 2013 and refused under 2012.
        /// </summary>
        [Theory]
        [InlineData("99000001112A0000001      000000", "2012", "990000011", null)]
        [InlineData("00000000002.0990000052A0000001  000", "2013", "990000052", null)]
        [InlineData("00000000002.0990000052A0000001  000", "2012", "", "numéro finess")]
        [InlineData("99000009912A0000001      000000", "2013", "", "numéro finess")]
        [InlineData("", "2013", "", "Le fichier est vide ou absent")]
        [InlineData("99000001112A", "2013", "", "Le fichier est vide ou absent")]
        [InlineData("99000001199A0000001      000000", "2013", "", "N'est pas un fichier RSA valide")]
        public void FichierRHS_FinessControle(string sLigne, string sAnnee, string sFiness, string sMessage)
        {
            Fermeur oF;
            // No Finess key is written, so a refused file leaves the INI value empty.
            var oFrm = Demarre(new[] { "Annee", sAnnee, "Libp", "Période : Année" }, true, Rep, out oF);
            using (oF)
            using (oFrm)
            {
                string sRhs = Fichier("a.rhs", sLigne);
                Choisit(oFrm, "btBrowse_Click", sRhs);
                // An accepted file stays in tbRHS, and its FINESS reaches the INI and the title. A
                // refused one leaves the field empty and shows an Erreur box naming the reason.
                Assert.Equal(sMessage == null ? sRhs : "", Champ<TextBox>(oFrm, "tbRHS").Text);
                Assert.Equal(sFiness, Ini("Finess"));
                Assert.Equal(sMessage != null, oF.Vus.Any(s => s.StartsWith("Erreur|Le fichier indiqué n'a pas pu être chargé") && s.Contains(sMessage)));
                if (sMessage == null) Assert.Contains("FINESS = " + sFiness, oFrm.Text);
            }
        }

        [Fact]
        public void FichiersComplementaires_ChoixEffacementEtModes()
        {
            Fermeur oF;
            var oFrm = Demarre(out oF);
            using (oF)
            using (oFrm)
            {
                string sFic = Fichier("f.txt", "x");
                // The two-file MED mode and the RSF box are switched on first, since the checks at
                // the end show the MED-ATU and HOSPPMSI fields disabled otherwise.
                Champ<RadioButton>(oFrm, "rbMEDATU_DeuxFic").Checked = true;
                Champ<CheckBox>(oFrm, "cbHospPmsi").Checked = true;
                // Each row holds the browse handler, the menu handler (null when there is none),
                // the text box and the clear handler.
                foreach (var c in new[] { new[] { "bFicANOHosp_Click", "nomDuFichierANOHOSPToolStripMenuItem_Click", "tbANOHOSP", "btClearAnoH_Click" },
                    new[] { "bFicHOSPp_Click", "nomDuFichierHOSPPMSIToolStripMenuItem_Click", "tbHOSPPMSI", "btClearHOSPp_Click" },
                    new[] { "bFicMED_Click", null, "tbFicMED", "bClearFIcMed_Click" }, new[] { "bFicMEDATU_Click", null, "tbficMEDATU", "bCLearFicMEDATU_Click" },
                    new[] { "bFicImportUM_Click", null, "tbFicImportUM", "cClearImportUM_Click" }, new[] { "btBrowse_Click", "nomDuFichierDeRHSToolStripMenuItem_Click", "tbRHS", "btClearRHS_Click" } })
                {
                    TextBox tb = Champ<TextBox>(oFrm, c[2]);
                    // The RHS field keeps only a file whose first line passes the checks shown in
                    // FichierRHS_FinessControle, so it gets a real RHS line.
                    string sVal = c[2] == "tbRHS" ? Fichier("b.rhs", "99000001112A0000001      000000") : sFic;
                    Choisit(oFrm, c[0], sVal);
                    Assert.Equal(sVal, tb.Text);
                    Clic(oFrm, c[3]);
                    Assert.Equal("", tb.Text);
                    if (c[1] == null) continue;
                    Choisit(oFrm, c[1], sVal);
                    Assert.Equal(sVal, tb.Text);
                }
                // La case RSF vide et grise son champ.
                Champ<CheckBox>(oFrm, "cbHospPmsi").Checked = false;
                Assert.Equal(new object[] { "", false }, new object[] { Champ<TextBox>(oFrm, "tbHOSPPMSI").Text, Champ<TextBox>(oFrm, "tbHOSPPMSI").Enabled });
                Champ<CheckBox>(oFrm, "cbHospPmsi").Checked = true;
                Assert.True(Champ<TextBox>(oFrm, "tbHOSPPMSI").Enabled);
                // Trois modes MED : seul le mode à deux fichiers montre le champ ATU.
                foreach (var m in new[] { Tuple.Create("rbMED", false), Tuple.Create("rbMEDATU_DeuxFic", true), Tuple.Create("rbMEDATU_UnFic", false) })
                {
                    Champ<RadioButton>(oFrm, m.Item1).Checked = true;
                    Assert.Equal(m.Item2, Champ<Label>(oFrm, "lbFicMEDATU").Visible);
                    Assert.Equal(m.Item2, Champ<TextBox>(oFrm, "tbficMEDATU").Enabled);
                }
            }
        }

        /// <summary>Un lancement enregistre les fichiers MED et MED-ATU et le mode à deux fichiers ; le démarrage suivant les reprend.</summary>
        [Fact]
        public void Lancement_FichiersMEDRepris()
        {
            Fermeur oF;
            var oFrm = Demarre(out oF);
            string sAtu = Fichier("f.ATU", "x");
            var oCnf = Champ<configuration.OConfig>(oFrm, "OCnfTt");
            using (oF)
            using (oFrm)
            {
                // The startup responder is stopped so Rep's blanket OK doesn't answer the launch
                // questions, which this test answers by their text.
                oF.Dispose();
                Champ<RadioButton>(oFrm, "rbMEDATU_DeuxFic").Checked = true;
                Choisit(oFrm, "btBrowse_Click", Fichier("a.rhs", Traitement.TraitementTests.Rhs4[0] + "\r\n990000011121 courte\r\n"));
                Choisit(oFrm, "bFicMED_Click", Fichier("f.med", "x"));
                Choisit(oFrm, "bFicMEDATU_Click", sAtu);
                // Sans fichier ANO : on continue ; la ligne courte est une erreur du RHS : on s'arrête là.
                using (Fermeur.SelonTexte(s => s.Contains("erreur(s) dans votre RHS") ? DialogResult.No : DialogResult.Yes))
                    Clic(oFrm, "bLancement_Click");
            }
            // The second form gets the same OConfig, so what it shows at startup is what the
            // launch saved.
            genrha2008.Properties.Settings.Default.AffichParam = false;
            using (var oSuivant = new genrha2008.OFrmPp())
            {
                Pose(oSuivant, "OCnfTt", oCnf);
                oSuivant.Show();
                Assert.True(Champ<RadioButton>(oSuivant, "rbMEDATU_DeuxFic").Checked);
                Assert.Equal(sAtu, Champ<TextBox>(oSuivant, "tbficMEDATU").Text);
            }
        }

        [Fact]
        public void AutresFichiers_PlieEtDeplie_FenetreSuit()
        {
            Fermeur oF;
            var oFrm = Demarre(out oF);
            using (oF)
            using (oFrm)
            {
                var xp = Champ<Quatevia.Windows.Forms.XPGroupBox>(oFrm, "xpGroupBox1");
                int iHaut = oFrm.Height, iPli = xp.HeightXPGroup;
                // Expanding the group takes exactly HeightXPGroup off the form's height, and
                // collapsing restores the starting height. Meanwhile the caption switches between
                // a Spécifier text and an Autres text.
                xp.Status = Quatevia.Windows.Forms.XPGroupBox.GroupBoxState.Expanded;
                Assert.Equal(new[] { iHaut - iPli, 1 }, new[] { oFrm.Height, xp.Text.Contains("Spécifier") ? 1 : 0 });
                xp.Status = Quatevia.Windows.Forms.XPGroupBox.GroupBoxState.Collapsed;
                Assert.Equal(new[] { iHaut, 1 }, new[] { oFrm.Height, xp.Text.Contains("Autres") ? 1 : 0 });
            }
        }

        [Fact]
        public void APropos_NomVersionSignaturesLiens()
        {
            Fermeur oF;
            var oFrm = Demarre(out oF);
            using (oF)
            using (oFrm)
            {
                oF.Dispose();
                string[] liens = null;
                bool bLisible = false;
                using (var oAp = new Fermeur(f =>
                {
                    // The links are read inside the responder, while the About window is open.
                    // Each link's first LinkData is its target.
                    liens = new[] { "lkMAJ", "lkCompany", "lkAGORA" }.Select(n => Champ<LinkLabel>(f, n).Links[0].LinkData.ToString()).ToArray();
                    Label lb = Champ<Label>(f, "lbInfos");
                    // A zero height in GetPreferredSize leaves the height free, giving what the
                    // label needs at its width, so a clipped text fails the check.
                    bLisible = lb.Height >= lb.GetPreferredSize(new System.Drawing.Size(lb.Width, 0)).Height;
                    return DialogResult.OK;
                }))
                {
                    Clic(oFrm, "mniApropos_Click");
                    // Single also checks that only the About window was answered.
                    string s = oAp.Vus.Single();
                    Assert.StartsWith("A propos de genrha2008|", s);
                    Assert.Contains("Version 1.0.0", s);
                    Assert.Contains("Signature application : ", s);
                    Assert.Contains("Signature ePOP : " + Quatevia.ePOP3.Basket.CalculateEpopSigning(), s);
                    Assert.Contains("Signature référentiel FINESS : ", s);
                }
                Assert.Equal(new[] { "http://maj.example.org/", "http://www.example.org/", "http://forum.example.org/" }, liens);
                Assert.True(bLisible);
            }
        }

        [Fact]
        public void Quitter_FermeEtVideLesDossiers()
        {
            Fermeur oF;
            var oFrm = Demarre(out oF);
            using (oF)
            {
                var oCnf = Config();
                // Puts one file each in the work and control folders. Quitting must dispose the
                // form and empty both.
                File.WriteAllText(oCnf.sDirWks + "/a.txt", "x");
                File.WriteAllText(oCnf.sDirCtl + "/b.txt", "x");
                Clic(oFrm, "bQuitter_Click");
                Assert.True(oFrm.IsDisposed);
                Assert.Empty(Directory.GetFiles(oCnf.sDirWks));
                Assert.Empty(Directory.GetFiles(oCnf.sDirCtl));
            }
        }

        [Theory]
        [InlineData("2013", new[] { "31/Déc au 31/Mar (Période 3)", "31/Déc au 30/Jun (Période 6)", "31/Déc au 29/Sep (Période 9)", "31/Déc au 29/Déc (Période 12)", "Période : Année" })]
        [InlineData("2015", new[] { "29/Déc au 29/Mar (Période 3)", "29/Déc au 28/Jun (Période 6)", "29/Déc au 27/Sep (Période 9)", "29/Déc au 3/Jan (Période 12)", "Période : Année" })]
        public void Periodes_ListeEtRenvoiPer(string sAnnee, string[] periodes)
        {
            // OGestionInterface is driven alone on bare combo boxes: InitCbTrim fills them, and
            // RefreshCbTrim rebuilds the period labels for the chosen year.
            var oG = new configuration.OGestionInterface();
            var cbP = new ComboBox();
            var cbA = new ComboBox();
            oG.InitCbTrim(cbP, cbA);
            cbA.SelectedItem = sAnnee;
            oG.RefreshCbTrim(cbP, cbA);
            Assert.Equal(periodes, cbP.Items.Cast<string>());
            Assert.Equal(sAnnee, oG.RenvoiAnnee(cbA));
            // Codes follow list order: each period gives its number, and the whole-year entry
            // gives 0.
            string[] attendus = { "3", "6", "9", "12", "0" };
            for (int i = 0; i < periodes.Length; i++)
            {
                cbP.SelectedIndex = i;
                Assert.Equal(attendus[i], oG.RenvoiPer(cbP));
                Assert.Equal(periodes[i], oG.RenvoiPerLib(cbP));
            }
            // Sans choix ni texte : première période.
            cbP.SelectedIndex = -1;
            cbP.Text = "";
            Assert.Equal(periodes[0], oG.RenvoiPerLib(cbP));
            // Un dimanche renvoie le dimanche d'avant.
            Assert.Equal(new DateTime(2013, 3, 24), oG.RenvDimPrecSemDu4(new DateTime(2013, 3, 31)));
        }

        [Fact]
        public void Ini_EcritureEtLecture()
        {
            string sIni = Path.Combine(Path.GetDirectoryName(Fichier("x", "")), "t.ini");
            var oIni = new Ini.IniFile(sIni.Replace('/', '\\'));
            // Reading from a file that doesn't exist yet gives an empty string.
            Assert.Equal("", oIni.IniReadValue("Option", "Annee"));
            oIni.IniWriteValue("Option", "Annee", "2013");
            oIni.IniWriteValue("Autre", "Annee", "1999");
            // The value is stored with its spaces in the file but read back trimmed.
            oIni.IniWriteValue("Option", "Libp", " Période : Année ");
            // Names match regardless of case, so option/ANNEE overwrites Option/Annee while the
            // file keeps the casing first written.
            oIni.IniWriteValue("option", "ANNEE", "2014");
            Assert.Equal(new[] { "2014", "1999", "Période : Année", "" },
                new[] { oIni.IniReadValue("Option", "Annee"), oIni.IniReadValue("Autre", "Annee"), oIni.IniReadValue("Option", "Libp"), oIni.IniReadValue("Option", "Periode") });
            Assert.Equal(new[] { "[Option]", "Annee=2014", "Libp= Période : Année ", "[Autre]", "Annee=1999" }, File.ReadAllLines(sIni));
        }
    }
}
