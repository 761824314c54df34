using System;
using System.IO;
using System.Linq;
using Xunit;
using static eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ;
using static tests.Outils;

namespace tests.Traitement
{
    public class ChainageTests
    {
        /// <summary>Ligne ANO-HOSP de 225 caractères signée : n° anonyme à 23, n° administratif à 40, date de référence, naissance, sexe.</summary>
        static string AnoH(string adm, string ano, string sexe)
        {
            string s = "0010000" + ano.PadRight(17) + ("ADM" + adm).PadRight(20) + (new string(' ', 117) + "01012013" + new string(' ', 10) + "01011950" + sexe).PadRight(165);
            return "20130000" + genrha2008.QUATEVIA.API.PP.COMMUN.MAGIC.MagicSign.MagicSign_8(s) + s;
        }
        /// <summary>Ligne de séjour hebdomadaire (SSRHA) : séjour, lundi, FINESS à 37, séquence à 52.</summary>
        static string Ssrha(string sej, string lundi) => sej + lundi + "0101201331032013      990000011      " + sej + "SUITE";
        static readonly string[] Sej = { Ssrha("0000002", "04032013"), Ssrha("0000001", "11032013"), Ssrha("0000001", "04032013"), Ssrha("0000003", "04032013") };
        static string[] Hosp(params string[] sej) => sej.Select(s => s.Substring(0, 7) + ("ADM" + s.Substring(s.Length - 7)).PadRight(20)).ToArray();

