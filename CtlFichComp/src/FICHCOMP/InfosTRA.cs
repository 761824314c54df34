namespace QUATEVIA.API.PP.SSR.FICHCOMP
{
    /// <summary>
    /// Ligne du fichier TRA, une par ligne du RHS : numéro séquentiel du RHA (0,7), numéro de séjour (7,7)
    /// (comme QUATEVIA.API.PP.SSR.CONTROLECOMP.InfosTRA), numéro administratif (14,20), numéro séquentiel
    /// du RHS (34,3), rang de la ligne dans le RHS (37,10).
    /// </summary>
    public class InfosTRA
    {
        public string sNumSej;
        public string sNumAdmin;
        public string sNumSeqRHA;
        public int iNumSeqRHS;
        public int iNumLigne;

        /// <summary>
        /// Lit une ligne ; null pour une ligne plus courte que 47 caractères.
        /// </summary>
        public static InfosTRA Parse(string sLigne)
        {
            if (sLigne.Length < 47)
                return null;
            return new InfosTRA
            {
                sNumSeqRHA = sLigne.Substring(0, 7),
                sNumSej = sLigne.Substring(7, 7).Trim(),
                sNumAdmin = sLigne.Substring(14, 20).Trim(),
                iNumSeqRHS = int.Parse(sLigne.Substring(34, 3)),
                iNumLigne = int.Parse(sLigne.Substring(37, 10))
            };
        }
    }
}
