namespace sauvegarde
{
    using System.IO;
    using QUATEVIA.API.PP.Commun.Utils;
    using configuration;
    using System;

    /// <summary>
    /// Permet de créer la sauvegarde
    /// </summary>
    public class OSauvegarde : QuateviaZipNetLib
    {
        /// <summary>
        /// Fichier SIGDATIM normal
        /// </summary>
        private string SIGDATIM;

        /// <summary>
        /// Fichier SIGCNAM normal
        /// </summary>
        private string SIGCNAM;

        /// <summary>
        /// Date au format ddMMyyyyHHmmss
        /// </summary>
        private string _sDateTt;

        /// <summary>
        /// Paramètres
        /// </summary>
        private OConfig _OConfCurr;
                
        /// <summary>
        /// Paramètres
        /// </summary>
        private string _sParametres;

        /// <summary>
        /// Finess
        /// </summary>
        private string _sFiness;

        /// <summary>
        /// Numéro du trimestre
        /// </summary>
        private string _sTrimestre;

        /// <summary>
        /// Année des dates considérées
        /// </summary>
        private string _sAnnee;

        /// <summary>
        /// Nombre de séjours en erreur dans le format
        /// </summary>
        private long _nb_errformat;

        /// <summary>
        /// Nombre de séjours hors période
        /// </summary>
        private long _nb_horsperiode;

        /// <summary>
        /// CONSTRUCTEUR
        /// </summary>
        public OSauvegarde()
        {
            SIGDATIM = string.Empty;
            SIGCNAM  = string.Empty;
            _sDateTt = string.Empty;
            _sParametres = string.Empty;
            _sFiness     = string.Empty;
            _sTrimestre  = string.Empty;
            _sAnnee      = string.Empty;                
            // The timestamp is taken here and taken again each time sParametres is set. The two
            // zip names and the signature version built afterwards then share one stamp.
            _sDateTt = DonneDate();
        }
        #region PROPRIETES

        /// <summary>
        /// Configuration 
        /// </summary>
        public OConfig OConfCurr
        {
            get
            {
                return this._OConfCurr;
            }

            set
            {
                // The field is cleared first, so a rejected null assignment leaves it null rather
                // than keeping the old config.
                _OConfCurr = null;
                if (value != null)
                {
                    _OConfCurr = value;
                }
                else
                {
                    throw new Exception("Problème avec l'instance de la config");
                }
            }
        }

        /// <summary>
        /// Paramètres.. Ex => 310780336.12.1
        /// </summary>
        public string sParametres
        {
            set
            {
                // The stamp is refreshed even when the value is null or empty, and the previous
                // parameters are kept in that case.
                _sDateTt = DonneDate();
                if (value != null && value != string.Empty)
                {
                    _sParametres = value;
                    // Expects "finess.year.trimester". For example, "310780336.12.1" gives finess
                    // 310780336, year 12 and trimester 1. Fewer than three parts throw
                    // IndexOutOfRangeException.
                    string[] sTemp = _sParametres.Split('.');
                    _sFiness    = sTemp[0];
                    _sTrimestre = sTemp[2];
                    _sAnnee     = sTemp[1];
                }
            }
        }

        /// <summary>
        /// Renvoie le chemin complet du fichier FichierSauvOut\SIGDATIM.txt
        /// </summary>
        public string sFicSIGDATIM
        {
            get
            {
                // OConfCurr must have been set first, or this throws NullReferenceException.
                return _OConfCurr.sDirSauvOut + @"\SIGDATIM.txt";
            }
        }

        /// <summary>
        /// Nom du fichier SIGDATIM
        /// </summary>
        public string sSngDATIM
        {
            get
            {
                return this.SIGDATIM;
            }

            set
            {
                this.SIGDATIM = value;
            }
        }

        /// <summary>
        /// Nom du fichier SIGCNAM
        /// </summary>
        public string sSngCNAM
        {
            get
            {
                return this.SIGCNAM;
            }

            set 
            {
                this.SIGCNAM = value;
            }
        }

        /// <summary>
        /// Sauvegarde du fichier RHS
        /// </summary>
        private string pSFicSauvIn
        {
            get
            {
                // Gives CopyIn_<parametres>_<ddMMyyyyHHmmss>.zip. The stamp has one-second
                // resolution, so two runs with the same parameters in the same second produce the
                // same name.
                return _OConfCurr.sDirSauv + @"\CopyIn_" + _sParametres + @"_" + _sDateTt + @".zip";
            }
        }

