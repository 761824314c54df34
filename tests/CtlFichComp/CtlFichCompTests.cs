using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using CST = QUATEVIA.API.PP.SSR.CtlFichComp.SSR_FICHCOMPCodesErreurs;

namespace tests.CtlFichComp
{
    public class CtlFichCompTests : IDisposable
    {
        /// <summary>
        /// Ends with a separator because every path here is built by concatenation. sNomLogD and
        /// sNomLogG are given this folder and are read back as full log file paths after
        /// Traitement.
        /// </summary>
        private readonly string sDir = Path.Combine(Path.GetTempPath(), "cfc_" + Guid.NewGuid().ToString("N")) + "/";

        public CtlFichCompTests() { Directory.CreateDirectory(sDir); }
        public void Dispose() { Directory.Delete(sDir, true); }

        // Ligne RHS normalisée : bloc de groupage de 13 caractères puis les champs aux positions de OFmtRHS.
        private static string Rhs(string sSej, string sAdm, string sEnt, string sSem, string sEntUm, string sSorUm)
        {
            // There are 132 characters in all. Offsets passed to Pose count from after the
            // 13-character grouping block, so Pose(12, ...) writes at index 25.
            char[] c = new string(' ', 132).ToCharArray();
            // CopyTo throws if a field would run past the 132 characters.
            Action<int, string> Pose = (i, s) => s.CopyTo(0, c, 13 + i, s.Length);
            Pose(0, "123456789"); Pose(12, sSej); Pose(19, sAdm); Pose(39, "010119501"); Pose(51, sEnt);
            Pose(81, "1"); Pose(82, sEntUm); Pose(92, sSorUm); Pose(102, sSem);
            return new string(c);
        }
        private static string Tra(string sSej, string sAdm, int iRha, int iSeq, int iLigne)
        {
            // Fields are a 7-digit RHA number, the 7-character stay, the administrative number
            // padded to 20, a 3-digit sequence and a 10-digit line number, 47 characters in all.
            return iRha.ToString("D7") + sSej + sAdm.PadRight(20) + iSeq.ToString("D3") + iLigne.ToString("D10");
        }
        private static string Med(string sAdm, string sDate, string sUcd = "1111111", string sNb = "1", string sPrix = "10", string sFiness = "123456789", string sTyp = "06")
        {
            // Fields are 9 + 2 + 20 + 8 + 15 + 10 + 10 = 74 characters, with count and price
            // right-aligned. Anything under 54 characters is counted as unidentified.
            return sFiness + sTyp + sAdm.PadRight(20) + sDate + sUcd.PadRight(15) + sNb.PadLeft(10) + sPrix.PadLeft(10);
        }

        // Séjour 1 : semaines 6 et 7 de 2015 ; séjour 2 : semaine 7 ; séjour 3 : semaine 7 sans date d'entrée.
        private static readonly string[] RHS =
        {
            Rhs("0000001", "ADM1", "02022015", "062015", "02022015", "08022015"),
            Rhs("0000001", "ADM1", "02022015", "072015", "09022015", "15022015"),
            Rhs("0000002", "ADM2", "09022015", "072015", "09022015", "        "),
            Rhs("0000003", "ADM3", "        ", "072015", "09022015", "15022015"),
        };
        private static readonly string[] TRA = { Tra("0000001", "ADM1", 1, 1, 1), Tra("0000001", "ADM1", 1, 2, 2), Tra("0000002", "ADM2", 2, 1, 3), Tra("0000003", "ADM3", 3, 1, 4) };

        private global::CtlFichComp.CtlFichComp oCtl;

