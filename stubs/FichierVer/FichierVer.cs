// Stand-in for Quatevia.Common.ePmsiInfo.FichierVer (real): writes the signatures, the version and the added
// lines as "KEY=value" lines.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Quatevia.Common.ePmsiInfo
{
    public class FichierVer
    {
        private List<string> _lstLignes = new List<string>();

        public FichierVer(string sSignature, string sSignatureCNAM, string sVersion)
        {
            AjouterLigne("SIGNATURE", sSignature);
            AjouterLigne("SIGNATURE_CNAM", sSignatureCNAM);
            AjouterLigne("VERSION", sVersion);
        }

        public void AjouterLigne(string sCle, string sValeur)
        {
            _lstLignes.Add(sCle + "=" + sValeur);
        }

        public void Generer(FileInfo oFichier)
        {
            File.WriteAllLines(oFichier.FullName, _lstLignes, Encoding.Default);
        }
    }
}
