/*
 * Runs Etape1Cs on small files in a temporary folder and checks the merged output, stat.txt and
 * err_E1_.txt in its out subfolder. Lance writes the anonymous records and the stays, sets the
 * three paths and calls Process. Lit reads an output back with the same encoding. The helpers
 * build fixed-width lines whose 20-character key, set by one number, is what pairs a record with a
 * stay. The folder is made in the constructor and deleted with its contents in Dispose, which
 * xUnit calls after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ETAPE1SSR;
using Xunit;

namespace tests.Etape1
{
    public class Etape1CsTests : IDisposable
    {
        private readonly string sDir = Path.Combine(Path.GetTempPath(), "e1_" + Guid.NewGuid().ToString("N"));

        public Etape1CsTests() { Directory.CreateDirectory(sDir); }
        public void Dispose() { Directory.Delete(sDir, true); }

        // 45-character ANOHOSPORS record: 2013, four codes, 17 anonymous characters, 20-character key.
        private static string Ano(int iCle, string sAno = "ABCDEFGHIJKLMNOPQ") { return "2013UM10" + sAno + Cle(iCle); }
        /// <summary>
        /// Key 1 becomes KEY followed by 00000000000000001, so every key is 20 characters and zero
        /// padding keeps text order equal to numeric order.
        /// </summary>
        private static string Cle(int iCle) { return "KEY" + iCle.ToString("D17"); }
        /// <summary>
        /// Sej(4, 4) is 0000004 followed by Cle(4), 27 characters: the stay number, then the key it
        /// shares with its record.
        /// </summary>
        private static string Sej(int iSej, int iCle) { return iSej.ToString("D7") + Cle(iCle); }

        private Etape1Cs Lance(string[] sAno, string[] sHosp)
        {
            File.WriteAllLines(Path.Combine(sDir, "ano.txt"), sAno, Encoding.Default);
            File.WriteAllLines(Path.Combine(sDir, "hosp.txt"), sHosp, Encoding.Default);
            // OutputDir names a subfolder that doesn't exist yet, and the tests read from it after
            // Process.
            Etape1Cs oE1 = new Etape1Cs { AnoHospFile = Path.Combine(sDir, "ano.txt"), HospPmsiFile = Path.Combine(sDir, "hosp.txt"), OutputDir = Path.Combine(sDir, "out") };
            oE1.Process();
            return oE1;
        }

        private string[] Lit(string sFic) { return File.ReadAllLines(Path.Combine(sDir, "out", sFic), Encoding.Default); }

        [Fact]
        public void Process_FusionneAnonymesEtSejours()
        {
            // Stays 1, 2 and 5 find their records. Stay 4 has none, record 3 has no stay, and
            // LIGNE COURTE is rejected for its length.
            Etape1Cs oE1 = Lance(new[] { Ano(1), Ano(2), "LIGNE COURTE", Ano(3), Ano(5) },
                                 new[] { Sej(1, 1), Sej(2, 2), Sej(4, 4), Sej(5, 5) });

            Assert.Equal(Path.Combine(sDir, "out") + "\\AnoHospors", oE1.AnoPmsiFile);
            // Any byte-order mark at the start of the file is stripped before the lines are
            // compared.
            string[] sSortie = File.ReadAllLines(oE1.AnoPmsiFile, Encoding.Default).Select(l => l.TrimStart('\uFEFF')).ToArray();
            // There is one line per stay, in stay order. A matched stay carries its record's 17
            // anonymous characters, and stay 4 gets code 8 and 17 X characters.
            Assert.Equal(new[]
            {
                "000\t2\t1\t1\t  0\t0\tABCDEFGHIJKLMNOPQ\t0000001",
                "000\t2\t1\t1\t  0\t0\tABCDEFGHIJKLMNOPQ\t0000002",
                "  8\tXXXXXXXXXXXXXXXXX\t0000004",
                "000\t2\t1\t1\t  0\t0\tABCDEFGHIJKLMNOPQ\t0000005",
            }, sSortie);

            string sStat = string.Join("\n", Lit("stat.txt"));
            Assert.Contains("en sortie                               :4", sStat);
            // Three matched stays out of four give 75.00%.
            Assert.Contains("traités correctement                    :3  (75.00%)", sStat);
            Assert.Contains("dans HOSPPMSI et qui ne sont pas dans ANOHOSPORS: 1", sStat);
            Assert.Contains("dans ANOHOSPORS et qui ne sont pas dans HOSPPMSI: 1", sStat);
            Assert.Contains("liés à un code erreur                         : 1", sStat);

            string sErr = string.Join("\n", Lit("err_E1_.txt"));
            Assert.Contains("ANOHOSPORS : longueur d'enregistrement incorrecte\tLIGNE COURTE", sErr);
            Assert.Contains("ANOHOSPORS : absent de HOSPPMSI\t" + Ano(3), sErr);
            Assert.Contains("HOSPPMSI : absent de ANOHOSPORS\t" + Sej(4, 4), sErr);
        }

        [Fact]
        public void Process_CompteChaqueCoteNonApparieSousSonLibelle()
        {
            Lance(new[] { Ano(1), Ano(2), Ano(3) }, new[] { Sej(3, 3), Sej(5, 5), Sej(6, 6), Sej(7, 7) });

            string sStat = string.Join("\n", Lit("stat.txt"));
            Assert.Contains("dans HOSPPMSI et qui ne sont pas dans ANOHOSPORS: 3", sStat);
            Assert.Contains("dans ANOHOSPORS et qui ne sont pas dans HOSPPMSI: 2", sStat);
            string sErr = string.Join("\n", Lit("err_E1_.txt"));
            // Stay 7 comes after every record key, and its message names the end of ANOHOSPORS.
            Assert.Contains("HOSPPMSI : absent de ANOHOSPORS (fin de fichier ANOHOSPORS)\t" + Sej(7, 7), sErr);
            // The three X lines plus matched stay 3 make up all four output lines.
            Assert.Equal(4, Lit("AnoHospors").Count(l => l.Contains("XXXXXXXXXXXXXXXXX") || l.Contains("\t0000003")));
        }

        [Fact]
        public void Process_DoublonAnonymeJournaliseEtSejourDoubleRattacheAuMemePatient()
        {
            Lance(new[] { Ano(1), Ano(1, "DOUBLONDOUBLONDOU"), Ano(2) }, new[] { Sej(1, 1), Sej(2, 1), Sej(3, 2) });

            // The duplicate key is logged, yet its record is still used: the second stay with key
            // 1 takes its anonymous part.
            Assert.Contains("ANOHOSPORS : enregistrement en double\t" + Ano(1, "DOUBLONDOUBLONDOU"), string.Join("\n", Lit("err_E1_.txt")));
            Assert.Contains("Nbre d'enreg.en double dans ANOHOSPORS                                   : 1", string.Join("\n", Lit("stat.txt")));
            string[] sSortie = Lit("AnoHospors");
            Assert.Equal(3, sSortie.Length);
            Assert.EndsWith("\t0\tDOUBLONDOUBLONDOU\t0000002", sSortie[1]);
            // Record 2 still pairs with stay 3 after the duplicate.
            Assert.EndsWith("\t0\tABCDEFGHIJKLMNOPQ\t0000003", sSortie[2]);
        }

        [Fact]
        public void Process_FichierAbsent_Refuse()
        {
            Etape1Cs oE1 = new Etape1Cs { AnoHospFile = Path.Combine(sDir, "absent"), HospPmsiFile = Path.Combine(sDir, "absent"), OutputDir = sDir };
            Assert.Throws<FileNotFoundException>(() => oE1.Process());
        }
    }
}