        // Renseigne le contrôle comme OTtRHS.CtlFicMED, le lance et rend le fichier MED de sortie.
        private string[] Lance(string[] sMed, string[] sRhs = null, params string[] sExclus)
        {
            // Every file is written and read back with the same Encoding.Default, so the accented
            // log texts compare as written.
            File.WriteAllLines(sDir + "rhs.txt", sRhs ?? RHS, Encoding.Default);
            File.WriteAllLines(sDir + "tra.txt", TRA, Encoding.Default);
            File.WriteAllLines(sDir + "med.txt", sMed, Encoding.Default);
            // The second reference entry has no label. A UCD absent from this file, such as
            // 9999999, is rejected.
            File.WriteAllLines(sDir + "ucd.ref", new[] { "1111111;PRODUIT A", "2222222" }, Encoding.Default);
            oCtl = new global::CtlFichComp.CtlFichComp();
            oCtl.Finess = "123456789";
            oCtl.Year = "2015";
            oCtl.Period = 2;
            oCtl.RHSFile = sDir + "rhs.txt";
            oCtl.TraFile = sDir + "tra.txt";
            oCtl.sDossWks = sDir;
            // Lines whose administrative number is in this list are dropped with their own error
            // code and counted apart in the general log.
            oCtl.LstExclusAdmin = new ArrayList(sExclus);
            oCtl.sNomLogD = sDir;
            oCtl.sNomLogG = sDir;
            oCtl.sTYPfichier = "06";
            oCtl.sNomTYPfichier = "MED";
            oCtl.MEDFile = sDir + "sortie.med";
            oCtl.sMedFileEnt = sDir + "med.txt";
            oCtl.sMEDRef = sDir + "ucd.ref";
            oCtl.Traitement();
            oCtl.Dispose();
            return File.ReadAllLines(sDir + "sortie.med", Encoding.Default);
        }

        // Code d'erreur par numéro de ligne, lu dans le log détaillé.
        private Dictionary<int, string> Detail()
        {
            // Detail log fields are separated by semicolons: field 5 is the input line number and
            // fields from 7 on are the error code. ToDictionary throws if one line carries two
            // codes.
            return File.ReadAllLines(oCtl.sNomLogD, Encoding.Default).Select(l => l.Split(';'))
                .ToDictionary(c => int.Parse(c[5]), c => string.Join(";", c.Skip(7)));
        }

        [Fact]
        public void Traitement_ControleEtTotaliseParSejour()
        {
            string[] sSortie = Lance(new[]
            {
                Med("ADM1", "03022015", sNb: "2", sPrix: "100"),
                Med("ADM1", "03022015", sNb: "3", sPrix: "150"),
                Med("ADM1", "10022015", "2222222", "1", "40"),
                Med("ADM2", "11022015", sNb: "4", sPrix: "200"),
                "",
                Med("ADM1", "        "),
                Med("ADM1", "03022015", "9999999"),
                Med("ADM1", "03022015", sFiness: "987654321"),
                Med("ADM1", "10032015"),
                Med("ADM2", "03022015"),
                Med("ADM1", "03022015", sTyp: "07"),
                Med("ADM3", "10022015"),
                Med("ADM1", "03022015", sNb: "-1"),
                Med("ADM1", "03022015") + "  ",
                Med("ADMX", "03022015"),
            }, null, "ADMX");

            // Totals are per stay and UCD. For stay 1 and UCD 1111111, 2 + 3 gives 5 units and 100
            // + 150 gives 250, hence "5250". ADM1 on 10/02 with 2222222 gives "140", and ADM2
            // gives "4200".
            Assert.Equal(new[]
            {
                "12345678906201520000001" + "1" + "1111111  " + "5250" + "22015" + "1",
                "12345678906201520000001" + "2" + "2222222  " + "140" + "22015" + "8",
                "12345678906201520000002" + "1" + "1111111  " + "4200" + "22015" + "2",
            }, sSortie);

            Assert.EndsWith("LOG_GENE_123456789_2015_2_med_.log", oCtl.sNomLogG);
            string sGen = File.ReadAllText(oCtl.sNomLogG, Encoding.Default);
            Assert.Contains("Fichier contrôlé : MED", sGen);
            Assert.Contains("Nombre de lignes lues : 15", sGen);
            Assert.Contains("Nombre d'erreurs (lignes écartées comprises) : 11", sGen);
            Assert.Contains("Lignes non identifiées (moins de 54 caractères) : 1", sGen);
            // une ligne par type d'erreur et celle des lignes non identifiées
            Assert.Equal(11, sGen.Split('\n').Count(l => l.StartsWith("   ") && l.TrimEnd().EndsWith(" : 1")));

            Assert.Equal(new[] { 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 }, Detail().Keys.OrderBy(i => i));
            Assert.StartsWith("123456789;02;2015;                ADM1;        9999999;0000000007;1;", File.ReadAllLines(oCtl.sNomLogD, Encoding.Default).Single(l => l.Contains("9999999")));
        }

