/*
 * Fills the inherited archive fields from a dotted parameter string, the configuration and two
 * signatures, then has the base class build the archive in a temporary folder under the workspace.
 * OConfCurr must be set before sNomExp or GenereExport is used, and sParametres before
 * GenereExport, since the archive path and its year, Finess and period fields come from them.
 */
using System;
using System.IO;

namespace exportation
{
    using static eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ;

    
    public class OExportation : GestionArchivePop.ePOPArchive
    {
        private configuration.OConfig _OConfCurr;

        private string SgnApp;
        private string SgnDAT;

        private string _sParametres;
        private string _sFiness;
        private string _sTrimestre;
        private string _sAnnee;

        public OExportation()
        {
            SgnApp = string.Empty;
            SgnDAT = string.Empty;
            _sParametres = string.Empty;
            _sFiness = string.Empty;
            _sTrimestre = string.Empty;
            _sAnnee = string.Empty;
        }

        public configuration.OConfig OConfCurr
        {
            get
            {
                return _OConfCurr;
            }
            set
            {
                // The field is cleared first, so a null value leaves it null and then throws.
                _OConfCurr = null;
                if (value != null)
                {
                    _OConfCurr = value;
                }
                else
                {
                    throw new Exception(/*Objet de configuration non spécifié.*/eF0YZf0gO(43692));
                }
            }
        }
        public string sParametres
        {
            set
            {
                // Null or empty input is ignored and the previous parse is kept. For "123.2008.4",
                // Finess is "123", year "2008" and quarter "4". Fewer than three segments throws
                // IndexOutOfRangeException.
                if (value!= null&& value != string.Empty)
                {
                    _sParametres = value;
                    string[] sTbParametres = _sParametres.Split('.');
                    _sFiness = sTbParametres[0];
                    _sTrimestre = sTbParametres[2];
                    _sAnnee = sTbParametres[1];
                }
            }
        }
        public string sNomExp
        {
            get
            {
                // Throws NullReferenceException if OConfCurr has not been set.
                return _OConfCurr.sDirExp + /*\*/eF0YZf0gO(43762) + _sParametres + /*.zip*/eF0YZf0gO(43768);
            }
        }
        public string sSgnAppli
        {
            get
            {
                return SgnApp;
            }
            set
            {
                SgnApp = value;
            }
        }
        public string sSgnDATIM
        {
            get
            {
                return SgnDAT;
            }
            set
            {
                SgnDAT = value;
            }
        }

        public void GenereExport()
        {
            //efface le zip deja present si il existe avant de reconstruire l'archive
            if (File.Exists(sNomExp))
            {
                // Removing the old archive first means a failed build leaves no stale archive
                // under the same name.
                File.Delete(sNomExp);
            }

            // Declared before the try so the finally block can test it even when a failure comes
            // before the assignment.
            string sDirTmp = string.Empty;
            
            try
            {
                Annee = _sAnnee;
                Finess = _sFiness;
                Periode = _sTrimestre;
                ArchiveFilePath = sNomExp;
                ApplicationCible = /*SSR*/eF0YZf0gO(43796);
                ChampPMSI = /*I*/eF0YZf0gO(43810);
                TypeArchive = /*PR*/eF0YZf0gO(43820);
                Statut = /*E*/eF0YZf0gO(43846);
                ApplicationGeneratrice = _OConfCurr.sAppli + /* du v*/eF0YZf0gO(43856) + _OConfCurr.sVersion;
                SignatureApplicationGeneratrice = sSgnAppli;
                ArchiveID = sSgnDATIM;
                NbPartiesArchive = /*1*/eF0YZf0gO(43862);
                NumeroArchive = /*1*/eF0YZf0gO(43868);
                DatafileName = /*dataarch*/eF0YZf0gO(43874);
                // The temporary folder sits under the workspace directory and is created on demand
                // before the base class is told to use it.
                sDirTmp = _OConfCurr.sDirWks + /*\arch.TMP*/eF0YZf0gO(43894);
                if (!Directory.Exists(sDirTmp))
                    Directory.CreateDirectory(sDirTmp);
                RepertoireTemporaire = sDirTmp;
                construitArchive();
            }
            catch (Exception ex)
            {
                // Any failure, including one from the base class's archive build, is rethrown with
                // the original exception kept as its inner exception.
                throw new commun.OException(/*Erreur lors de la construction de l'archive :*/eF0YZf0gO(43920) + Environment.NewLine + ex.Message, ex);
            }
            finally
            {
                // The non-recursive delete succeeds only if the folder is empty by this point;
                // otherwise it throws from inside finally.
                if (Directory.Exists(sDirTmp))
                    Directory.Delete(sDirTmp);
            }
        }
        public void AjoutExport(string sFichier)
        {
            ajoutFichier(sFichier);
        }

        public void Dispose()
        {
           
            // The signatures and the configuration are left as they are; only the parsed parameter
            // fields are cleared.
            _sTrimestre = null;
            _sParametres = null;
            _sFiness = null;
            _sAnnee = null;

        }
    }
}