        /// <summary>
        /// Génération des fichiers SIGDATIM
        /// </summary>
        private string pSFicSauvOut
        {
            get
            {
                return _OConfCurr.sDirSauv + @"\CopyOut_" + _sParametres + @"_" + _sDateTt + @".zip";
            }
        }

        /// <summary>
        /// Version du fichier SIGDATIM
        /// </summary>
        private string pSSngVersion
        {
            get
            {
                // For example, parameters "310780336.12.1" give "310780336.12.1.<ddMMyyyyHHmmss>".
                return _sParametres + @"." + _sDateTt;
            }
        }

        /// <summary>
        /// Compteur de séjours en erreur dans le format
        /// </summary>
        public long NB_RHS_ERRFORMAT
        {
            set 
            {
                _nb_errformat = value;
            }
        }

        /// <summary>
        /// Compteur de séjours hors période
        /// </summary>
        public long NB_RHS_HORSPERIODE
        {
            set 
            {
                _nb_horsperiode = value;
            }
        }
        #endregion

        #region METHODES

        /// <summary>
        /// Renvoie la date et l'heure courantes
        /// </summary>
        private string DonneDate()
        {
            char[] sep;
            sep = new char[2] {'/', ':'};            
            string[] sTemp;
            DateTime OCurr = DateTime.Now;
            // Day, month and year come from the formatted date; hours, minutes and seconds are
            // padded to two digits, giving 14 characters in all.
            sTemp     = OCurr.Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).Split(sep);

            // Date au format ddMMyyyyHHmmss
            string sDateNow = sTemp[0].PadLeft(2, '0') + 
                              sTemp[1].PadLeft(2, '0') + 
                              sTemp[2].PadLeft(4, '0') + 
                              OCurr.Hour.ToString().PadLeft(2, '0') + 
                              OCurr.Minute.ToString().PadLeft(2, '0') + 
                              OCurr.Second.ToString().PadLeft(2, '0');

            return sDateNow;
        }

        #region ZIPER/COPIER LES FICHIERS

        /// <summary>
        /// Crée la sauvegarde (le fichier SIGDATIM doit avoir été créé)
        /// </summary>
        /// <param name="sDirIn">Répertoire des fichiers à sauvegarder en entrée</param>
        /// <param name="sDirOut">Répertoire des fichiers à sauvegarder en sortie</param>
        public void CreaSauvegarde(string sDirIn, string sDirOut)
        {
            try
            {
                FolderToZip = sDirIn;
                ZipFileName = pSFicSauvIn;
                // The input zip is made first. If it fails, the output zip is not attempted.
                ZipFolder();

                FolderToZip = sDirOut;
                ZipFileName = pSFicSauvOut;
                ZipFolder();
                
            }
            catch (Exception ex)
            {
                throw new commun.OException("Erreur dans la création de la sauvegarde" + Environment.NewLine + ex.Message, ex);
            }            
        }

        /// <summary>
        /// Ajout du fichier en entrée à la sauvegarde
        /// </summary>
        /// <param name="sDirIn">Répertoire des fichiers à sauvegarder en entrée</param>
        /// <param name="sFicAAj">Fichier à ajouter à la sauvegarde</param>
        public void AjoutSauvegarde(string sDirIn, string sFicAAj)
        {
            FileInfo fIn = new FileInfo(sFicAAj);
            // Overwrites an earlier copy. The PARAMETRE. prefix keeps it apart from the input
            // files of the same name.
            File.Copy(fIn.FullName, sDirIn + @"\PARAMETRE." + fIn.Name, true);
        }               
        #endregion
        #region Génération du fichier SIGDATIM

