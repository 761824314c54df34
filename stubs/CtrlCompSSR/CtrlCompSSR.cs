// Stand-in for the sequence control engine QUATEVIA.API.PP.SSR.CtrlCompSSR (plain): no sequence rules; checks
// that its input files exist, counts their lines, and turns the log folders sNomLogG/sNomLogD into a general log
// (the counts) and a detailed log (the exclusions) it writes. Dispose keeps RHAFile and LegDefFile.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace QUATEVIA.API.PP.SSR
{
    public class CtrlCompSSR
    {
        private ArrayList _lstExclusAdmin;
        private ArrayList _lstExclusSej;

        public string Finess { get; set; }
        public string Year { get; set; }
        public int Period { get; set; }
        public string RHSFile { get; set; }
        public string LegFile { get; set; }
        public string AnoFile { get; set; }
        public string LegDefFile { get; set; }
        public string RHAFile { get; set; }
        public string TraFile { get; set; }
        public string SHAFile { get; set; }
        public string sNomLogG { get; set; }
        public string sNomLogD { get; set; }

        public ArrayList LstExclusAdmin
        {
            get { return _lstExclusAdmin ?? (_lstExclusAdmin = new ArrayList()); }
            set { _lstExclusAdmin = value; }
        }

        public ArrayList LstExclusSej
        {
            get { return _lstExclusSej ?? (_lstExclusSej = new ArrayList()); }
            set { _lstExclusSej = value; }
        }

        public void Traitement()
        {
            string[] tFichiers = { RHSFile, LegFile, AnoFile, RHAFile, TraFile, SHAFile };
            string[] tNoms = { "RHS", "LEG", "ANO", "RHA", "TRA", "SHA" };
            for (int i = 0; i < tFichiers.Length; i++)
            {
                if (string.IsNullOrEmpty(tFichiers[i]) || !File.Exists(tFichiers[i]))
                    throw new FileNotFoundException("Fichier " + tNoms[i] + " non reconnu !", tFichiers[i]);
            }

            string sSuffixe = Finess + "_" + Year + "_" + Period + ".log";
            sNomLogG = sNomLogG + @"\LOG_GENE_CTLSEQ_" + sSuffixe;
            sNomLogD = sNomLogD + @"\LOG_DET_CTLSEQ_" + sSuffixe;
            using (StreamWriter swLogG = new StreamWriter(sNomLogG, false, Encoding.Default))
            {
                swLogG.WriteLine("Contrôle de séquence : FINESS {0}, année {1}, période {2}", Finess, Year, Period);
                swLogG.WriteLine("Date et heure : {0}", DateTime.Now);
                for (int i = 0; i < tFichiers.Length; i++)
                    swLogG.WriteLine("Lignes lues {0} : {1}", tNoms[i], File.ReadAllLines(tFichiers[i], Encoding.Default).Length);
                swLogG.WriteLine("Administratifs exclus : {0}", LstExclusAdmin.Count);
                swLogG.WriteLine("Séjours exclus : {0}", LstExclusSej.Count);
            }
            using (StreamWriter swLogD = new StreamWriter(sNomLogD, false, Encoding.Default))
            {
                foreach (object oAdmin in LstExclusAdmin)
                    swLogD.WriteLine("Administratif exclu : {0}", oAdmin);
                foreach (object oSej in LstExclusSej)
                    swLogD.WriteLine("Séjour exclu : {0}", oSej);
            }
        }

        public void Dispose()
        {
            _lstExclusAdmin = null;
            _lstExclusSej = null;
        }
    }
}
