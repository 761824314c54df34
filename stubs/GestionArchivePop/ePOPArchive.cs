// Stand-in for GestionArchivePop.ePOPArchive (real): a zip at ArchiveFilePath holding the added files and the
// data file DatafileName listing the archive properties; RepertoireTemporaire is left empty.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace GestionArchivePop
{
    public class ePOPArchive
    {
        private List<string> _lstFichiers = new List<string>();

        public string Annee { get; set; }
        public string Finess { get; set; }
        public string Periode { get; set; }
        public string ArchiveFilePath { get; set; }
        public string ApplicationCible { get; set; }
        public string ChampPMSI { get; set; }
        public string TypeArchive { get; set; }
        public string Statut { get; set; }
        public string ApplicationGeneratrice { get; set; }
        public string SignatureApplicationGeneratrice { get; set; }
        public string ArchiveID { get; set; }
        public string NbPartiesArchive { get; set; }
        public string NumeroArchive { get; set; }
        public string DatafileName { get; set; }
        public string RepertoireTemporaire { get; set; }

        public void ajoutFichier(string sFichier)
        {
            _lstFichiers.Add(sFichier);
        }

        public void razArchive()
        {
            _lstFichiers.Clear();
        }

        /// <summary>
        /// Écrit le fichier de données dans RepertoireTemporaire, construit le zip, puis retire le fichier de données.
        /// </summary>
        public void construitArchive()
        {
            string sFicData = RepertoireTemporaire + @"\" + DatafileName;
            StringBuilder sbData = new StringBuilder();
            sbData.AppendLine("Annee=" + Annee).AppendLine("Finess=" + Finess).AppendLine("Periode=" + Periode);
            sbData.AppendLine("ApplicationCible=" + ApplicationCible).AppendLine("ChampPMSI=" + ChampPMSI);
            sbData.AppendLine("TypeArchive=" + TypeArchive).AppendLine("Statut=" + Statut);
            sbData.AppendLine("ApplicationGeneratrice=" + ApplicationGeneratrice);
            sbData.AppendLine("SignatureApplicationGeneratrice=" + SignatureApplicationGeneratrice);
            sbData.AppendLine("ArchiveID=" + ArchiveID).AppendLine("NbPartiesArchive=" + NbPartiesArchive);
            sbData.AppendLine("NumeroArchive=" + NumeroArchive);
            File.WriteAllText(sFicData, sbData.ToString(), Encoding.Default);
            try
            {
                using (ZipArchive oZip = ZipFile.Open(ArchiveFilePath, ZipArchiveMode.Create))
                {
                    foreach (string sFichier in _lstFichiers)
                        oZip.CreateEntryFromFile(sFichier, new FileInfo(sFichier).Name);
                    oZip.CreateEntryFromFile(sFicData, DatafileName);
                }
            }
            finally
            {
                File.Delete(sFicData);
            }
        }
    }
}
