using traitement.format;

namespace QUATEVIA.API.PP.SSR.CONTROLECOMP
{
    /// <summary>
    /// Ligne du fichier TRA du générateur : numéro de séquence du RHA (colonnes 0 à 6) puis numéro
    /// de séjour (colonnes 7 à 13). Un objet construit sans ligne porte les titres des colonnes :
    /// c'est l'en-tête du fichier de correction (OAnoSej.GenereCorrection).
    /// </summary>
    public class InfosTRA
    {
        public static int POS_NUM_SEQ_RHA = 0;
        public static int POS_NUM_SEJ = 7;
        public static int LG_NUM_SEQ_RHA = 7;

        public string sNumSeqRHA { get; set; }
        public string sNumSej { get; set; }

        public InfosTRA()
        {
            sNumSeqRHA = "NUM_RHA";
            sNumSej = "NUM_SEJ";
        }

        /// <summary>
        /// Renvoie null pour une ligne trop courte (ligne vide de fin de fichier par exemple).
        /// </summary>
        public static InfosTRA Parse(string sLigne)
        {
            if (sLigne.Length < POS_NUM_SEJ + OFmtRHS.LG_NUM_SEJ)
                return null;
            InfosTRA oTRA = new InfosTRA();
            oTRA.sNumSeqRHA = sLigne.Substring(POS_NUM_SEQ_RHA, LG_NUM_SEQ_RHA).Trim();
            oTRA.sNumSej = sLigne.Substring(POS_NUM_SEJ, OFmtRHS.LG_NUM_SEJ).Trim();
            return oTRA;
        }

        public override string ToString()
        {
            return sNumSeqRHA + ";" + sNumSej;
        }
    }
}
