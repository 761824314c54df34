// Stand-in for UtilPOP.ControlIntegrite (real): a CRC32 of the contents of the files, in the order given.
using System.IO;

namespace UtilPOP
{
    public static class ControlIntegrite
    {
        /// <summary>
        /// Calcule la version (8 caractères hexa) sur le contenu des fichiers ; un fichier absent est ignoré.
        /// </summary>
        public static string CalculVersion(string[] sTbFichiers)
        {
            System.IO.Hashing.Crc32 oCrc = new System.IO.Hashing.Crc32();
            foreach (string sFichier in sTbFichiers)
            {
                if (File.Exists(sFichier))
                    oCrc.Append(File.ReadAllBytes(sFichier));
            }
            return oCrc.GetCurrentHashAsUInt32().ToString("X8");
        }
    }
}