        [Theory]
        [InlineData("date", CST.sErr_L1ANNEE)]
        [InlineData("ucd", CST.sErr_L2CODEUCD)]
        [InlineData("finess", CST.sErr_L1FINESS)]
        [InlineData("periode", CST.sErr_L1PERIODE)]
        [InlineData("semaine", CST.sErr_L2NUMADMINPRESENT)]
        [InlineData("type", CST.sErr_L1DEFINTYP)]
        [InlineData("entree", CST.sErr_L1ENTREE)]
        [InlineData("negatif", CST.sErr_L1NOMBREENTREES)]
        [InlineData("longueur", CST.sErr_L1DEFTARN2)]
        public void Controle_RejetteLaLigneFautive(string sCas, string sCode)
        {
            var oCas = new Dictionary<string, string>
            {
                { "date", Med("ADM1", "31022015") }, { "ucd", Med("ADM1", "03022015", "9999999") },
                { "finess", Med("ADM1", "03022015", sFiness: "987654321") }, { "periode", Med("ADM1", "10032015") },
                { "semaine", Med("ADM2", "03022015") }, { "type", Med("ADM1", "03022015", sTyp: "  ") },
                { "entree", Med("ADM3", "10022015") }, { "negatif", Med("ADM1", "03022015", sPrix: "-5") },
                { "longueur", Med("ADM1", "03022015").Substring(0, 70) },
            };
            string[] sSortie = Lance(new[] { Med("ADM2", "11022015"), oCas[sCas] });

            // The ADM2 line has quantity 1 and price 10, in period 2 of 2015.
            Assert.Equal(new[] { "12345678906201520000002" + "1" + "1111111  " + "1" + "10" + "22015" + "2" }, sSortie);
            Assert.Equal(new Dictionary<int, string> { { 2, sCode } }, Detail());
        }

        /// <summary>
        /// 03/02/2015 is accepted only when it falls in the RHS's PMSI week and year and between
        /// the UM entry and exit dates. A blank exit date leaves the range open at the end.
        /// </summary>
        [Theory]
        [InlineData("062015", "02022015", "08022015", true)]
        [InlineData("052015", "02022015", "08022015", false)]
        [InlineData("072015", "02022015", "08022015", false)]
        [InlineData("062014", "02022015", "08022015", false)]
        [InlineData("062015", "04022015", "08022015", false)]
        [InlineData("062015", "02022015", "        ", true)]
        public void ControleEcart_SemainePmsiEtDatesUmDeLaDateComptable(string sSem, string sEntUm, string sSorUm, bool bAccepte)
        {
            string[] sSortie = Lance(new[] { Med("ADM1", "03022015") }, new[] { Rhs("0000001", "ADM1", "02022015", sSem, sEntUm, sSorUm) });

            Assert.Equal(bAccepte ? 1 : 0, sSortie.Length);
            Assert.Equal(bAccepte ? 0 : 1, Detail().Count(d => d.Value == CST.sErr_L2NUMADMINPRESENT));
        }

        [Fact]
        public void Elimination_EcarteLesNumerosAdministratifsExclus()
        {
            string[] sSortie = Lance(new[] { Med("ADM1", "03022015"), Med("ADM2", "11022015"), Med("ADM1", "10022015") }, null, "ADM1");

            Assert.Single(sSortie);
            Assert.Equal(new[] { 1, 3 }, Detail().Where(d => d.Value == CST.sErr_L1DEFTARN3).Select(d => d.Key));
            Assert.Contains("Numéro administratif exclu, ligne écartée : 2", File.ReadAllText(oCtl.sNomLogG, Encoding.Default));
        }

        // Dernier jour de la période (mois de 30 jours, février bissextile, période inconnue) ; le tirage couvre toute la population.
        [Fact]
        public void Utils_DernierJourDePeriodeEtTirage()
        {
            // An unknown period such as 13 gives 31 December of the year.
            Func<int, int, string> fFin = (p, a) => global::QUATEVIA.API.PP.COMMUN.CtlFichComp.Utils.LastDayOfPeriod(p, a).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal(new[] { "30/04/2015", "30/06/2015", "30/09/2015", "30/11/2015", "29/02/2016", "31/12/2015" },
                new[] { fFin(4, 2015), fFin(6, 2015), fFin(9, 2015), fFin(11, 2015), fFin(2, 2016), fFin(13, 2015) });
            // 50 draws make it very likely that 1 shows up if TAS can return it; every draw must
            // stay within 0..1.
            var lTirages = Enumerable.Range(0, 50).SelectMany(i => global::QUATEVIA.API.PP.COMMUN.CtlFichComp.Utils.TAS(1, 2)).ToList();
            Assert.Contains(1, lTirages);
            Assert.All(lTirages, i => Assert.InRange(i, 0, 1));
        }
    }
}