        /// <summary>
        /// Création du fichier de signature et intégrité des fichiers à diffuser
        /// </summary>
        /// <param name="sZipSauvIn">Tableau des noms des fichiers RHS correspondants aux mois</param>
        /// <param name="sZipSauvOut">Tableau des noms des fichiers résultats correspondants aux mois</param>
        /// <param name="nbNumerosAnonymes">Nombre de numéros anonymes présents dans un fichier</param>
        public void CreaFicSignDatim(string[] sZipSauvIn, string[] sZipSauvOut, int nbNumerosAnonymes)
        {
            System.Collections.ArrayList alFicIntegrite = new System.Collections.ArrayList();
            string sRepertoireTempIntegrite = _OConfCurr.sDirWks + @"\integrite";
            
            // Ajout dans le tableau des fichiers d'entrée puis de sortie
            alFicIntegrite.AddRange(sZipSauvIn);
            // Input files are listed before output files, but the sort below sets the final order.
            alFicIntegrite.AddRange(sZipSauvOut);

            // On crée le répertoire temporaire
            if (!Directory.Exists(sRepertoireTempIntegrite))
            {
                Directory.CreateDirectory(sRepertoireTempIntegrite);
            }

            try
            {
                // Copie des fichiers à traiter
                for(int i = 0; i< alFicIntegrite.Count; i++)
                {
                    string[] sTbChemin = alFicIntegrite[i].ToString().Split('\\');
                    string sNomFic = Path.GetFileName(sTbChemin[sTbChemin.Length - 1]);
                    // The signature files and the FMT file are left out, so the signature never covers
                    // itself.
                    if (!sNomFic.EndsWith("SIGCNAM.txt")
                        && !sNomFic.EndsWith("SIGDATIM.txt")
                        && !sNomFic.EndsWith("XXXXXXXXX.FMT"))
                    {
                        // Copies without overwrite. A leftover file in the temporary directory, or two
                        // sources with the same file name, throw IOException here; the finally below
                        // still empties and removes the temporary directory for the next run.
                        File.Copy(alFicIntegrite[i].ToString(), sRepertoireTempIntegrite + @"\" + sNomFic);
                    }
                }

                string[] stfic = Directory.GetFiles(sRepertoireTempIntegrite);
                // Sorted so the computed version does not depend on the order the names were passed
                // in.
                Array.Sort(stfic);

                // Génération du fichier SIGDATIM dans le répertoire de sortie
                sSngDATIM = UtilPOP.ControlIntegrite.CalculVersion(stfic);

                // Création du fichier de sortie
                Quatevia.Common.ePmsiInfo.FichierVer epmsiSortieSigDatRHA = new Quatevia.Common.ePmsiInfo.FichierVer(sSngDATIM, sSngCNAM, pSSngVersion);
                // If the NB_RHS setters were never called, the counters are written as 0.
                epmsiSortieSigDatRHA.AjouterLigne("NB_RHS_ANONYM", nbNumerosAnonymes.ToString());
                epmsiSortieSigDatRHA.AjouterLigne("NB_RHS_ERRFORMAT", _nb_errformat.ToString());
                epmsiSortieSigDatRHA.AjouterLigne("NB_RHS_HORSPERIODE", _nb_horsperiode.ToString());
                epmsiSortieSigDatRHA.Generer(new FileInfo(sFicSIGDATIM));
            }
            catch (Exception ex)
            {
                throw new commun.OException("Erreur lors de la création du fichier SIGDATIM" + Environment.NewLine + ex.Message, ex.InnerException);
                
            }
            finally
            {
                // Suppressions des fichiers temporaires
                DirectoryInfo dirCurr = new DirectoryInfo(sRepertoireTempIntegrite);
                // Every copied file is removed (the inputs include the .RHS copy), so that the
                // non-recursive Directory.Delete below finds the folder empty.
                FileInfo[]    aFiles  = dirCurr.GetFiles();
                foreach (FileInfo fileDel in aFiles)
                {
                    fileDel.Delete();
                }

                // Suppression du répertoire temporaire
                Directory.Delete(sRepertoireTempIntegrite);                
            }                           
        }
#endregion //"Generation fichier SIGDATIM"

        /// <summary>
        /// Libération des ressources.
        /// </summary>
        public void Dispose()        
        {
            
        }

        /// <summary>
        /// Nettoyage des résultats à chaque exécution
        /// </summary>
        public void Nettoyage()         
        {
            // On recherche le fichier SIGDATIM.txt dans le répertoire de sortie
            if (File.Exists(sFicSIGDATIM))
            {
                // Removes the previous run's signature so a stale one cannot be taken for this
                // run's.
                File.Delete(sFicSIGDATIM);
            }
        }
        #endregion
    }
}
