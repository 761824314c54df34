using QUATEVIA.API.PP.COMMUN.CtlFichComp;

namespace QUATEVIA.API.PP.SSR.FICHCOMP
{
    /// <summary>
    /// Ligne du fichier MED de travail : FINESS (0,9), type de prestation (9,2), numéro administratif (11,20),
    /// date comptable JJMMAAAA (31,8), code UCD (39,15), nombre (54,10), prix d'achat (64,10), numéro de ligne (74,10).
    /// </summary>
    public class InfosFichComp
    {
        public string sFiness;
        public string sTypePrest;
        public string sNumAdmin;
        public System.DateTime dDateAdmin;
        public string sCodeUCD;
        public int iNb;
        public int iPrixAchat;
        public int iNumLigne;

        /// <summary>
        /// Lit une ligne numérotée (84 caractères) ; null pour une ligne plus courte.
        /// </summary>
        public static InfosFichComp Parse(string sLigne)
        {
            if (sLigne.Length < 84)
                return null;
            return new InfosFichComp
            {
                sFiness = sLigne.Substring(0, 9),
                sTypePrest = sLigne.Substring(9, 2),
                sNumAdmin = sLigne.Substring(11, 20).Trim(),
                dDateAdmin = Utils.Parse2DateTimeOrDefault(sLigne.Substring(31, 8), Utils.DATE_FIN_DEFAUT),
                sCodeUCD = sLigne.Substring(39, 15).Trim(),
                iNb = Utils.SafeConvert<int>(sLigne.Substring(54, 10).Trim(), 0),
                iPrixAchat = Utils.SafeConvert<int>(sLigne.Substring(64, 10).Trim(), 0),
                iNumLigne = int.Parse(sLigne.Substring(74, 10))
            };
        }
    }
}
