/*
 * Describes the fixed-width layout of an RHS line as zero-based column positions and lengths, and
 * reads a line's version field to find its format. Typage sets the group format label and the
 * column offset that shifts the fields that follow. Until Typage runs, iOffGrp is 0 and sFmtGp is
 * "GP12;".
 */
namespace traitement.format
{
    public class OFmtRHS
    {
        /// <summary>
        /// Positions are Substring start indices paired with the LG_ lengths; for example
        /// POS_NUM_SEJ 12 with LG_NUM_SEJ 7 covers characters 12 to 18 of the line.
        /// </summary>
        public static int POS_NO_FINESS = 0;
        public static int POS_VER_FMT = 9;
        public static int POS_NUM_SEJ = 12;
        public static int POS_NUM_ADMIN = 19;
        public static int POS_DATE_ENT = 51;
        public static int POS_DATE_SOR = 59;
        public static int POS_DATE_ENT_UM = 82;
        public static int POS_DATE_SOR_UM = 92;
        public static int POS_NUM_SEM = 102;
        public static int POS_JOUR_PRES = 108;
        public static int POS_TYPE_ACTIVITE = 81;
        public static int POS_MODE_SORTIE = 100;
        public static int POS_DESTINATION = 101;
        public static int LG_NUM_SEJ = 7;
        public static int LG_NUM_ADMIN = 20;
        public static int LG_NO_FINESS = 9;
        public static int LG_INFO_GRP = 13;
        public static int LG_VER_FMT = 3;
        public static int LG_VER_GRP = 14;
        public static int LG_JOUR_PRES = 7;
        public static int LG_DATE = 8;
        public static int LG_NUM_SEM = 6;
        public static int LG_TYPE_ACTIVITE = 1;
        public static int LG_MODE_SORTIE = 1;
        public static int LG_DESTINATION = 1;

        /// <summary>
        /// After Typage this is either 0 or LG_INFO_GRP (13).
        /// </summary>
        public int iOffGrp;
        public string sFmtNgp;
        public string sFmtGp;

        public OFmtRHS()
        {
            sFmtNgp = "NGP*";
            sFmtGp = "GP12;";
        }

        /// <summary>
        /// Sets iOffGrp and sFmtGp from the format version field, read over LG_VER_GRP characters so
        /// that it can hold "RHSPMSI;1.4.04". A line shorter than POS_VER_FMT + 1 + LG_VER_GRP (24)
        /// characters makes Substring throw.
        /// </summary>
        public void Typage(string sLig)
        {
            string sVerFmtCour = sLig.Substring( POS_VER_FMT, LG_VER_GRP).ToUpper();
            string sVerFmtDecale = sLig.Substring(POS_VER_FMT + 1, LG_VER_GRP).ToUpper();
            // For a line whose 14 characters from index 9 are "RHSPMSI;1.4.04", sFmtGp becomes
            // "ERHS14KHL"; any other text starting with "RHSPMSI;1.4" gives "GP12;".
            if (sVerFmtCour.StartsWith("RHSPMSI;1.4"))
            {
                if (sVerFmtCour.EndsWith("1.4.04"))
                {
                    sFmtGp = "ERHS14KHL";
                }
                else
                {
                    sFmtGp = "GP12;";
                }

                iOffGrp = 0;                
                return;
            }


            // A marker that starts one column later gives a 13-character offset. In this branch
            // and in the fallback below, sFmtGp keeps the value it had before the call.
            if (sVerFmtDecale.StartsWith("RHSPMSI"))
            {
                iOffGrp = LG_INFO_GRP;
                return;
            }

            iOffGrp = 0;
        }
    }
}
