/*
 * Holds one error record about a UM: the object at fault, a code, a label, the offending value and
 * a type. The short constructor maps a type key through a small table and leaves every other field
 * empty with a fresh UM. The full constructor stores all values as given and bypasses that table.
 */
using System.Collections;

namespace traitement.format
{
    public class ErrUM
    {
        #region Variables Privées
        /// <summary>
        /// Maps a type key to the stored type label; each constructor rebuilds it, but only the
        /// short constructor reads it.
        /// </summary>
        private Hashtable htypeErreur;
        private UM _ObjetErr;
        private string _CodeErr;
        private string _LibelleErr;
        private string _ValeurErr;
        private string _TypeErr;
        #endregion
        #region Variables Publiques
        public UM ObjetErr
        {
            get { return _ObjetErr; }
            set { _ObjetErr = value; }
        }

        public string CodeErr
        {
            get { return _CodeErr; }
            set { _CodeErr = value; }
        }

        public string LibelleErr
        {
            get { return _LibelleErr; }
            set { _LibelleErr = value; }
        }

        public string ValeurErr
        {
            get { return _ValeurErr; }
            set { _ValeurErr = value; }
        }

        public string TypeErr
        {
            get { return _TypeErr; }
            set { _TypeErr = value; }
        }
        #endregion

        #region Constructeurs
        public ErrUM(string _sTypeErr)
        {
            htypeErreur = new Hashtable();
            htypeErreur["UM"] = "nondefini";
            htypeErreur["ENTETE"] = "entete";

            ObjetErr = new UM();
            CodeErr = string.Empty;
            LibelleErr = string.Empty;
            ValeurErr = string.Empty;
            // For example, "ENTETE" gives "entete", while any key other than "UM" or "ENTETE"
            // yields null and ToString throws NullReferenceException.
            TypeErr = htypeErreur[_sTypeErr].ToString();
        }

        public ErrUM(UM UMErr, string _CodeErr, string _LibErr, string _ValErr, string _sTypeErr)
        {
            htypeErreur = new Hashtable();
            htypeErreur["UM"] = "nondefini";
            htypeErreur["ENTETE"] = "entete";

            // The given UM is stored as passed, not replaced by a new one.
            ObjetErr = UMErr;
            CodeErr = _CodeErr;
            LibelleErr = _LibErr;
            ValeurErr = _ValErr;
            // The callers pass the level ("0", "1") that OCtrlUM's log counts.
            TypeErr = _sTypeErr;
        }
        #endregion
    }
}
