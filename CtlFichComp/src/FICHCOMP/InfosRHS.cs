using System;
using QUATEVIA.API.PP.COMMUN.CtlFichComp;

namespace QUATEVIA.API.PP.SSR.FICHCOMP
{
    /// <summary>
    /// Ligne du fichier RHS normalisé et trié : les positions du RHS (traitement.format.OFmtRHS)
    /// décalées du bloc de groupage de 13 caractères placé en tête de chaque ligne.
    /// </summary>
    public class InfosRHS
    {
        private const int DEC = 13;
        private static int _iCompteur;

        public int Ligne;
        public string sNumSej;
        public DateTime dDateNaissance;
        public string sSexe;
        public DateTime dDateEntSej;
        public DateTime dDateSorSej;
        public string sTypeHospit;
        public DateTime dDateEntUm;
        public DateTime dDateSorUm;
        public int iNumSem;
        public string sAnneeSem;

        /// <summary>
        /// Remet à zéro le compteur de lignes avant la lecture d'un fichier.
        /// </summary>
        public static void Init()
        {
            _iCompteur = 0;
        }

        /// <summary>
        /// Lit une ligne et lui donne son rang dans le fichier ; null pour une ligne trop courte (le rang est compté).
        /// </summary>
        public static InfosRHS Parse(string sLigne)
        {
            _iCompteur++;
            if (sLigne.Length < DEC + 108)
                return null;
            return new InfosRHS
            {
                Ligne = _iCompteur,
                sNumSej = sLigne.Substring(DEC + 12, 7).Trim(),
                dDateNaissance = Utils.Parse2DateTimeOrDefault(sLigne.Substring(DEC + 39, 8), Utils.DATE_DEB_DEFAUT),
                sSexe = sLigne.Substring(DEC + 47, 1),
                dDateEntSej = Utils.Parse2DateTimeOrDefault(sLigne.Substring(DEC + 51, 8), Utils.DATE_DEB_DEFAUT),
                dDateSorSej = Utils.Parse2DateTimeOrDefault(sLigne.Substring(DEC + 59, 8), Utils.DATE_FIN_DEFAUT),
                sTypeHospit = sLigne.Substring(DEC + 81, 1),
                dDateEntUm = Utils.Parse2DateTimeOrDefault(sLigne.Substring(DEC + 82, 8), Utils.DATE_DEB_DEFAUT),
                dDateSorUm = Utils.Parse2DateTimeOrDefault(sLigne.Substring(DEC + 92, 8), Utils.DATE_FIN_DEFAUT),
                iNumSem = Utils.SafeConvert<int>(sLigne.Substring(DEC + 102, 2), 0),
                sAnneeSem = sLigne.Substring(DEC + 104, 4)
            };
        }
    }
}
