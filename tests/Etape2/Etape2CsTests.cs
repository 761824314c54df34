/*
 * Tests Etape2Cs, which merges a tab-separated anonymous file in Etape1's output layout with a
 * stay file. It writes an ANO file of 255-character lines, with a repeated stay producing one
 * line, and an SHA file with one line per stay. Run writes both inputs and header-only log and
 * error files into a fresh folder, points Etape2Cs at them and calls Process. It then reads both
 * outputs, deletes the folder and returns the log and error text joined. One test feeds Etape2 the
 * file Etape1 really produced, and the theory checks one merge rule per case.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace tests.Etape2
{
    public class Etape2CsTests
    {
        /// <summary>
        /// Builds a 69-character stay: the seven-digit stay number, a fixed 44-character block, 0,
        /// the seven-character sequence, SEM and the stay number again. The SHA line is everything
        /// from index 37.
        /// </summary>
        static string Sej(string ns, string seq) { return ns + "06012020020120200301202000000012345678900000" + "0" + seq + "SEM" + ns; }
        /// <summary>
        /// Builds one tab-separated line in Etape1's output layout, with right-aligned fields of
        /// widths 3, 4, 3, 17, 7 and 165. The code field is 0, printed as two spaces and 0, and the
        /// stay number sits in the fifth field.
        /// </summary>
        static string Ano(string ns) { return string.Format("{0,3}\t{1,4}\t{2,3}\t{3,17}\t{4,7}\t{5,165}", "F01", "ABC1", "0", "ANON" + ns.PadLeft(13, '0'), ns, "R" + ns); }

        /// <summary>Runs Etape2Cs with OChainage's file names in a fresh work folder.</summary>
        static string Run(string[] ano, string[] sej, out string[] lAno, out string[] lSha)
        {
            string wks = Path.Combine(Path.GetTempPath(), "e2_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(wks);
            File.WriteAllLines(wks + "/SSRHA.sor", ano);
            File.WriteAllLines(wks + "/SSRHAB.out", sej);
            // The log and error files must already hold a header line. The integration test checks
            // that Etape2 keeps it and appends after it.
            File.WriteAllText(wks + "/Etap1Log.log", "ENTETE" + Environment.NewLine);
            File.WriteAllText(wks + "/EtapEtap1Err.err", "ENTETE" + Environment.NewLine);
            Etape2SSR.Etape2Cs oEtape2Cs = new Etape2SSR.Etape2Cs();
            oEtape2Cs.AnoPmsiTmp = wks + "\\SSRHA.sor";
            oEtape2Cs.SsrhaTmp = wks + "\\SSRHAB.out";
            oEtape2Cs.WksDir = wks;
            oEtape2Cs.ShaFile = wks + "\\SHA_1.2020.1.txt";
            oEtape2Cs.AnoFile = wks + "\\ANO_1.2020.1.txt";
            oEtape2Cs.sFicLog = wks + "\\Etap1Log.log";
            oEtape2Cs.sFicErr = wks + "\\EtapEtap1Err.err";
            oEtape2Cs.Process();
            lAno = File.ReadAllLines(wks + "/ANO_1.2020.1.txt");
            lSha = File.ReadAllLines(wks + "/SHA_1.2020.1.txt");
            string s = File.ReadAllText(wks + "/Etap1Log.log") + File.ReadAllText(wks + "/EtapEtap1Err.err");
            Directory.Delete(wks, true);
            return s;
        }

        [Fact]
        public void Etape1PuisEtape2_ChaineLesSejours()
        {
            // Etape1's own output (stays 1 and 2 chained, stay 4 without ANO-HOSP) is Etape2's input.
            string wks = Path.Combine(Path.GetTempPath(), "e1_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(wks);
            // Builds a 225-character anonymous record: 16 zeros, F01ABC1, ANON plus k padded to
            // 17, the key ADM plus k padded to 20, then blanks. Eight characters are written at
            // index 177, and they reappear at index 207 of the ANO line.
            Func<string, string> anoh = k => { char[] c = ("0000000000000000F01ABC1" + ("ANON" + k).PadRight(17) + ("ADM" + k).PadRight(20)).PadRight(225).ToCharArray(); ("1501202" + k).CopyTo(0, c, 177, 8); return new string(c); };
            File.WriteAllLines(wks + "/ANOP.sor", new[] { anoh("1"), anoh("2"), anoh("3") });
            // Stays 1, 2 and 4 are keyed ADM1, ADM2 and ADM4 and padded to 27 characters. Stay 4
            // has no record, and record 3 has no stay.
            File.WriteAllLines(wks + "/HPP.sor", new[] { "0000001ADM1".PadRight(27), "0000002ADM2".PadRight(27), "0000004ADM4".PadRight(27) });
            ETAPE1SSR.Etape1Cs oEtape1Cs = new ETAPE1SSR.Etape1Cs();
            oEtape1Cs.AnoHospFile = wks + "/ANOP.sor";
            oEtape1Cs.HospPmsiFile = wks + "/HPP.sor";
            oEtape1Cs.OutputDir = wks;
            oEtape1Cs.Process();
            string[] anoPmsi = File.ReadAllLines(oEtape1Cs.AnoPmsiFile);
            Directory.Delete(wks, true);
            // Stay 1 appears twice with the same sequence, so four SHA lines but three ANO lines
            // are expected.
            string[] sej = { Sej("0000001", "0000101"), Sej("0000001", "0000101"), Sej("0000002", "0000102"), Sej("0000004", "0000104") };

            string log = Run(anoPmsi, sej, out string[] lAno, out string[] lSha);

            Assert.Equal(sej.Select(s => s.Substring(37)), lSha);
            Assert.Equal(3, lAno.Length);
            Assert.All(lAno, l => Assert.Equal(255, l.Length));
            // Characters 52 to 58 of each ANO line hold the stay's sequence.
            Assert.Equal(new[] { "0000101", "0000102", "0000104" }, lAno.Select(l => l.Substring(52, 7)));
            Assert.Equal("123456789F01ABC1  0        0  ANON1", lAno[0].Substring(0, 35));
            Assert.Equal("15012021", lAno[0].Substring(207, 8));
            // Stay 4 gets the unmatched form: code 8, X anonymous characters, and ZZZXXXX in place
            // of F01ABC1.
            Assert.Equal("123456789ZZZXXXX  8        0  XXXXXXXXXXXXXXXXX", lAno[2].Substring(0, 47));
            Assert.StartsWith("ENTETE", log);
            Assert.Contains("Nbre d'enreg.SHA en sortie                           :4", log);
        }

        /// <summary>
        /// Each case lists the record keys, the stay keys, the expected codes, the SHA line count
        /// and a text the log or error file must contain. In the last case the short stay is left
        /// out of SHA, leaving one line.
        /// </summary>
        [Theory]
        [InlineData("1,2", "1,2,2", "0,0", 3, "+ Nbre d'enreg.liés à un code erreur                         : 0")]
        [InlineData("1", "1,3", "0,8", 2, "2\tSSRHA : absent de ANOPMSI\t0000003")]
        [InlineData("1,2", "2", "0", 1, "1\tANOPMSI : absent de SSRHA\tF01")]
        [InlineData("1,1", "1", "0", 1, "2\tANOPMSI : enregistrement en double")]
        [InlineData("1,x", "1", "0", 1, "ANOPMSI : longueur d'enregistrement incorrecte\tx")]
        [InlineData("1", "1,x", "0", 1, "SSRHA : longueur d'enregistrement incorrecte\tx")]
        public void Fusion_RegleParCas(string ano, string sej, string codes, int nbSha, string trace)
        {
            // Key 1 becomes stay number 0000001, and so on. An x passes through as a line too
            // short to be a record.
            Func<string, string> ns = k => k.PadLeft(7, '0');
            string log = Run(ano.Split(',').Select(k => k == "x" ? k : Ano(ns(k))).ToArray(),
                sej.Split(',').Select(k => k == "x" ? k : Sej(ns(k), "00001" + k.PadLeft(2, '0'))).ToArray(), out string[] lAno, out string[] lSha);
            // Index 27 of an ANO line holds the code: 0 for a matched stay, 8 for a stay absent
            // from ANOPMSI, as in the case with stays 1 and 3.
            Assert.Equal(codes, string.Join(",", lAno.Select(l => l.Substring(27, 1))));
            Assert.Equal(nbSha, lSha.Length);
            Assert.Contains(trace, log);
        }
    }
}
