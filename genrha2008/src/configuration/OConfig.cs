/*
 * Resolves and prepares the folders and files an application uses: a read-only install folder
 * beside the executable, whose Config\Systeme subfolders must already exist, and a writable work
 * folder taken from stored settings or built under the user's Documents folder from the company
 * and application names. Each path property recomputes its path on every read and creates work
 * folders as needed. It throws OException when a required install item is absent, and some
 * properties also copy install files into the work folder. The constructor must fill the names and
 * the executable folder before any property is read, and the cleanup methods delete files and
 * subtrees through those same properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Quatevia.Commun.ParametrageRepertoire;
using System.Security.Principal;
using commun;

namespace configuration
{
    public class OConfig
    {
        /// <summary>
        /// These are path caches. Each getter overwrites its field on every read, so a field holds
        /// the last computed value rather than a fixed setting.
        /// </summary>
        private string DirDoc = string.Empty;
        private string DirApp = string.Empty;
        private string PathApp = string.Empty;
        private string DirSauv = string.Empty;
        private string DirExp = string.Empty;
        private string DirWks = string.Empty;
        private string DirCtl = string.Empty;
        private string DirMnf = string.Empty;
        private string FicDoc = string.Empty;
        private string FicBd = string.Empty;
        private string FicIni = string.Empty;
        private string FicUMSvg = string.Empty;
        private string FicUMSvgMnf = string.Empty;

        /// <summary>
        /// In each Dir/DirTmp pair, the first names the folder under the install directory and the
        /// second names its copy under the work folder.
        /// </summary>
        private string DirSys = string.Empty;
        private string DirFmt = string.Empty;
        private string DirTmpFmt = string.Empty;
        private string DirTab = string.Empty;
        private string DirTmpTab = string.Empty;
        private string DirRef = string.Empty;
        private string DirTmpRef = string.Empty;
        private string DirBd = string.Empty;
        private string DirLog = string.Empty;
        private string DirLogCopy = string.Empty;

        /// <summary>
        /// Set once by InitialiseInfoAssembly and read by the path builders to form folder and file
        /// names.
        /// </summary>
        private string _NumVersion=string.Empty;
        private string _NomAppli = string.Empty;
        private string _NomCompany = string.Empty;

        /// <summary>
        /// sExecutable is taken as a file path, and its containing folder becomes the install
        /// folder behind sPathApp and the Config paths. InitialiseInfoAssembly runs first because
        /// RemoveDirectoriesOldSite reads sDirApp, whose fallback path needs the company and
        /// application names.
        /// </summary>
        public OConfig(string sExecutable)
        {
            try
            {
                InitialiseInfoAssembly();
                //-------- Détermination du répertoire de l'application --------
                FileInfo fiExe = new FileInfo(sExecutable);
                PathApp = fiExe.DirectoryName;

                //-------- Détermination du répertoire documents --------
                DirectoryInfo diDoc = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                // The parent of the Documents folder is created only on Win32NT platforms when it
                // is absent. The DirectoryInfo objects are not kept.
                DirectoryInfo diParent = diDoc.Parent;
                string sDirParentFullName = diParent.FullName + @"\";
                OperatingSystem sysOperatingSystem = Environment.OSVersion;
                PlatformID platform = sysOperatingSystem.Platform;
                if (platform == PlatformID.Win32NT)
                {
                    if (!Directory.Exists(sDirParentFullName))      // Répertoire profile utilisateur existant
                        Directory.CreateDirectory(sDirParentFullName);
                }

                RemoveDirectoriesOldSite();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #region Accesseurs

        /// <summary>
        /// On every read the getter takes the RepertoireTravail setting rather than the field. If
        /// that folder does not exist, it is not recreated; the getter falls back to
        /// Documents\COMPANY\APPLI in upper case and creates that instead. For example, company abc
        /// and application demo give Documents\ABC\DEMO.
        /// </summary>
        public string sDirApp
        {
            get
            {
                DirApp = Quatevia.Commun.ParametrageRepertoire.Properties.Settings.Default.RepertoireTravail;
                if (!Directory.Exists(DirApp))
                {
                    DirApp = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + _NomCompany.ToUpper() + @"\" + _NomAppli.ToUpper();
                }
                if (!Directory.Exists(DirApp)) Directory.CreateDirectory(DirApp);
                return DirApp;
            }
            set
            {
                // A folder is stored only if VerifAuthorisationRep accepts it. The current DirSauv
                // field is saved alongside, so the work and backup paths are persisted together.
                if (ParamRepertoire.VerifAuthorisationRep(value))
                {
                    DirApp = value;
                    ParamRepertoire.SaveParamRepertoire(DirApp, DirSauv,null);
                }
                else
                {
                    throw new OException("Vous n'avez pas les droits d'accès en écriture sur le répertoire des fichiers de travail sélectionné");
                }
            }
        }
        public string sPathApp
        {
            get
            {
                if (!Directory.Exists(PathApp)) Directory.CreateDirectory(PathApp);
                return PathApp;
            }
        }
        /// <summary>
        /// Follows the same fallback rule as sDirApp, using the RepertoireSauvegarde setting and a
        /// FICHIERS_ENVOYES_ASIP subfolder of the work folder. On every read, if a
        /// FICHIERS_ENVOYES_ASIP folder exists beside the executable, its contents are copied into
        /// the backup folder, so reading this property does file I/O.
        /// </summary>
        public string sDirSauv
        {
            get
            {
                DirSauv = Quatevia.Commun.ParametrageRepertoire.Properties.Settings.Default.RepertoireSauvegarde;
                if (!Directory.Exists(DirSauv))
                {
                    DirSauv = sDirApp + @"\FICHIERS_ENVOYES_ASIP";
                }
                if (!Directory.Exists(DirSauv)) Directory.CreateDirectory(DirSauv);
                if (Directory.Exists(PathApp + @"\FICHIERS_ENVOYES_ASIP"))
                {
                    ParamRepertoire.CopierVersRepertoire(PathApp + @"\FICHIERS_ENVOYES_ASIP", DirSauv);
                }
                return DirSauv;
            }
            set
            {
                if (ParamRepertoire.VerifAuthorisationRep(value))
                {
                    // The copy runs before the field is replaced, so the source is the previous
                    // backup folder and the new folder receives its contents before both paths are
                    // saved.
                    ParamRepertoire.CopierVersRepertoire(DirSauv, value);
                    DirSauv = value;
                    ParamRepertoire.SaveParamRepertoire(DirApp, DirSauv,null);
                }
                else
                {
                    throw new OException("Vous n'avez pas les droits d'accès en écriture sur le répertoire des fichiers de sauvegarde sélectionné");
                }
            }
            
        }

        /// <summary>
        /// Unlike the other folder properties, this path ends with a backslash.
        /// </summary>
        public string sDirExp
        {
            get
            {
                DirExp = sDirApp + @"\DEMANDES\";
                if (!Directory.Exists(DirExp)) Directory.CreateDirectory(DirExp);
                return DirExp;
            }
        }

        public string sDirWks
        {
            get
            {
                DirWks = sDirApp + @"\RECUS";
                if (!Directory.Exists(DirWks)) Directory.CreateDirectory(DirWks);
                return DirWks;
            }
        }

        /// <summary>
        /// Only the SAUVEGARDE parent is created, so the returned Flux_Entrants folder may not
        /// exist. That is why RefreshDossiers tests it before deleting.
        /// </summary>
        public string sDirSauvIn
        {
            get
            {
                String sDir = sDirWks + @"\SAUVEGARDE";
                if (!Directory.Exists(sDir))
                {
                    Directory.CreateDirectory(sDirWks + @"\SAUVEGARDE");
                }
                return sDirWks + @"\SAUVEGARDE\Flux_Entrants";
            }
        }

        /// <summary>
        /// Mirrors sDirSauvIn for Flux_Sortants, and likewise creates only the parent.
        /// </summary>
        public string sDirSauvOut
        {
            get
            {
                string sDir = sDirWks + @"\SAUVEGARDE";
                if (!Directory.Exists(sDir))
                {
                    Directory.CreateDirectory(sDirWks + @"\SAUVEGARDE");
                }
                return sDirWks + @"\SAUVEGARDE\Flux_Sortants";
            }
        }
        public string sDirCtl
        {
            get
            {
                DirCtl = sDirWks + @"\CONTROLES";
                if (!Directory.Exists(DirCtl)) Directory.CreateDirectory(DirCtl);
                return DirCtl;
            }
        }

        public string sDirMnf
        {
            get
            {
                DirMnf = sDirWks + @"\MANIFESTE";
                if (!Directory.Exists(DirMnf)) Directory.CreateDirectory(DirMnf);
                return DirMnf;
            }
        }
        /// <summary>
        /// Built from the install folder, not the work folder, with a lower-cased name: application
        /// Demo gives Config\demo.doc. A missing file throws instead of being created.
        /// </summary>
        public string sFicDoc
        {
            get 
            { 
                FicDoc = sPathApp + @"\Config\" + _NomAppli.ToLower() + ".doc";
                if(!File.Exists(FicDoc)) 
                    throw new OException("Le fichier config\\" + _NomAppli.ToLower() + ".doc n'existe pas.");
                return FicDoc;
            }
        }
        /// <summary>
        /// Reading this first goes through sDirBd and sDirSys, so a missing Config\Systeme or Bd
        /// folder throws their message before the file is tested.
        /// </summary>
        public string sFicBd
        {
            get 
            { 
                FicBd = sDirBd + @"\" + _NomAppli.ToLower() + ".sqlite";

                if (!File.Exists(FicBd))
                    throw new OException("Le fichier de base de données n'est pas trouvé sous le chemin : " + FicBd);
 
                return FicBd;
            }
        }
        /// <summary>
        /// Lives under the work folder's Config, unlike sFicDoc. The path is returned without
        /// checking or creating the file or its folder.
        /// </summary>
        public string sFicIni
        {
            get 
            { 
                FicIni = sDirApp + @"\Config\" + _NomAppli.ToLower()+ ".ini";
                return FicIni;
            }
        }
        /// <summary>
        /// Both UMSavoir paths are returned unchecked, and the Logiciel folder is not created here.
        /// </summary>
        public string sFicUMSvg
        {
            get
            {
                FicUMSvg = sDirApp + @"\Logiciel\UMSavoir.xls";
                return FicUMSvg;
            }
        }
        public string sFicUMSvgMnf
        {
            get
            {
                FicUMSvgMnf = sDirApp + @"\Logiciel\UMSavoir2.xls";
                return FicUMSvgMnf;
            }
        }
        /// <summary>
        /// This install folder is required. sDirFmt, sDirRef and sDirBd build on it, so each of
        /// their reads repeats this check.
        /// </summary>
        public string sDirSys
        {
            get 
            { 
                DirSys = sPathApp + @"\Config\Systeme";
                if (!Directory.Exists(DirSys)) 
                    throw new OException("Le répertoire Config\\Systeme n'existe pas.");   
                return DirSys;
            }
        }
        /// <summary>
        /// Each read copies the install folder's .A8, .B5 and .C3 files into the matching
        /// work-folder folder, overwriting older copies, and returns that copy folder. Files
        /// present only in the copy are left. A missing source folder throws before the copy folder
        /// is created.
        /// </summary>
        public string sDirFmt
        {
            get {
                DirFmt = sDirSys + @"\Format";
                if (!Directory.Exists(DirFmt))
                    throw new OException("Le répertoire Config\\Systeme\\Format n'existe pas.");
                DirTmpFmt = sDirApp + @"\Config\Systeme\Format";
                if (!Directory.Exists(DirTmpFmt)) Directory.CreateDirectory(DirTmpFmt);
                // Copie de tous les fichiers .A8, .B5, C3 dans le repertoire temporaire
                List<string> lstFic = new List<string>();
                lstFic.AddRange(Directory.GetFiles(DirFmt, "*.A8"));
                lstFic.AddRange(Directory.GetFiles(DirFmt, "*.B5"));
                lstFic.AddRange(Directory.GetFiles(DirFmt, "*.C3"));
                foreach (string f in lstFic.ToArray())
                {
                    FileInfo fiFic = new FileInfo(f);
                    File.Copy(fiFic.FullName, DirTmpFmt + @"\" + fiFic.Name, true);
                }
                return DirTmpFmt; 
            }
        }
        /// <summary>
        /// Builds its source from sPathApp rather than sDirSys, so a missing Config\Systeme is
        /// reported with the Tables message. Matching files are copied with overwrite into the
        /// work-folder mirror, whose path is returned.
        /// </summary>
        public string sDirTab
        {
            get
            {
                DirTab = sPathApp + @"\Config\Systeme\Tables";
                if (!Directory.Exists(DirTab)) throw new OException("Le répertoire Config\\Systeme\\Tables n'existe pas.");
                DirTmpTab = sDirApp + @"\Config\Systeme\Tables";
                if (!Directory.Exists(DirTmpTab)) Directory.CreateDirectory(DirTmpTab);
                foreach (string f in Directory.GetFiles(DirTab, "*.*.??")) {
                    FileInfo fiFic = new FileInfo(f);
                    File.Copy(fiFic.FullName,DirTmpTab + @"\" + fiFic.Name,true);
                }
                return DirTmpTab;
            }
        }
        /// <summary>
        /// Copies files matching *.referentiel.* into the work-folder mirror, as sDirFmt does. The
        /// returned path is DirRef under the install folder, so the copies are only a side effect
        /// of the read.
        /// </summary>
        public string sDirRef
        {
            get
            {
                DirRef = sDirSys + @"\Referentiels";
                if (!Directory.Exists(DirRef)) throw new OException("Le répertoire Config\\Systeme\\Referentiels n'existe pas.");
                DirTmpRef = sDirApp + @"\Config\Systeme\Referentiels";
                if (!Directory.Exists(DirTmpRef)) Directory.CreateDirectory(DirTmpRef);

                // Copie de tous les fichiers référentiels dans le repertoire temporaire
                List<string> lstFic = new List<string>();
                lstFic.AddRange(Directory.GetFiles(DirRef, "*.referentiel.*"));
                foreach (string f in lstFic.ToArray())
                {
                    FileInfo fiFic = new FileInfo(f);
                    File.Copy(fiFic.FullName, DirTmpRef + @"\" + fiFic.Name, true);
                }

                return DirRef;
            }
        }
        /// <summary>
        /// Unlike the other Systeme subfolders, this one is only checked; nothing is copied to the
        /// work folder.
        /// </summary>
        public string sDirBd
        {
            get
            {
                DirBd = sDirSys + @"\Bd";
                if (!Directory.Exists(DirBd)) throw new OException("Le répertoire Config\\Systeme\\Bd n'existe pas.");
                return DirBd;
            }
        }
        public string sDirLog
        {
            get
            {
                DirLog = sDirApp + @"\Log";
                if (!Directory.Exists(DirLog)) Directory.CreateDirectory(DirLog);
                return DirLog;
            }
        }
        /// <summary>
        /// Uses the same fallback rule as sDirApp, with the RepertoireLog setting and a Log_Capture
        /// subfolder of the work folder.
        /// </summary>
        public string sDirLogCopy
        {
            get
            {
                DirLogCopy = Quatevia.Commun.ParametrageRepertoire.Properties.Settings.Default.RepertoireLog;
                if (!Directory.Exists(DirLogCopy))
                {
                    DirLogCopy = sDirApp + @"\Log_Capture";
                }
                if (!Directory.Exists(DirLogCopy)) Directory.CreateDirectory(DirLogCopy);
                return DirLogCopy;
            }
            set
            {
                if (ParamRepertoire.VerifAuthorisationRep(value))
                {
                    DirLogCopy = value;
                    // Null is passed for the work and backup paths, so only the new log folder is
                    // handed over.
                    ParamRepertoire.SaveParamRepertoire(null, null, DirLogCopy);
                }
                else
                {
                    throw new OException("Vous n'avez pas les droits d'accès en écriture sur le répertoire des fichiers de log sélectionné");
                }
            }
        }
        /// <summary>
        /// These values come straight from InitialiseInfoAssembly. The version and application name
        /// are null when their app-settings keys are absent.
        /// </summary>
        public string sVersion { get { return _NumVersion; } }

        public string sAppli { get { return _NomAppli; } }

        public string sNomCompany { get { return _NomCompany; }}
        #endregion

        /// <summary>
        /// Deletes the *.log* files in Log and every top-level file in DEMANDES, then removes the
        /// Flux_Entrants and Flux_Sortants trees. Each property read re-resolves settings and may
        /// create folders first. A deletion error inside VigerEfface shows a warning instead of
        /// throwing.
        /// </summary>
        public void RefreshDossiers()
        {
            VigerEfface(sDirLog,"*.log*");
            VigerEfface(sDirExp,"*.*");
            if(Directory.Exists(sDirSauvIn)) Directory.Delete(sDirSauvIn,true);
            if(Directory.Exists(sDirSauvOut)) Directory.Delete(sDirSauvOut, true);
        }

        /// <summary>
        /// Removes two named subfolders of the work folder with all their contents. It runs for
        /// every new instance because the constructor calls it.
        /// </summary>
        private void RemoveDirectoriesOldSite()
        {
            if(Directory.Exists(sDirApp + "\\Carlis"))
            {
                Directory.Delete(sDirApp + "\\Carlis", true);
            }
            if (Directory.Exists(sDirApp + "\\Flux Not Traites"))
            {
                Directory.Delete(sDirApp + "\\Flux Not Traites", true);
            }
        }

        /// <summary>
        /// Clears the top-level files of CONTROLES, RECUS and MANIFESTE and removes the
        /// Flux_Sortants tree. Unlike RefreshDossiers, it keeps Flux_Entrants. The subfolders of
        /// RECUS survive because VigerEfface does not recurse.
        /// </summary>
        public void DeleteDossiers()
        {
            VigerEfface(sDirCtl,"*.*");
            VigerEfface(sDirWks,"*.*");
            VigerEfface(sDirMnf, "*.*");
            if(Directory.Exists(sDirSauvOut)) Directory.Delete(sDirSauvOut, true);
        }

        /// <summary>
        /// The effect lies in the getters: sDirSys, sDirFmt, sDirTab and sDirRef throw OException
        /// when an install folder is missing. The last three also refresh the work-folder copies.
        /// </summary>
        public void VerifDossiers()
        {
            DirectoryInfo diSys = new DirectoryInfo(sDirSys);
            DirectoryInfo diFmt = new DirectoryInfo(sDirFmt);
            DirectoryInfo diTab = new DirectoryInfo(sDirTab);
            DirectoryInfo diRef = new DirectoryInfo(sDirRef);
        }
        #region Methodes Prives
        /// <summary>
        /// Deletes the top-level files of sDir that match the pattern. The listing runs outside the
        /// try, so a missing folder throws. A deletion failure stops the loop at that file and
        /// shows a warning naming the folder, leaving the later files in place.
        /// </summary>
        private void VigerEfface(string sDir, string sFicEffacer)
        {
            DirectoryInfo di = new DirectoryInfo(sDir);
            FileInfo[] fiFichiers = di.GetFiles(sFicEffacer);
            try
            {
                foreach (FileInfo f in fiFichiers)
                {                    
                    f.Delete();
                }
            }
            catch
            {
                MessageBox.Show("Erreur au niveau de la suppression des fichiers du répertoire : " + di.Name, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);	
            }
        }
        /// <summary>
        /// Works like VigerEfface but keeps files whose name ends with sDelKeep. For example,
        /// pattern *.xml with sDelKeep _ok.xml deletes a.xml and keeps b_ok.xml.
        /// </summary>
        private void EffaceSaufSuffixe(string sDir, string sFicEffacer,string sDelKeep)
        {
            DirectoryInfo di = new DirectoryInfo(sDir);
            FileInfo[] fiFichiers = di.GetFiles(sFicEffacer);
            try
            {
                foreach (FileInfo f in fiFichiers)
                {
                    if (!f.Name.EndsWith(sDelKeep))
                    {
                        f.Delete();
                    }
                }
            }
            catch
            {
                MessageBox.Show("Erreur au niveau de la suppression des fichiers du répertoire : " + di.Name, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
        #region Methodes Prives
        /// <summary>
        /// The company name comes from the first AssemblyCompanyAttribute of the assembly holding
        /// this class, and stays empty when there is none. NomAppli and VersionNumber come from app
        /// settings, where a missing key gives null without throwing. The catch therefore does not
        /// report it, and later ToUpper or ToLower calls on the name fail instead.
        /// </summary>
        private void InitialiseInfoAssembly()
        {
            try
            {
                Object[] Company = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false);
                if (Company.Length > 0)
                {
                    System.Reflection.AssemblyCompanyAttribute AssembCompany = ((System.Reflection.AssemblyCompanyAttribute)Company[0]);
                    if (AssembCompany.Company != String.Empty)
                    {
                        _NomCompany = AssembCompany.Company;
                    }
                }

                _NomAppli = System.Configuration.ConfigurationSettings.AppSettings["NomAppli"];
                _NumVersion = System.Configuration.ConfigurationSettings.AppSettings["VersionNumber"];

            }
            catch
            {
                throw new OException("La configuration de l'application est incomplete. Veuillez contacter l'administrateur.");
            }
        }
        #endregion

        /// <summary>
        /// Clears only the cached path strings; nothing on disk or in settings changes. Because
        /// every getter recomputes its value, the object still works afterward. The names, version,
        /// PathApp and DirTmp fields are not cleared.
        /// </summary>
        public void Dispose()
        {
            DirApp = null;
            DirSys = null;
            DirWks = null;
            DirMnf = null;
            DirDoc = null;
            FicDoc = null;
            DirLog = null;
            DirLogCopy = null;
            DirExp = null;
            DirSauv = null;
            DirCtl = null;
            DirBd = null;
            DirFmt = null;
            DirRef = null;
            DirTab = null;
            FicBd = null;
            FicIni = null;
        }
    }
}
