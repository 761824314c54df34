/*
 * Holds the error labels that CtlFichComp uses for the lines it checks. OLstErrFichComp lists all
 * ten of them in the same order as the sLOG_ERR_ counters in Constante, from FINESS to UCD code.
 */
using System.Collections.Generic;

namespace QUATEVIA.API.PP.SSR.CtlFichComp
{
    /// <summary>
    /// Libellés des erreurs posées par CtlFichComp, repris du log général.
    /// </summary>
    public static class SSR_FICHCOMPCodesErreurs
    {
        /// <summary>
        /// Most labels carry an ERREUR N° number, but the three for lines set apart from the totals
        /// (NOMBREENTREES, DEFTARN2, DEFTARN3) have none.
        /// </summary>
        public const string sErr_L1FINESS = "ERREUR N°004 : NUMERO FINESS INCOHERENT";
        public const string sErr_L1PERIODE = "ERREUR N°009 : PERIODE INCOHERENTE VS DATE COMPTABLE";
        public const string sErr_L1ANNEE = "ERREUR N°008 : DATE COMPTABLE INCOHERENTE OU ABSENTE";
        public const string sErr_L1DEFINTYP = "ERREUR N°006 : TYPE INCOHERENT OU NON RENSEIGNE";
        public const string sErr_L1NOMBREENTREES = "Le nombre contient un caractère non numérique. Ligne écartée de la totalisation";
        /// <summary>
        /// The trailing space here and in sErr_L2CODEUCD belongs to the text, so an exact
        /// comparison with either label must keep it.
        /// </summary>
        public const string sErr_L1ENTREE = "ERREUR N°003 : DATE COMPTABLE HORS SEJOUR ";
        public const string sErr_L1DEFTARN2 = "Nombre d'espaces supérieur à 10. Ligne écartée de la totalisation";
        public const string sErr_L1DEFTARN3 = "Ligne écartée de la totalisation admin";
        public const string sErr_L2NUMADMINPRESENT = "ERREUR N°001 : NUMERO DE SEMAINE INVALIDE ( ≠ MOIS DE -> A )";
        public const string sErr_L2CODEUCD = "ERREUR N°007 : REFERENCE ABSENTE ";

        /// <summary>
        /// Erreurs comptées dans le log général.
        /// </summary>
        public static readonly List<string> OLstErrFichComp = new List<string> { sErr_L1FINESS, sErr_L1PERIODE, sErr_L1ANNEE, sErr_L1DEFINTYP,
            sErr_L1NOMBREENTREES, sErr_L1ENTREE, sErr_L1DEFTARN2, sErr_L1DEFTARN3, sErr_L2NUMADMINPRESENT, sErr_L2CODEUCD };
    }
}
