using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using static tests.Outils;

namespace tests.Traitement
{
    public class TraitementTests
    {
        internal const string P = "990000011.2013.3";

        /// <summary>Une ligne RHS brute de 130 caractères (positions d'OFmtRHS) pour le FINESS 990000011.</summary>
        internal static string Rhs(string sej, string entUm, string sorUm, string sem, string um)
        {
            char[] c = new string(' ', 130).ToCharArray();
            Action<int, string> p = (i, s) => s.CopyTo(0, c, i, s.Length);
            p(0, "990000011121" + sej + ("ADM" + sej).PadRight(20) + "01011950" + "1   ");
            p(51, "0101201331032013" + "01011950" + "1");
            p(81, "1" + entUm + "  " + sorUm + "80" + sem + "0000007" + um + "501");
            return new string(c);
        }

        internal static string[] Rhs4 = { Rhs("0000002", "04032013", "10032013", "102013", "UM02"),
            Rhs("0000001", "11032013", "17032013", "112013", "UM01"), Rhs("0000001", "04032013", "10032013", "102013", "UM01"),
            Rhs("0000003", "04032013", "10032013", "102013", "UM02") };

        /// <summary>OTtRHS prêt comme bLancement_Click le prépare (paramètres, références, fichier RHS).</summary>
        internal static traitement_donnees.OTtRHS Prepare(string[] rhs, string sFicUM, out configuration.OConfig oCnf)
        {
            oCnf = Conf();
            oCnf.RefreshDossiers();
            string dir = Dossier();
            File.WriteAllLines(dir + "/rhs.txt", rhs);
            var oTt = new traitement_donnees.OTtRHS();
            oTt.OConfCurr = oCnf;
            oTt.sParametres = P;
            oTt.sFichierReference = oCnf.sDirRef + @"\Diag.ref";
            oTt.sFichierReferenceFINESS = oCnf.sDirRef + @"\CtrlFiness.exe";
            oTt.InitialiseReference();
            oTt.InitialiseFINESSReference();
            traitement_donnees.GestionErr.InitialiserErr();
            oTt.sFicRHSEnt = dir + "/rhs.txt";
            if (sFicUM != null) File.WriteAllText(dir + "/um.csv", sFicUM);
            oTt.sFicImportUMOri = dir + "/um.csv";
            oTt.sTypTt = "A";
            return oTt;
        }

        [Fact]
        public void Lancement_ControleUMPuisIUMEtArretSurGenrha()
        {
            traitement_donnees.OTtRHS oTt = Prepare(Rhs4, null, out configuration.OConfig oCnf);
            oTt.CtlFmtRHS();
            Assert.Equal(0, oTt.lNbErr);
            // Trié par séjour, puis année et semaine ; chaque ligne précédée du bloc de groupage de 13 caractères.
            string[] tri = File.ReadAllLines(oCnf.sDirWks + "/" + P + ".RHS");
            Assert.Equal(new[] { "0000001102013", "0000001112013", "0000002102013", "0000003102013" }, tri.Select(l => l.Substring(25, 7) + l.Substring(115, 6)));
            oTt.GestionUM();
            Assert.Equal(new[] { "UM01", "UM02" }, oTt.lstUM.Select(u => u.CodeUM));
            oTt.CreationFichierUMFmtImport(oTt.sFicImportUMRtt, oTt.lstUM);
            oTt.CreationFichierIUM();
            Assert.Equal(2, File.ReadAllLines(oTt.sFicIUM).Length);
            // genrha (plain) n'écrit pas de RHA : l'anonymisation s'arrête là.
            Assert.Throws<traitement_donnees.OTraitementException>(() => oTt.AnoRHS());
        }

        [Theory]
        [InlineData("IG04", "990000011IG0  12     ADM1", "990000011IG012     ADM1")]
        [InlineData("121", "990000011121 0000001 ADM1", "990000011121 0000001 ADM1")]
        public void Normalisation_CadreLesNumerosOuLaisseLaLigne(string sFmt, string sEnt, string sAttendu)
        {
            Assert.Equal(sAttendu.PadRight(45), genrha2008.traitement_donnees.OTtPrelimSej.NormaliseLigne(sEnt.PadRight(45), sFmt, new StringBuilder()));
        }

        /// <summary>Le bloc de groupage suit le champ de version : RHS 1.4 (1.4.04 à part), version décalée d'un caractère, autre version.</summary>
        [Theory]
        [InlineData("RHSPMSI;1.4.04", 0, "ERHS14KHL")]
        [InlineData("RHSPMSI;1.4.02", 0, "GP12;")]
        [InlineData(" RHSPMSI;1.4  ", 13, "GP12;")]
        [InlineData("121", 0, "GP12;")]
        public void Typage_DecalageEtFormatDeGroupage(string sVersion, int iDecalage, string sFmtGp)
        {
            var oFmt = new traitement.format.OFmtRHS();
            oFmt.Typage(("990000011" + sVersion).PadRight(130));
            Assert.Equal(iDecalage, oFmt.iOffGrp);
            Assert.Equal(sFmtGp, oFmt.sFmtGp);
        }

        /// <summary>Les autorisations (Diag.ref), lues une fois par processus, passent au contrôle des UM de chaque OTtRHS ; un chargement en échec est repris.</summary>
        [Fact]
        public void References_AutorisationsPartageesEtRepriseApresEchec()
        {
            var fListe = typeof(traitement_donnees.OTtRHS).GetField("_lstAutorisationRef", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            configuration.OConfig oCnf = Conf();
            Func<string, traitement_donnees.OTtRHS> fCharge = sRef =>
            {
                var o = new traitement_donnees.OTtRHS { OConfCurr = oCnf, sParametres = P, sFichierReference = oCnf.sDirRef + sRef };
                o.InitialiseReference();
                return o;
            };
            fListe.SetValue(null, null);
            Assert.ThrowsAny<Exception>(() => fCharge(@"bsent.ref"));
            fCharge(@"\Diag.ref");
            traitement_donnees.OTtRHS oTt = fCharge(@"\Diag.ref");
            Assert.Equal(4, oTt.lstAutorisationRef.Count);
            Assert.Same(oTt.lstAutorisationRef, Champ<traitement_donnees.GestionUM.OCtrlUM>(oTt, "OCtrlUMCurr").lstAutorRef);
        }

        [Fact]
        public void ImportUM_UniteInconnueSignaleeEtFinessControle()
        {
            // UM01 sur un FINESS SSR de 2013, UM99 absente du RHS, UM02 sur un FINESS non SSR puis sur un FINESS SSR, une ligne trop courte.
            traitement_donnees.OTtRHS oTt = Prepare(Rhs4, "UM01990000029501\r\nUM99990000029502\r\nUM02990000045501\r\nUM02990000037502\r\nUM0\r\n", out configuration.OConfig oCnf);
            oTt.CtlFmtRHS();
            oTt.GestionUM();
            var lErr = traitement_donnees.GestionErr.ColListErrUM;
            Assert.Contains(lErr, e => e.CodeErr == "120" && e.ValeurErr == "UM99");
            Assert.Contains(lErr, e => e.CodeErr == "415" && e.ValeurErr == "990000045");
            Assert.Contains(lErr, e => e.CodeErr == "UM" && e.LibelleErr == "Mauvais format");
            // UM02 garde son unité sur le FINESS SSR, malgré celle sur le FINESS non SSR.
            Assert.Equal(new[] { "UM01990000029501", "UM02990000037502" }, oTt.lstUM.Select(u => u.ToString().Substring(0, 16)));
        }
    }
}