        [Fact]
        public void Lancement_TypeB_ChainageSequenceSauvegardeExportRapport()
        {
            var oTt = TraitementTests.Prepare(TraitementTests.Rhs4, null, out configuration.OConfig oCnf);
            string dir = Path.GetDirectoryName(oTt.sFicRHSEnt);
            File.WriteAllLines(dir + "/anoh.txt", new[] { AnoH("0000001", "PATIENTB", "1"), AnoH("0000002", "PATIENTA", "2") });
            File.WriteAllLines(dir + "/hosp.txt", Hosp("0000001", "0000002", "0000003"));
            oTt.sFicANOHOri = dir + "/anoh.txt";
            oTt.sFicHPPOri = dir + "/hosp.txt";
            oTt.sTypTt = "B";
            oTt.CtlFmtRHS();
            oTt.GestionUM();
            oTt.CreationFichierUMFmtImport(oTt.sFicImportUMRtt, oTt.lstUM);
            oTt.CreationFichierIUM();
            // genrha (plain) n'écrit rien : ses sorties sont posées ici, aux chemins que donnent les chaînes cachées
            // (séjours hebdomadaires, RHA, LEG, TRA, STA : un même fichier).
            var oAno = Champ<traitement.sejour.OAnoSej>(oTt, "OAnoSejCurr");
            File.WriteAllLines(oAno.sFicSSRHATmp, Sej);
            File.WriteAllText(oCnf.sDirWks + @"\" + TraitementTests.P + eF0YZf0gO(44386), "");
            oTt.ChainageRHS();
            string[] ano = File.ReadAllLines(oTt.sFicANO);
            // Séjour, code retour (27), indicateurs naissance/sexe (28-29), n° anonyme (30).
            Assert.Equal(new[] { "0000001000PATIENTB", "0000002002PATIENTA", "0000003022XXXXXXXX" }, ano.Select(l => l.Substring(52, 7) + l.Substring(27, 11)));
            Assert.Equal(4, File.ReadAllLines(oTt.sFicSHA).Length);
            oTt.CtlSeqRHS();
            Assert.Contains("Lignes lues ANO : 3", File.ReadAllText(oCnf.sDirLog + "/LOG_GENE_CTLSEQ_990000011_2013_3.log"));
            // Mode MED seul sans fichier : le chemin ATU par défaut (chaînes cachées) est celui de la copie des UM, qui existe :
            // le contrôle ATU part sur ce fichier et échoue.
            oTt.sFicMEDOri = oTt.sFicMEDATUOri = "";
            Assert.Throws<traitement_donnees.OTraitementException>(() => oTt.CtlFichComp("NON"));
            var oFrm = (genrha2008.OFrmPp)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(genrha2008.OFrmPp));
            Pose(oFrm, "OTtCurr", oTt);
            Appel(oFrm, "CalcNA");
            oTt.nbNumerosAnonymes = Champ<int>(oFrm, "_nbNumerosAnonymes");
            oTt.Sauvegarde();
            // Les noms des entrées d'un zip sont en clair dans ses en-têtes.
            Func<string, string> Zip = z => File.ReadAllText(z, System.Text.Encoding.ASCII);
            string[] zips = Directory.GetFiles(oCnf.sDirSauv, "*.zip").Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "CopyIn_" + TraitementTests.P, "CopyOut_" + TraitementTests.P }, zips.Select(n => n.Substring(0, n.Length - 19)));
            Assert.Contains("990000011.2013.3.RHS", Zip(oCnf.sDirSauv + "/" + zips[0]));
            Assert.Contains("PARAMETRE.ANO_990000011.2013.3.txt", Zip(oCnf.sDirSauv + "/" + zips[1]));
            string[] sig = File.ReadAllLines(oCnf.sDirSauvOut + "/SIGDATIM.txt");
            Assert.Contains("NB_RHS_ANONYM=3", sig);
            Assert.Matches("^SIGNATURE=.+", sig[0]);
            oTt.Exportation();
            Assert.Contains("SIGDATIM.txt", Zip(oTt.sFicEXPORT));
            Assert.Contains("SHA_990000011.2013.3.txt", Zip(oTt.sFicEXPORT));
            oTt.GestionLog();
            Assert.Equal(Path.GetFullPath(oCnf.sDirLog + "/LogRHA2008.htm"), Path.GetFullPath(oTt.sLogXML));
            Assert.Contains("TRI DU FICHIER ANO-PMSI", File.ReadAllText(oTt.sLogXML));
            // Chaque section se replie : la cellule sL0 vise le bloc d0.
            Assert.Contains("<div id='d0'>", File.ReadAllText(oTt.sLogXML));
            // Nettoyage de fin de lancement : le dossier de travail est vidé (SAUVEGARDE l'est au lancement suivant).
            oTt.Nettoyage();
            oCnf.DeleteDossiers();
            Assert.Empty(Directory.GetFiles(oCnf.sDirWks));
            oCnf.RefreshDossiers();
        }

        /// <summary>
        /// Type A (séjours HOSP-PMSI du générateur) : ADM0000009 sans séjour, le séjour 0000003 sans anonymisation,
        /// le séjour 0000002 sous deux n° administratifs (doublon de séjour, écarté), ADM0000005 sous deux n° anonymes
        /// (doublon de clé, écarté), une date de référence du RHS antérieure à celle de l'anonymisation (séjour 0000001).
        /// </summary>
        [Fact]
        public void Chainage_TypeA_ConcordancesEcartsEtDoublonsDeSejour()
        {
            configuration.OConfig oCnf = Conf();
            oCnf.RefreshDossiers();
            Directory.CreateDirectory(oCnf.sDirSauvIn);
            string dir = Path.Combine(Path.GetTempPath(), "ch_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(dir + "/anoh", new[] { "0000001", "0000002", "0000004", "0000005", "0000009" }.Select(a => AnoH(a, "PAT" + a, "1")).Concat(new[] { AnoH("0000005", "AUTRE", "2") }));
            File.WriteAllLines(dir + "/hpp", Hosp("0000001", "0000002", "0000003").Concat(new[] { "0000002" + "ADM0000004".PadRight(20) }));
            File.WriteAllLines(dir + "/ssrha", Sej);
            var oCh = new genrha2008.traitement_donnees.OChainage { OConfCurr = oCnf, sParametres = TraitementTests.P };
            oCh.sFicAnoH = dir + "/anoh";
            oCh.sFicHospP = "";
            oCh._sFicHospP_tmp = dir + "/hpp";
            oCh.LstInfoRHS = new[] { "0000001", "0000002", "0000003" }.Select(s => new traitement.format.OCohInfo { sID = s, DateNaissance = "01011950", Sexe = "1", DateReference = s == "0000001" ? "01012012" : "01012013" }).ToList();
            oCh.Chain_Etape1();
            string sErr = File.ReadAllText(oCnf.sDirWks + "/err_E1_.txt");
            Assert.Contains("ADM0000009", sErr);
            Assert.DoesNotContain("ADM0000005", sErr);
            oCh.sFicSrhaTemp = dir + "/ssrha";
            oCh.Chain_Etape2();
            Assert.Equal(new[] { "0000002" }, oCh.AlLstNumSejExclus.Cast<string>());
            string[] ano = File.ReadAllLines(oCh.sFicANO);
            Assert.Equal(new[] { "00000010", "00000028", "00000030" }, ano.Select(l => l.Substring(52, 7) + l[27]));
            // Date de référence du RHS antérieure : « 2 » sur les 8 caractères du champ, les lignes gardent leur longueur.
            Assert.Equal("2       ", ano[0].Substring(207, 8));
            Assert.Single(ano.Select(l => l.Length).Distinct());
            Assert.Contains("Numéros de séjour en doublon : 1", File.ReadAllText(oCh.sLogANO));
            oCnf.DeleteDossiers();
            oCnf.RefreshDossiers();
        }
    }
}
