/*
 * Runs single steps of the anonymisation chain one at a time, outside a full launch, from an
 * OTtRHS built by TraitementTests.Prepare, reaching private members through the Champ, Pose, Appel
 * and Clic helpers. The UM dialog is driven through its real WinForms controls. Message boxes and
 * save dialogs are answered by Fermeur, which records the texts it sees; save dialogs get
 * Enregistre, which types a path and presses Save. Most tests place input files where a step
 * expects them, run the step and compare the files it writes. The signature test also switches the
 * thread culture and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ;
using static tests.Outils;

namespace tests.Traitement
{
    /// <summary>Étapes qu'un lancement n'atteint pas (chaînes cachées), prises avec les entrées que l'étape d'avant laisse.</summary>
    public class EtapesIsoleesTests
    {
        /// <summary>Dans la boîte d'enregistrement ouverte : le nom sNom devient sCible, puis Enregistrer.</summary>
        static DialogResult Enregistre(string sNom, string sCible)
        {
            // The last modal, visible form is the save dialog on top; Last throws if no such form
            // is open.
            Form f = Application.OpenForms.Cast<Form>().Last(x => x.Modal && x.Visible);
            // fTous is declared null first so the lambda can call itself; it yields every nested
            // control depth first.
            Func<Control, IEnumerable<Control>> fTous = null;
            fTous = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(fTous(x)));
            // The file name box is found by its current text ("*.csv", "RHA.txt"), not by its
            // name.
            fTous(f).OfType<ComboBox>().First(c => c.Text == sNom).Text = sCible;
            fTous(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
            // This result is what Fermeur returns for the dialog it intercepted.
            return DialogResult.OK;
        }

        /// <summary>Étape 2 : la boîte des UM ouverte comme bLancement_Click, avec les FINESS SSR (Ssr = O) de la référence.</summary>
        [Fact]
        public void GestionUM_AffichageSaisieEnregistrementAnnulation()
        {
            // The import gives UM01 FINESS 990000029 and authorisation 501; UM02 is in the RHS but
            // not in the file, so it starts without a FINESS.
            var oTt = TraitementTests.Prepare(TraitementTests.Rhs4, "UM01990000029501\r\n", out configuration.OConfig oCnf);
            oTt.CtlFmtRHS();
            oTt.GestionUM();
            // Only reference FINESS flagged Ssr "O" are passed to the dialog, which leaves the two
            // entries checked below.
            var lFiness = ((List<ControlFiness.CtrlFiness>)typeof(traitement_donnees.OTtRHS).GetField("_lstFinessRef", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Where(f => f.Ssr == "O").ToList();
            // Each call builds a fresh dialog over the same lists, so the cancel case starts from
            // a new instance.
            Func<traitement_donnees.GestionUM.OGestionUM> fOuvre = () =>
            {
                var o = new traitement_donnees.GestionUM.OGestionUM { sFichierSauvegarde = oCnf.sFicUMSvg, sFichierSauvegardeMnf = oCnf.sFicUMSvgMnf, lstUMCurr = oTt.lstUM, lstAutorRef = oTt.lstAutorisationRef, lstFinessRef = lFiness };
                // Show with an owner is non-modal, so the test keeps running while the dialog is
                // visible.
                o.Show(new Form());
                return o;
            };
            var oG = fOuvre();
            var dgv = Champ<DataGridView>(oG, "dgvGestionUM");
            Assert.Equal(new[] { "990000029 - CENTRE SSR FICTIF LES TILLEULS", "990000037 - ANNEXE SSR FICTIVE" }, Champ<ComboBox>(oG, "cbLstFinessAutor").Items.Cast<string>());
            // Cells 0, 1, 3 and 4 are code, year, FINESS and authorisation; code 501 is shown as
            // its label.
            Assert.Equal(new[] { "UM01|2013|990000029|SSR polyvalent adulte", "UM02|2013||SSR polyvalent adulte" },
                dgv.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", new[] { 0, 1, 3, 4 }.Select(i => r.Cells[i].Value))));
            // Choix des FINESS de l'année de l'UM (2013), et des autorisations de Diag.ref.
            Assert.Equal(2, ((System.Collections.IList)((DataGridViewComboBoxCell)dgv.Rows[1].Cells["FinessGeo"]).DataSource).Count);
            // Four is the number of authorisations that Diag.ref loads.
            Assert.Equal(4, ((System.Collections.IList)((DataGridViewComboBoxCell)dgv.Rows[1].Cells["Autorisations"]).DataSource).Count);
            Clic(oG, "lAide_MouseEnter");
            // The tooltip text is set only by the mouse-enter handler called just before.
            Assert.Contains("septembre 2012", Champ<ToolTip>(oG, "ttGestionUM").GetToolTip(Champ<Label>(oG, "lAide")));
            Champ<ComboBox>(oG, "cbUM").SelectedItem = "UM02";
            // Picking UM02 in the combo selects the first cell of its grid row.
            Assert.True(dgv.Rows[1].Cells[0].Selected);
            // Clés de la table des types d'hospitalisation du dialogue.
            foreach (DataGridViewRow r in dgv.Rows) r.Cells["TypHospit"].Value = "TC";
            // Validation refusée tant qu'UM02 n'a pas de FINESS : rien n'est écrit.
            Fermeur oF;
            // Every message box is answered OK and its text is kept in Vus.
            using (oF = Fermeur.SelonTexte(s => DialogResult.OK)) Clic(oG, "btValider_Click");
            Assert.Contains(oF.Vus, s => s.Contains("associée à un finess"));
            Assert.False(oG.bValidation || File.Exists(oCnf.sFicUMSvg));
            // La liste de l'appelant reste entière.
            Assert.Equal(new[] { "UM01", "UM02" }, oTt.lstUM.Select(u => u.CodeUM));
            // The label "SSR locomoteur" is stored as code 502 once validation succeeds.
            dgv.Rows[1].Cells["FinessGeo"].Value = "990000037";
            dgv.Rows[1].Cells["Autorisations"].Value = "SSR locomoteur";
            string sCopie = Dossier() + "/um.csv";
            // Only the box whose text starts with "Copie des unités" gets the sCopie path; other
            // boxes get OK.
            using (Fermeur.SelonTexte(s => s.StartsWith("Copie des unités") ? Enregistre("*.csv", sCopie) : DialogResult.OK)) Clic(oG, "btValider_Click");
            Assert.True(oG.bValidation);
            // Each saved line starts with the 4-character UM code, 9-digit FINESS and 3-digit
            // authorisation code: 16 characters, as in the import file.
            Assert.Equal(new[] { "UM01990000029501", "UM02990000037502" }, File.ReadAllLines(oCnf.sFicUMSvg).Select(l => l.Substring(0, 16)));
            // The manifest's first line must equal the integrity version computed over the save
            // file.
            Assert.Equal(UtilPOP.ControlIntegrite.CalculVersion(new[] { oCnf.sFicUMSvg }), File.ReadAllLines(oCnf.sFicUMSvgMnf)[0]);
            Assert.Equal(File.ReadAllText(oCnf.sFicUMSvg), File.ReadAllText(sCopie));
            // Validation also writes back into the caller's UM objects, not only into the file.
            Assert.Equal(new[] { "990000037", "502" }, new[] { oTt.lstUM[1].FinessGeographique, oTt.lstUM[1].Autorisation });
            oG = fOuvre();
            Clic(oG, "btAnnuler_Click");
            // Cancel hides the dialog and leaves bValidation false.
            Assert.False(oG.bValidation || oG.Visible);
            oCnf.RefreshDossiers();
        }

        /// <summary>
        /// The FINESS column accepts exactly nine digits or an empty value; "12345678" (eight
        /// digits) and "12345678A" are refused.
        /// </summary>
        [Theory]
        [InlineData("123456789", false)]
        [InlineData("", false)]
        [InlineData("12345678A", true)]
        [InlineData("12345678", true)]
        public void GestionUM_FinessDeNeufChiffres(string sFiness, bool bRefus)
        {
            var oG = new traitement_donnees.GestionUM.OGestionUM();
            // The event arguments are column 3, row 0 and the value to check.
            var e = (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs), NP, null, new object[] { 3, 0, sFiness }, null);
            Fermeur oF;
            // A refusal both sets Cancel and shows a message containing "9 chiffres".
            using (oF = Fermeur.SelonTexte(s => DialogResult.OK)) Appel(oG, "dgvGestionUM_CellValidating", null, e);
            Assert.Equal(bRefus, e.Cancel);
            Assert.Equal(bRefus, oF.Vus.Any(s => s.Contains("9 chiffres")));
        }

        /// <summary>
        /// Étape 3, fin de l'anonymisation : le RHA du générateur reprend l'autorisation, le type d'hospitalisation et le FINESS
        /// de l'UM de chaque séjour (au format caché : une ligne « _ ») ; une UM absente de la liste arrête l'étape et laisse le RHA tel quel.
        /// </summary>
        [Fact]
        public void AnonymisationRHA_UMDuSejourOuRHALaisse()
        {
            var oTt = TraitementTests.Prepare(TraitementTests.Rhs4, null, out configuration.OConfig oCnf);
            var oAno = Champ<traitement.sejour.OAnoSej>(oTt, "OAnoSejCurr");
            // The step expects this empty file in the working folder before it runs.
            File.WriteAllText(oCnf.sDirWks + @"\" + TraitementTests.P + eF0YZf0gO(44386), "");
            // Only whether the two placeholder RHA lines are replaced matters.
            string[] tRHA = { new string('R', 120), new string('S', 120) };
            File.WriteAllLines(oAno.sFicRHA, tRHA);
            string sEnt = Dossier() + "/ent";
            // Each input line gets the 13-character blank block that precedes lines in the sorted
            // RHS; the first two Rhs4 lines use UM02 and UM01.
            File.WriteAllLines(sEnt, TraitementTests.Rhs4.Take(2).Select(l => new string(' ', 13) + l));
            Pose(oAno, "_sFicRHSEnt", sEnt);
            Func<string, traitement.format.UM> fUM = c => new traitement.format.UM { CodeUM = c, Annee = "2013", Autorisation = "501", TypeHosp = "C", FinessGeographique = "990000029" };
            oAno.lstUM = new List<traitement.format.UM> { fUM("UM01") };
            // With only UM01 listed, the UM02 stay stops the step; Appel wraps its exception in
            // TargetInvocationException.
            Assert.Throws<TargetInvocationException>(() => Appel(oAno, "AnonymiseCarteIdentite"));
            Assert.Equal(tRHA, File.ReadAllLines(oAno.sFicRHA));
            oAno.lstUM = new List<traitement.format.UM> { fUM("UM01"), fUM("UM02") };
            Appel(oAno, "AnonymiseCarteIdentite");
            // With both UMs, the two input lines give two output lines.
            Assert.Equal(new[] { "_", "_" }, File.ReadAllLines(oAno.sFicRHA));
        }

        /// <summary>
        /// Étape 6, signature de la sauvegarde : sous une culture au séparateur de date « . », et après un essai arrêté par
        /// un reste du dossier temporaire, que l'essai nettoie.
        /// </summary>
        [Fact]
        public void SauvegardeSignature_CultureAPointEtResteDuDossierTemporaire()
        {
            configuration.OConfig oCnf = Conf();
            oCnf.RefreshDossiers();
            // The signature file is written into this output folder, which must exist.
            Directory.CreateDirectory(oCnf.sDirSauvOut);
            var oCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE separates dates with ".", and the timestamp must still come out as 14 digits.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // The culture is restored even when an assertion fails.
            try
            {
                var oSvg = new sauvegarde.OSauvegarde { OConfCurr = oCnf, sParametres = TraitementTests.P };
                string d = Dossier(), sTmp = oCnf.sDirWks + @"\integrite";
                File.WriteAllText(d + "/a.RHS", "RHS");
                File.WriteAllText(d + "/b.txt", "RHA");
                Directory.CreateDirectory(sTmp);
                // A leftover file of the same name in the integrite folder makes the first attempt
                // throw.
                File.WriteAllText(sTmp + "/a.RHS", "reste");
                Assert.ThrowsAny<Exception>(() => oSvg.CreaFicSignDatim(new[] { d + "/a.RHS" }, new[] { d + "/b.txt" }, 2));
                // The failed attempt still removes the temporary folder, so the retry can succeed.
                Assert.False(Directory.Exists(sTmp));
                // The count argument 2 shows up as NB_RHS_ANONYM=2.
                oSvg.CreaFicSignDatim(new[] { d + "/a.RHS" }, new[] { d + "/b.txt" }, 2);
                string[] sig = File.ReadAllLines(oSvg.sFicSIGDATIM);
                // The signature is the integrity version over the RHS files, then the other files,
                // in that order.
                Assert.Equal(UtilPOP.ControlIntegrite.CalculVersion(new[] { d + "/a.RHS", d + "/b.txt" }), oSvg.sSngDATIM);
                Assert.Contains("NB_RHS_ANONYM=2", sig);
                Assert.Contains(sig, l => System.Text.RegularExpressions.Regex.IsMatch(l, @"990000011\.2013\.3\.\d{14}$"));
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = oCulture; }
        }

        /// <summary>Étape 7, lancement C : le RHA (comme SHA et LEG) est sauvegardé où l'utilisateur le demande, hors du dossier du programme.</summary>
        [Fact]
        public void TypeC_SauvegardeDesFichiers()
        {
            configuration.OConfig oCnf = Conf();
            var oFrm = new genrha2008.OFrmPp();
            Pose(oFrm, "OCnfTt", oCnf);
            // sAutre is the target outside the application folder.
            string sRHA = Dossier() + "/RHA.txt", sAutre = Dossier() + "/RHA.txt";
            File.WriteAllText(sRHA, "RHA");
            Func<string, string> fSauve = sCible =>
            {
                // Only the save dialog titled "Sauvegarder sous ... RHA.txt" gets the target, or
                // Cancel when sCible is null; confirmation boxes get OK.
                var oF = Fermeur.SelonTexte(s => s.StartsWith("Sauvegarder sous ... RHA.txt") ? (sCible == null ? DialogResult.Cancel : Enregistre("RHA.txt", sCible)) : DialogResult.OK);
                try
                {
                    using (oF) Appel(oFrm, "SauvegardeFichier", sRHA);
                    // The last message seen is the outcome reported to the user.
                    return oF.Vus.Last();
                }
                catch (TargetInvocationException x) { return x.InnerException.Message; }
            };
            Assert.Contains("ne peut pas être sauvegardé dans le dossier utilisé par l'application", fSauve(oCnf.sPathApp + @"\RHA.txt"));
            // The refused save leaves no file in the application folder.
            Assert.False(File.Exists(oCnf.sPathApp + @"\RHA.txt"));
            Assert.Contains("a bien été sauvegardé dans le répertoire " + Path.GetDirectoryName(sAutre), fSauve(sAutre));
            Assert.Equal("RHA", File.ReadAllText(sAutre));
            Assert.Contains("Sauvegarde annulée par l'utilisateur", fSauve(null));
        }

        /// <summary>
        /// Étape 5, mode « un seul fichier MED » : les lignes au code de la référence restent dans le MED, les autres vont à l'ATU
        /// (écrites au format caché : une ligne « _ »), les lignes courtes restent, les vides tombent ; sans ligne ATU, pas de fichier ATU.
        /// </summary>
        [Theory]
        [InlineData("UCD1;A\r\nUCD2;B", 3, 0)]
        [InlineData("UCD1;A", 2, 1)]
        public void SeparationMED_MEDetATU(string sRef, int nMED, int nATU)
        {
            var oTt = TraitementTests.Prepare(TraitementTests.Rhs4, null, out configuration.OConfig oCnf);
            string d = Dossier(), sRefFic = oCnf.sDirRef + eF0YZf0gO(22034), sLog = oCnf.sDirLog + eF0YZf0gO(21328) + TraitementTests.P + eF0YZf0gO(21334);
            // A MED line holds FINESS, a 2-character field, a 20-character administrative number,
            // a date, a 15-character code and a flag, padded to 84.
            Func<string, string> fLig = sCode => ("990000011" + "06" + "ADM0000001".PadRight(20) + "04032013" + sCode.PadRight(15) + "1").PadRight(84);
            // With both codes in the reference, MED keeps UCD1, UCD2 and the short line (3) and
            // ATU gets none; with only UCD1, MED keeps UCD1 and the short line (2) and ATU gets
            // UCD2 (1). The empty line is dropped either way.
            File.WriteAllLines(d + "/med", new[] { fLig("UCD1"), fLig("UCD2"), "", "990000011 courte" });
            File.WriteAllText(sRefFic, sRef);
            // The log is deleted first, so its presence at the end shows this run wrote it.
            if (File.Exists(sLog)) File.Delete(sLog);
            foreach (var c in new[] { new[] { "_sFicMEDOri", "/med" }, new[] { "_sFicMEDRtt", "/med.rtt" }, new[] { "_sFicMEDATURtt", "/atu" } })
                Pose(oTt, c[0], d + c[1]);
            try { Appel(oTt, "SeparationMEDATU"); }
            finally { File.Delete(sRefFic); }
            string[] tMED = File.ReadAllLines(d + "/med.rtt");
            Assert.Equal(nMED, tMED.Length);
            Assert.Equal(fLig("UCD1"), tMED[0]);
            Assert.Equal("990000011 courte", tMED.Last());
            // A missing ATU file counts as zero lines.
            Assert.Equal(nATU, File.Exists(d + "/atu") ? File.ReadAllLines(d + "/atu").Length : 0);
            // The log is written only when at least one line goes to ATU.
            Assert.Equal(nATU > 0, File.Exists(sLog));
        }
    }
}
