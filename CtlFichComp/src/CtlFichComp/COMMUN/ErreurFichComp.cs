/*
 * Holds one error record as public fields only (sNumAdmin, sCodeUCD, iNumLigne, sCode_Err), with
 * no behaviour or checks.
 */
namespace CtlFichComp.COMMUN
{
    /// <summary>
    /// Description résumée de ErreurFichComp.
    /// </summary>
    public class ErreurFichComp
    {
        #region Attributs

        public string sNumAdmin;
        public string sCodeUCD;
        /// <summary>
        /// Defaults to 0 until assigned, as the class has no constructor.
        /// </summary>
        public int iNumLigne;
        public string sCode_Err;

        #endregion Attributs
    }
}
