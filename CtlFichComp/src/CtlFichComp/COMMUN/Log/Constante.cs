/*
 * Holds the composite-format strings for the general and detailed control logs. These are fixed
 * title lines, counters with one {0} placeholder, and a semicolon-separated detail record. Each
 * sLOG_ERR_ counter has an sErr_ label with the same suffix in SSR_FICHCOMPCodesErreurs, in the
 * same order.
 */
namespace CtlFichComp.COMMUN.Log
{
    /// <summary>
    /// Formats des lignes des logs général et détaillé.
    /// </summary>
    public static class Constante
    {
        /// <summary>
        /// Title lines have no placeholder and can be written as they are.
        /// </summary>
        public const string sLOG_HEADER = "****************  CONTROLE DES FICHIERS COMPLEMENTAIRES  ****************";
        public const string sLOG_NOM_TYPFICHIER = "Fichier contrôlé : {0}";
        public const string sLOG_DATE = "Date et heure : {0}";
        public const string sLOG_VERSIONCTL = "Version du module de contrôle : {0}";
        public const string sLOG_TITRECONTRLOG = "=====================  RESULTAT DU CONTROLE  =====================";
        public const string sLOG_NBLIGNESDAHA = "Nombre de lignes lues : {0}";
        public const string sLOG_NBLIGNESERR = "Nombre d'erreurs (lignes écartées comprises) : {0}";
        public const string sLOG_TITREDETAILLE = "Détail par type d'erreur (lignes concernées dans le log détaillé) :";
        /// <summary>
        /// Per-error counters are indented three spaces under the detail title.
        /// </summary>
        public const string sLOG_ERR_NONID = "   Lignes non identifiées (moins de 54 caractères) : {0}";
        /// <summary>
        /// Continuation line with six spaces of indent and no placeholder, for the
        /// unidentified-lines counter just above.
        /// </summary>
        public const string sLOG_ERR_NONID_ERRDETAIL = "      ces lignes ne figurent pas dans le log détaillé";
        public const string sLOG_ERR_L1FINESS = "   Numéro FINESS incohérent : {0}";
        public const string sLOG_ERR_L1PERIODE = "   Période incohérente avec la date comptable : {0}";
        public const string sLOG_ERR_L1ANNEE = "   Date comptable incohérente ou absente : {0}";
        public const string sLOG_ERR_L1DEFINTYP = "   Type de prestation incohérent ou non renseigné : {0}";
        public const string sLOG_ERR_L1NOMBREENTREES = "   Nombre ou prix négatif, ligne écartée : {0}";
        public const string sLOG_ERR_L1ENTREE = "   Date comptable hors séjour : {0}";
        public const string sLOG_ERR_L1DEFTARN2 = "   Longueur de ligne incorrecte, ligne écartée : {0}";
        public const string sLOG_ERR_L1DEFTARN3 = "   Numéro administratif exclu, ligne écartée : {0}";
        public const string sLOG_ERR_L2NUMADMINPRESENT = "   Aucune semaine PMSI du séjour ne correspond : {0}";
        public const string sLOG_ERR_L2CODEUCD = "   Code UCD absent du référentiel : {0}";
        /// <summary>FINESS, période, année, numéro administratif, code UCD, numéro de ligne, nombre d'erreurs ; suivis des libellés.</summary>
        public const string sLOG_DETAIL_FINESS_PERIODE_ANNEE_NDA_UCD_NUMLIGNE_NBERR_DETAIL = "{0};{1};{2};{3};{4};{5};{6}";
        /// <summary>
        /// Standard numeric format that pads to ten digits, so 42 gives 0000000042.
        /// </summary>
        public const string sLOG_DETAIL_NUMLIGNE_FORMAT = "D10";
        /// <summary>
        /// Each piece adds one field with a leading semicolon, so two error labels appended to a
        /// detail record give "…;A;B".
        /// </summary>
        public const string sLOG_DETAIL_CODEERR = ";{0}";
    }
}
