using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static tests.Outils;

namespace tests.Apres
{
    /// <summary>Après un traitement : rapport, journaux, export, envoi, à partir de l'état que le traitement laisse dans OFrmPp.</summary>
    public class ApresTraitementTests
    {
        /// <summary>La fenêtre principale avec la configuration du dossier de test et des dossiers de travail vides.</summary>
        static genrha2008.OFrmPp Fenetre(out configuration.OConfig oCnf)
        {
            // Only the files are removed, so both folders must already exist for
            // Directory.GetFiles. Files left by an earlier test could otherwise satisfy the
            // File.Exists and message checks.
            oCnf = Conf();
            foreach (string d in new[] { oCnf.sDirLog, oCnf.sDirExp })
                foreach (string f in Directory.GetFiles(d)) File.Delete(f);
            var oFrm = new genrha2008.OFrmPp();
            // OCnfTt is replaced by reflection after construction, so the window works on the test
            // configuration and not on its own.
            Pose(oFrm, "OCnfTt", oCnf);
            return oFrm;
        }

        /// <summary>
        /// The script block and the HTML entities check that the viewer shows decoded text and
        /// leaves out the script content.
        /// </summary>
        const string Rapport = "<html><Head><script>function f(){}</script></Head><body><H3>R&eacute;alisation</H3><b>Contr&ocirc;le</b><div>12 RHS lus\r\n</div></body></html>";

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Visualisation_MontreLeRapport(bool bTraitement)
        {
            configuration.OConfig oCnf;
            var oFrm = Fenetre(out oCnf);
            string sRap = oCnf.sDirLog + "/LogRHA2008.htm";
            File.WriteAllText(sRap, Rapport);
            // Without sLogXML the window still shows the report from the log folder, but it warns
            // with "Attention" and leaves sLogXML empty.
            if (bTraitement) Pose(oFrm, "sLogXML", sRap);
            using (var oF = Fermeur.SelonTexte(s => DialogResult.OK))
            {
                Clic(oFrm, "mniVisuHTML_Click");
                Assert.Contains(oF.Vus, s => s.StartsWith("Visualisation du journal") && s.Contains("Réalisation") && s.Contains("Contrôle") && s.Contains("12 RHS lus") && !s.Contains("function"));
                Assert.Equal(!bTraitement, oF.Vus.Any(s => s.StartsWith("Attention")));
            }
            Assert.Equal(bTraitement ? sRap : "", Champ<string>(oFrm, "sLogXML"));
        }

        [Fact]
        public void FenetreRapport_PagesEtImpression()
        {
            string d = Dossier();
            File.WriteAllText(d + "/a.htm", Rapport);
            File.WriteAllText(d + "/b.txt", "journal b");
            var oLog = new traitement.rapport.OFrmLog("R");
            var rtb = Champ<RichTextBox>(oLog, "rtbLog");
            oLog.ViewLog(d + "/a.htm");
            oLog.ViewLog(d + "/b.txt");
            Clic(oLog, "btPagePrec_Click");
            Assert.Contains("Réalisation", rtb.Text);
            Clic(oLog, "btPageSuiv_Click");
            Assert.Equal("journal b", rtb.Text);
            // Sans imprimante (Mono sous Xvfb), l'impression acceptée finit sur le message d'erreur.
            using (var oF = Fermeur.SelonTexte(s => DialogResult.OK))
            {
                Clic(oLog, "btPrint_Click");
                Assert.Contains(oF.Vus, s => s.Contains("impression du rapport"));
            }
        }

        [Fact]
        public void FichierCORR_SansFichier_MessagePropre()
        {
            configuration.OConfig oCnf;
            var oFrm = Fenetre(out oCnf);
            using (var oF = Fermeur.SelonTexte(s => DialogResult.OK))
            {
                Clic(oFrm, "mniFicCORR_Click");
                Assert.Contains(oF.Vus, s => s.Contains("récupération du fichier CORR"));
            }
        }

        [Theory]
        [InlineData("traitement", "Export terminé")]
        [InlineData("archive", "Export terminé")]
        [InlineData("rien", "Vous devez lancer un traitement")]
        [InlineData("annule", "Sauvegarde annulée par l'utilisateur.")]
        public void Export(string sCas, string sMessage)
        {
            configuration.OConfig oCnf;
            var oFrm = Fenetre(out oCnf);
            // In the "archive" case, sFicExp is never set and the file in the export folder has a
            // different name. The export still copies it and adds an "ATTENTION" message.
            string sNom = sCas == "archive" ? "reste.cmp" : "_P_.zip", sArch = oCnf.sDirExp + sNom;
            if (sCas != "rien") File.WriteAllText(sArch, "PK");
            if (sCas != "archive" && sCas != "rien") { Pose(oFrm, "sFicExp", sArch); Pose(oFrm, "EtatTraitement", true); }
            string sCible = Dossier();
            Champ<FolderBrowserDialog>(oFrm, "fbdDialog").SelectedPath = sCible;
            int n = 0;
            // Only the first dialog of the "annule" case gets Cancel. The cancellation message
            // that follows gets OK, like every other dialog.
            using (var oF = Fermeur.SelonTexte(s => sCas == "annule" && n++ == 0 ? DialogResult.Cancel : DialogResult.OK))
            {
                Clic(oFrm, "bExport_Click");
                Assert.Contains(oF.Vus, s => s.Contains(sMessage));
                Assert.Equal(sCas == "archive", oF.Vus.Any(s => s.Contains("ATTENTION")));
            }
            // The archive is copied under its own name into the chosen folder, and only when the
            // export ends with "Export terminé".
            Assert.Equal(sMessage == "Export terminé", File.Exists(Path.Combine(sCible, sNom)));
        }

        /// <summary>EPMSIURL vaut TEST dans la configuration du programme (Mono relit appSettings à chaque lecture : PROD se voit à la main).</summary>
        [Theory]
        [InlineData(true, true)]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void Envoi(bool bConfirme, bool bEnregistree)
        {
            configuration.OConfig oCnf;
            var oFrm = Fenetre(out oCnf);
            string sArch = oCnf.sDirExp + "_P_.zip", sDepot = Dossier();
            File.WriteAllText(sArch, "PK");
            Pose(oFrm, "sFicExp", sArch);
            Pose(oFrm, "EtatTraitement", true);
            var oEpop = new Quatevia.ePOP3.EPOPClientConfiguration { RepertoireDepot = sDepot };
            // Without SaveToFile the window reports an unsaved e-pmsi configuration, and nothing
            // reaches the depot folder.
            if (bEnregistree) oEpop.SaveToFile();
            Pose(oFrm, "_OCnfEpmsi", oEpop);
            // Only the "Confirmez" prompt can be refused; every other dialog gets OK.
            using (var oF = Fermeur.SelonTexte(s => s.StartsWith("Confirmez") && !bConfirme ? DialogResult.Cancel : DialogResult.OK))
            {
                Clic(oFrm, "bExportePMSI_Click");
                Assert.Contains(oF.Vus, s => s.StartsWith("Confirmez l'envoi vers le TEST"));
                Assert.Equal(bConfirme && !bEnregistree, oF.Vus.Any(s => s.Contains("configuration e-pmsi non enregistrée")));
            }
            string[] tRecus = Directory.GetFiles(sDepot);
            Assert.Equal(bConfirme && bEnregistree, tRecus.Any(f => f.EndsWith("_P_.zip")));
            if (bConfirme && bEnregistree)
                Assert.Contains("Adresse=http://test-server", File.ReadAllText(tRecus.Single(f => Path.GetFileName(f).StartsWith("accuse_"))));
        }
    }
}
