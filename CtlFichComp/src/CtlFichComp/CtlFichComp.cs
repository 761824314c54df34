/*
 * Checks a supplementary file of dispensed-drug lines (FICHCOMP) against a stay file (RHS) and a
 * linkage file (TRA), then writes per-stay totals of the valid lines to an output MED file.
 * Traitement drives the run: it checks the input paths, loads the files, and builds a numbered
 * work copy of the MED input, removing excluded and malformed lines. It then runs several controls
 * that each add entries to the shared _INFOS_ERR list, and totals only the rows whose line number
 * appears in no entry. The log is written last. The first two loads are cached in fields until
 * Dispose clears them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CtlFichComp.COMMUN;
using QUATEVIA.API.PP.SSR.FICHCOMP;
using CtlFichComp.DOMAINE;
using QUATEVIA.API.PP.COMMUN.CtlFichComp;

namespace CtlFichComp
{
    public class CtlFichComp
    {
        private string _finess = string.Empty;
        private int _period;
        private string _year = string.Empty;
        private string _rhsfile = string.Empty;
        /// <summary>
        /// Path of the raw MED input, set only through sMedFileEnt; Elimination reads it and never
        /// modifies it.
        /// </summary>
        private string _sMedFileEnt = string.Empty;
        private string _sTYP;
        private string _sNomTYP;
        private string _sDossWks = string.Empty;
        /// <summary>
        /// Work copy of the MED input, built in ChargementFichiers from sDossWks and the type name;
        /// Elimination and SuppressionSamu rewrite it, and _FICHCOMP is parsed from its final
        /// content.
        /// </summary>
        private string _sMedFileRtt = string.Empty;
        private string _trafile = string.Empty;
        private string _medfile = string.Empty;
        private string _medLst = string.Empty;
        /// <summary>
        /// Set in ChargementFichiers to whether sMEDRef is non-empty; Traitement runs
        /// ControleDatasRef only when it is true, because _CODE_UCD_REF stays unloaded otherwise.
        /// </summary>
        private bool _ListeRefExiste = true;
        private ArrayList _lstexclusadmin;        
        private string _sNomLogG;
        private string _sNomLogD;
        /// <summary>
        /// Number of lines shorter than 54 characters seen by SuppressionSamu; it is reset there
        /// and passed to Log as the count of unidentified lines.
        /// </summary>
        private int _iErrNonId;
        /// <summary>
        /// Total count of physical lines read from the MED input by Elimination, including short
        /// and excluded ones; it is passed to Log as the number of lines read.
        /// </summary>
        private int _iNbLignFichComp;

        private InfosTRA [] _TRA;
        private InfosRHS [] _RHS;
        private InfosFichComp[] _FICHCOMP;
        private string[] _CODE_UCD_REF;
        private RefInfosStabilite[] _REF_INFOS_SEJ;
        private RefInfosStabilite[] _REF_INFOS_STAB;
        /// <summary>
        /// Shared error accumulator, created in ChargementFichiers before Elimination adds to it.
        /// Totalisation skips every row whose iNumLigne matches any entry here, including the
        /// informational exclusion entries.
        /// </summary>
        private List<ErreurFichComp> _INFOS_ERR;

        public CtlFichComp() { }
        /// <summary>
        /// Indique le numéro FINESS de l'établissement géographique.
        /// </summary>
        public string Finess 
        {
            get { return _finess; }
            set { _finess = value; }
        }

        /// <summary>
        /// Indique le numéro de la période concernée par les données transmises.
        /// </summary>
        public int Period 
        {
            get { return _period; }
            set { _period = value; }
        }

        /// <summary>
        /// Indique l'année à laquelle se rapportent les données transmises.
        /// </summary>
        public string Year 
        {
            get { return _year; }
            set { _year = value; }
        }

        /// <summary>
        /// Fournit le chemin absolu d'accès du fichier RHS.
        /// </summary>
        public string RHSFile 
        {
            get { return _rhsfile; }
            set { _rhsfile = value; }
        }

        /// <summary>
        /// Indique le fichier MED sur lequel doit s'appliquer la totalisation des tos
        /// </summary>
        public string sMedFileEnt
        {
            // Write-only; Entree requires it to name an existing file.
            set { _sMedFileEnt = value; }
        }

        /// <summary>
        /// Indique le type de prestation des données
        /// </summary>
        public string sTYPfichier
        {
            get { return _sTYP; }
            set { _sTYP = value; }
        }

        /// <summary>
        /// Indique le type de prestation des données
        /// </summary>
        public string sNomTYPfichier
        {
            get { return _sNomTYP; }
            set { _sNomTYP = value; }
        }

        /// <summary>
        /// Indique le chemin du repertoire de travail
        /// </summary>
        public string sDossWks
        {
            // The value is concatenated directly with the work file name in ChargementFichiers. It
            // therefore needs a trailing path separator if the file is to land inside that folder.
            set { _sDossWks = value; }
        }

        /// <summary>
        /// Fournit le chemin absolu du fichier TRA.
        /// </summary>
        public string TraFile
        {
            get { return _trafile; }
            set { _trafile = value; }
        }
        
        /// <summary>
        /// Fournit le chemin absolu du fichier contenant la liste des codes UCD référencés
        /// </summary>
        public string MEDFile
        {
            get { return _medfile; }
            set { _medfile = value; }
        }

        /// <summary>
        /// Fournit le chemin du fichier Med des référentiels
        /// </summary>
        public string sMEDRef 
        {
            get { return _medLst; }
            set { _medLst = value; }
        }

        /// <summary>
        /// Indique la liste des codes AdminExclus pour la totalisation
        /// </summary>
        public ArrayList LstExclusAdmin
        {
            get
            {
                // Created on first read, so Elimination can call Contains even when no exclusion
                // list was assigned.
                if (_lstexclusadmin == null)
                    _lstexclusadmin = new ArrayList();
                return _lstexclusadmin;
            }
            set { _lstexclusadmin = value; }
        }

        /// <summary>
        /// Fournit le chemin du fichier de log
        /// </summary>
        public string sNomLogG
        {
            // Before ChargementFichiers runs, the value acts as a prefix; that method appends the
            // generated file name to it and stores the full path back here.
            get { return _sNomLogG; }
            set { _sNomLogG = value; }
        }

        /// <summary>
        /// Fournit le chemin du fichier de log détaillé
        /// </summary>
        public string sNomLogD
        {
            get { return _sNomLogD; }
            set { _sNomLogD = value; }
        }

        /// <summary>
        /// Vérifie la présence des fichiers d'entrée.
        /// </summary>
        private void Entree()
        {
            try
            {
                // All three paths are checked up front, so a missing file stops the run before any
                // file is read or written. The FileNotFoundException message is carried into the
                // wrapping exception's text.
                if (string.IsNullOrEmpty(this.RHSFile) || !File.Exists(this.RHSFile))
                    throw new FileNotFoundException("Fichier RHS non reconnu !", this.RHSFile);

                if (string.IsNullOrEmpty(this.TraFile) || !File.Exists(this.TraFile))
                    throw new FileNotFoundException("Fichier TRA non reconnu !", this.TraFile);

                if (string.IsNullOrEmpty(this._sMedFileEnt) || !File.Exists(this._sMedFileEnt))
                    throw new FileNotFoundException("Fichier Med non reconnu !", this._sMedFileEnt);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception Level : CtlFichComp -> Entree()" + Environment.NewLine + ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Lit les fichiers d'entrée et en remplit les tables InfosTRA et InfosRHS
        /// </summary>
        private void ChargementFichiers()
        {
            try
            {
                // TRA and RHS are parsed only while their arrays are null, so repeated calls reuse
                // them until Dispose. OfType keeps only the non-null results of the expected type,
                // so any line for which Parse returns something else is dropped silently.
                if (_TRA == null)
                    this._TRA = File.ReadAllLines(this.TraFile, System.Text.Encoding.Default).Select(res => InfosTRA.Parse(res)).OfType<InfosTRA>().ToArray();
                
                if (_RHS == null)
                {
                    // InfosRHS.Init is called before each RHS parse, and only when the RHS array
                    // is being rebuilt.
                    InfosRHS.Init();
                    this._RHS = File.ReadAllLines(this.RHSFile, System.Text.Encoding.Default).Select(res => InfosRHS.Parse(res)).OfType<InfosRHS>().ToArray();
                }

                // Both log names are appended to the current property values. For example, year
                // "2015", period 6 and type name "XY" give a detailed log ending in
                // "LOG_DET_<finess>_2015_6_xy.log". The general log uses the same pattern but ends
                // in "_.log".
                this._sNomLogD = this._sNomLogD + "LOG_DET_" + _finess + '_' + _year + '_' + _period.ToString() + '_' + _sNomTYP.ToLower() + ".log";
                this._sNomLogG = this._sNomLogG + "LOG_GENE_" + _finess + '_' + _year + '_' + _period.ToString() + '_' + _sNomTYP.ToLower() + "_.log";

                // Example: a type name of "XY" gives the work file sDossWks + "FICHCOMP_xy.med".
                // Elimination overwrites this file on each run.
                this._sMedFileRtt = _sDossWks + "FICHCOMP_" + _sNomTYP.ToLower() + ".med";

                // The list must exist before Elimination, because that method adds exclusion
                // entries to it. A new list is created on every call, so errors from earlier runs
                // are discarded.
                this._INFOS_ERR = new List<ErreurFichComp>();
                Elimination(this._sMedFileEnt, this._sMedFileRtt);

                // Has to follow Elimination. It relies on the 10-digit line counter that
                // Elimination appends to lines of 54 or more characters, and reads that counter
                // from the last 10 characters.
                SuppressionSamu(this._sMedFileRtt);

                //Chargement du fichier MED produit      
                this._FICHCOMP = File.ReadAllLines(this._sMedFileRtt, System.Text.Encoding.Default).Select(res => InfosFichComp.Parse(res)).OfType<InfosFichComp>().ToArray();
                
                //Chargement de la liste des Ref sur lesquelles on vérifie que les données sont bien présentes
                this._ListeRefExiste = _medLst != string.Empty;
                // The reference list is parsed with OfType<string>, so null parse results are
                // removed before ControleDatasRef calls Contains on the codes.
                if (this._ListeRefExiste)
                    this._CODE_UCD_REF = File.ReadAllLines(this._medLst, System.Text.Encoding.Default).Select(res => InfosCodesMED.Parse(res)).OfType<string>().ToArray();
            }
            catch (Exception ex)
            {
                throw new Exception("Exception Level : CtlFichComp -> ChargementFichiers()" + Environment.NewLine + ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Libère les collections chargées.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Clearing TRA and RHS forces the next ChargementFichiers call to reread both
                // files instead of reusing the cached arrays.
                this._TRA = null;

                this._RHS = null;

                this._FICHCOMP = null;

                this._CODE_UCD_REF = null;

                this._REF_INFOS_SEJ = null;

                this._REF_INFOS_STAB = null;

                this._INFOS_ERR = null;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception Level : CtlFichComp -> Dispose()" + Environment.NewLine + "Problème de libération de mémoire..." + Environment.NewLine + ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Extrait la dernière semaine PMSI du séjour
        /// </summary>
        private void ListeSejRef()
        {
            // For each stay number, finds the highest week number among its RHS rows. Example: a
            // stay with rows in weeks 3, 4 and 4 gets a maximum of 4.
            var dernieresSem = _RHS.GroupBy(res => res.sNumSej)
                .Select(res => new
                {
                    sNumSej = res.Key,
                    iNumSemMax = res.Max(x => x.iNumSem)
                });

            // Joins the maxima back onto every RHS row of the same stay and keeps the rows at the
            // maximum week. Ties are kept, so the week 3, 4, 4 example yields two rows.
            var result = dernieresSem.Join(_RHS, rhs => rhs.sNumSej, rhstot => rhstot.sNumSej, (rhs, rhstot) => new { rhs = rhs, rhstot = rhstot })
                .Where(f => f.rhstot.iNumSem == f.rhs.iNumSemMax)
                .Select(f => new
                {
                    sAnnee = f.rhstot.sAnneeSem,
                    dDate_Ent_Sej = f.rhstot.dDateEntSej,
                    dDate_Sor_Sej = f.rhstot.dDateSorSej,
                    dDateNaiss = f.rhstot.dDateNaissance,
                    sNumSej = f.rhstot.sNumSej,
                    sSexe = f.rhstot.sSexe,
                    sTypeHosp = NormaliseTypeHosp(f.rhstot.sTypeHospit),
                    iNumSem = f.rhs.iNumSemMax,
                    iLigne = f.rhstot.Ligne
                });

            // Links each selected RHS row to the TRA row of the same stay whose iNumLigne equals
            // the RHS line number. This adds the RHS and RHA sequence numbers from TRA.
            this._REF_INFOS_SEJ = result.Join(_TRA, rhs => rhs.sNumSej, tra => tra.sNumSej, (rhs, tra) => new { rhs = rhs, tra = tra })
                .Where(f => f.rhs.iLigne == f.tra.iNumLigne)
                .Select(f => new RefInfosStabilite
                {
                    sAnnee = f.rhs.sAnnee,
                    dDate_Ent_Sej = f.rhs.dDate_Ent_Sej,
                    dDate_Sor_Sej = f.rhs.dDate_Sor_Sej,
                    dDateNaiss = f.rhs.dDateNaiss,
                    sNumSej = f.rhs.sNumSej,
                    sSexe = f.rhs.sSexe,
                    sTypeHosp = f.rhs.sTypeHosp,
                    iNumSeqRHS = f.tra.iNumSeqRHS,
                    sNumSeqRHA = f.tra.sNumSeqRHA
                }).ToArray();
        }
        /// <summary>
        /// Extrait la semaine PMSI and le NumSejSoins du séjour correspondant à la date comptable
        /// </summary>
        private void ListeSejStabilite()
        {
            // Same RHS-to-TRA link as in ListeSejRef, by stay and matching line number, but for
            // every RHS row rather than only the last week of each stay.
            var result = _RHS.Join(_TRA, rhs => rhs.sNumSej, tra => tra.sNumSej, (rhs, tra) => new { rhs = rhs, tra = tra })
                .Where(f => f.rhs.Ligne == f.tra.iNumLigne)
                .Select(f => new RefInfosStabilite
                {
                    iNumSeqRHS = f.tra.iNumSeqRHS,
                    sAnnee = f.rhs.sAnneeSem,
                    dDate_Ent_Sej = f.rhs.dDateEntSej,
                    dDate_Sor_Sej = f.rhs.dDateSorSej,
                    dDateNaiss = f.rhs.dDateNaissance,
                    sNumSej = f.rhs.sNumSej,
                    sNumSeqRHA = f.tra.sNumSeqRHA,
                    sSexe = f.rhs.sSexe,
                    sTypeHosp = NormaliseTypeHosp(f.rhs.sTypeHospit)
                });

            this._REF_INFOS_STAB = result.ToArray();
        }
        /// <summary>
        /// Vérifie que les lignes de la comptabilité appartiennent bien à l'établissement.
        /// </summary>
        private void ControleEtabAnneePeriode()
        {
            try
            {
                // Despite the method name, only the FINESS number of each row is compared, using
                // exact string equality with the Finess property.
                var requete = _FICHCOMP.Where(f => f.sFiness != _finess).
                    Select(f => new ErreurFichComp { sNumAdmin = f.sNumAdmin, sCodeUCD = f.sCodeUCD, iNumLigne = f.iNumLigne, sCode_Err = "ERREUR N°004 : NUMERO FINESS INCOHERENT" });

                this._INFOS_ERR.AddRange(requete);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception Level : CtlFichComp -> ControleEtabAnneePeriode()" + Environment.NewLine + ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Vérifie que le type de prestation associé à la ligne est correct et cohérent avec le fichier concerné.
        /// </summary>
        private void ControleTYP()
        {
            try
            {
                // Uses an exact string comparison with sTYPfichier. A row whose type differs only
                // in padding or case is reported.
                var requete = _FICHCOMP.Where(f => f.sTypePrest != _sTYP).
                    Select(f => new ErreurFichComp { sNumAdmin = f.sNumAdmin, sCodeUCD = f.sCodeUCD, iNumLigne = f.iNumLigne, sCode_Err = "ERREUR N°006 : TYPE INCOHERENT OU NON RENSEIGNE" });
                this._INFOS_ERR.AddRange(requete);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception Level : CtlFichComp -> ControleTYP()" + Environment.NewLine + ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Vérifie que les données dont on dispose en référence ne sont pas manquantes.
        /// </summary>
        private void ControleDatasRef()
        {
            try
            {
                // _CODE_UCD_REF is loaded only when sMEDRef is non-empty; Traitement calls this
                // method only in that case. Contains does a linear scan of the array for each row.
                var requete = _FICHCOMP.Where(f => !_CODE_UCD_REF.Contains(f.sCodeUCD)).
                    Select(f => new ErreurFichComp { sNumAdmin = f.sNumAdmin, sCodeUCD = f.sCodeUCD, iNumLigne = f.iNumLigne, sCode_Err = "ERREUR N°007 : REFERENCE ABSENTE " });
                this._INFOS_ERR.AddRange(requete);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception Level : CtlFichComp -> ControleDatasRef()" + Environment.NewLine + ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Vérifie que la date comptable a bien été renseignée.
        /// </summary>
        private void ControleDateComptable()
        {
            try
            {
                // Rows carrying Utils.DATE_FIN_DEFAUT as their date get error 008.
                // ControlePeriodeDateComptable excludes that same value, so a row gets at most one
                // of the two errors.
                var requete = _FICHCOMP.Where(f => f.dDateAdmin == Utils.DATE_FIN_DEFAUT).
                    Select(f => new ErreurFichComp { sNumAdmin = f.sNumAdmin, sCodeUCD = f.sCodeUCD, iNumLigne = f.iNumLigne, sCode_Err = "ERREUR N°008 : DATE COMPTABLE INCOHERENTE OU ABSENTE" });
                this._INFOS_ERR.AddRange(requete);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception Level : CtlFichComp -> ControleDateComptable()" + Environment.NewLine + ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Vérifie que la date comptable et la période sont concordantes
        /// </summary>
        private void ControlePeriodeDateComptable()
        {
            try
            {
                // _year is converted on every row, so a non-numeric year throws here. Any failure
                // inside EstDansPeriode's lookup returns false, which flags the row unless its
                // date is the default.
                var requete = _FICHCOMP.Where(f => EstDansPeriode(f.dDateAdmin, _period, Convert.ToInt32(_year)) == false && f.dDateAdmin != Utils.DATE_FIN_DEFAUT).
                    Select(f => new ErreurFichComp { sNumAdmin = f.sNumAdmin, sCodeUCD = f.sCodeUCD, iNumLigne = f.iNumLigne, sCode_Err = "ERREUR N°009 : PERIODE INCOHERENTE VS DATE COMPTABLE" });
                this._INFOS_ERR.AddRange(requete);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception Level : CtlFichComp -> ControleDateComptable()" + Environment.NewLine + ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Écarte les lignes dont le numéro administratif est exclu et numérote les autres.
        /// </summary>
        /// <param name="sFicMedEnt">fichier MED d'entrée</param>
        /// <param name="sFicMedRtt">fichier MED de travail</param>
        private void Elimination(string sFicMedEnt, string sFicMedRtt)
        {
            StreamReader sr = null;
            StreamWriter sw = null;
            string valeur = string.Empty;
            int compteur = 0;
            try
            {
                // The work file is opened without append, so each run rebuilds it from the input.
                sr = new StreamReader(sFicMedEnt, System.Text.Encoding.Default);
                sw = new StreamWriter(sFicMedRtt, false, System.Text.Encoding.Default);

                while ((valeur = sr.ReadLine()) != null)
                {
                    // Counts every physical line, short ones included. The counter is the 1-based
                    // position in the input file and becomes the row's line number.
                    compteur++;

                    // Lines of 54 or more characters get the counter appended as 10 zero-padded
                    // digits. Example: a 74-character line read fifth becomes 84 characters ending
                    // in "0000000005", the length SuppressionSamu expects. Shorter lines are
                    // copied without a number.
                    if (valeur.Length >= 54)
                    {
                        // The administrative number is taken from columns 11 to 30 and trimmed.
                        // ArrayList.Contains uses Equals, so only an exactly equal string entry in
                        // LstExclusAdmin excludes the line.
                        if (!this.LstExclusAdmin.Contains(valeur.Substring(11, 20).Trim()))
                            sw.WriteLine(valeur + compteur.ToString("D10"));
                        else
                        {
                            // An excluded line is not written to the work file, so it never
                            // reaches _FICHCOMP. Unlike the lookup key, the recorded number is
                            // left untrimmed.
                            _INFOS_ERR.Add(new ErreurFichComp()
                            {
                                sNumAdmin = valeur.Substring(11, 20),
                                sCodeUCD = valeur.Substring(39, 15).Trim(),
                                iNumLigne = compteur,
                                sCode_Err = "Ligne écartée de la totalisation admin"
                            });
                        }
                    }
                    else
                    {
                        // Short lines are copied unnumbered; SuppressionSamu later counts them in
                        // _iErrNonId and drops them.
                        sw.WriteLine(valeur);
                    }
                }

                // Set only after the whole file has been read, so it is not updated when an
                // exception interrupts the loop.
                _iNbLignFichComp = compteur;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception Level : CtlFichComp -> Elimination()" + Environment.NewLine + ex.Message, ex.InnerException);
            }
            finally
            {
                if (sr != null)
                    sr.Close();
                if (sw != null)
                    sw.Close();
            }
        }
        private void SuppressionSamu(string sFicMedRtt)
        {
            StreamReader sr = null;
            StreamWriter sw = null;

            string ligne = string.Empty;
            // Valid lines are written to this side file, which the finally block then copies over
            // the work file and deletes.
            string fichierDeSortie = sFicMedRtt + ".OUT";

            // Reset on each call, so the count reflects only the current work file.
            _iErrNonId = 0;

            try
            {
                // The output file is pre-filled and then rewritten. The finally block copies it
                // back over sFicMedRtt even after an exception, so sFicMedRtt may then hold a partial result.
                File.Copy(sFicMedRtt, fichierDeSortie, true);

                sr = new StreamReader(sFicMedRtt, System.Text.Encoding.Default);
                sw = new StreamWriter(fichierDeSortie, false, System.Text.Encoding.Default);

                while ((ligne = sr.ReadLine()) != null)
                {
                    // These are the unnumbered lines that Elimination left under 54 characters.
                    // They are counted but not written, so they disappear from the work file.
                    if (ligne.Length < 54)
                    {
                        _iErrNonId += 1;
                    }

                    else if (ligne.Length != 84)
                    {
                        // Any numbered line other than 84 characters (74 plus the 10-digit
                        // counter) is rejected. Its line number is read from the last 10
                        // characters, which Elimination filled with the counter.
                        _INFOS_ERR.Add(new ErreurFichComp()
                            {
                                sNumAdmin = ligne.Substring(11, 20),
                                sCodeUCD = ligne.Substring(39, 15).Trim(),
                                iNumLigne = Convert.ToInt32(ligne.Substring(ligne.Length - 10, 10)),
                                sCode_Err = "Nombre d'espaces supérieur à 10. Ligne écartée de la totalisation"
                            });
                    }

                    else if (ligne.Substring(54, 10).Contains('-') || ligne.Substring(64, 10).Contains('-'))
                    {
                        // Columns 54 to 63 and 64 to 73 are checked only for a minus sign. Other
                        // non-digit characters pass this test.
                        _INFOS_ERR.Add(new ErreurFichComp()
                        {
                            sNumAdmin = ligne.Substring(11, 20),
                            sCodeUCD = ligne.Substring(39, 15).Trim(),
                            iNumLigne = Convert.ToInt32(ligne.Substring(74, 10)),
                            sCode_Err = "Le nombre contient un caractère non numérique. Ligne écartée de la totalisation"
                        });
                    }

                    else
                    {
                        // Only lines that pass every check are kept, so _FICHCOMP is parsed from
                        // 84-character lines with no minus sign in those two columns.
                        sw.WriteLine(ligne);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception Level : CtlFichComp-->SuppressionSamu ()" + Environment.NewLine + ex.Message, ex.InnerException);
            }
            finally
            {
                if (sr != null)
                    sr.Close();
                if (sw != null)
                    sw.Close();
                // This runs whether or not the loop completed, so the work file is replaced by
                // whatever the side file holds at that point.
                if (File.Exists(fichierDeSortie))
                {
                    File.Copy(fichierDeSortie, sFicMedRtt, true);
                    File.Delete(fichierDeSortie);
                }
            }
        }
        /// <summary>
        /// Génère les fichiers de log à partir des erreurs rencontrées.
        /// </summary>
        private void Log()
        {
            try
            {
                // Log receives the error list, the short-line count and the total line count
                // together. This method runs from Traitement's finally block, so the values may be
                // partly filled after a failure.
                var log = new Log()
                {
                    sFiness = _finess,
                    sAnnee = _year,
                    iPeriode = _period,
                    sNomTYPfichier = this.sNomTYPfichier,
                    sNomLogGeneral = _sNomLogG,
                    sNomLogDetaile = _sNomLogD,
                    OLstErr = _INFOS_ERR,
                    iNbErrNonID = _iErrNonId,
                    iNbLues = _iNbLignFichComp
                };

                log.GenereLog();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Vérifie le rattachement à la bonne semaine PMSI et que la date comptable est dans le séjour.
        /// </summary>
        private void ControleEcart()
        {
            try
            {
                // Only rows dated inside the declared period are checked here; rows outside it are
                // handled by ControlePeriodeDateComptable. The query is deferred, so it is
                // evaluated again each time it is enumerated below.
                var requete = _FICHCOMP.Where(f => EstDansPeriode(f.dDateAdmin, _period, Convert.ToInt32(_year)));

                // Pairs every RHS row of a stay with every TRA row of the same stay, with no
                // line-number filter. Each administrative number from TRA therefore sees all the
                // RHS weeks and unit dates of its stay.
                var result = _RHS.Join(_TRA, rhs => rhs.sNumSej, tra => tra.sNumSej, (rhs, tra) => new
                {
                    sNumAdmin = tra.sNumAdmin,
                    iNumSem = rhs.iNumSem,
                    sAnneSem = rhs.sAnneeSem,
                    dDateEntUm = rhs.dDateEntUm,
                    dDateSorUm = rhs.dDateSorUm,
                    dDateEntSej = rhs.dDateEntSej
                });

                // A row matches when some pairing has the same PMSI week as its date and the date
                // lies within that unit's entry and exit dates, bounds included. CompareSemaine,
                // and its external call, runs again on every enumeration of this deferred query.
                var matching = requete.Join(result, fichcomp => fichcomp.sNumAdmin, rhs => rhs.sNumAdmin, (fichcomp, rhs) => new { fichcomp = fichcomp, rhs = rhs })
                    .Where(f => CompareSemaine(FormateDate(f.fichcomp.dDateAdmin), f.rhs.iNumSem, f.rhs.sAnneSem) == 0 && f.fichcomp.dDateAdmin >= f.rhs.dDateEntUm && f.fichcomp.dDateAdmin <= f.rhs.dDateSorUm)
                    .Select(f => f.fichcomp);

                // Collects the distinct line numbers of the matched rows; a row matching several
                // pairings appears once.
                List<int> LstLigne = new List<int>();
                foreach (var fichcomptot in matching)
                {
                    if (!LstLigne.Contains(fichcomptot.iNumLigne))
                        LstLigne.Add(fichcomptot.iNumLigne);
                }

                // Every in-period row with no matching pairing gets error 001, including rows
                // whose administrative number is missing from TRA.
                this._INFOS_ERR.AddRange(requete.Where(fichcomptot => !LstLigne.Contains(fichcomptot.iNumLigne)).Select(fichcomp =>
                    new ErreurFichComp
                    {
                        sNumAdmin = fichcomp.sNumAdmin,
                        sCodeUCD = fichcomp.sCodeUCD,
                        iNumLigne = fichcomp.iNumLigne,
                        sCode_Err = "ERREUR N°001 : NUMERO DE SEMAINE INVALIDE ( ≠ MOIS DE -> A )"
                    }));

                // Among the matched rows, an administrative number is marked when any of its
                // pairings has a stay entry after the row's date, or when the entry is the default
                // start date.
                var horsSejour = matching.Join(result, fichcomp => fichcomp.sNumAdmin, rhs => rhs.sNumAdmin, (fichcomp, rhs) => new { fichcomp = fichcomp, rhs = rhs })
                    .Where(f => f.fichcomp.dDateAdmin < f.rhs.dDateEntSej || f.rhs.dDateEntSej == Utils.DATE_DEB_DEFAUT)
                    .Select(f => f.fichcomp);

                List<string> LstNumAdminHorsSejour = new List<string>();
                foreach (var fichcomptot in horsSejour)
                {
                    if (!LstNumAdminHorsSejour.Contains(fichcomptot.sNumAdmin))
                        LstNumAdminHorsSejour.Add(fichcomptot.sNumAdmin);
                }

                // Error 003 goes to every in-period row carrying a marked administrative number,
                // not only to the rows that failed the test. Such rows may also already hold error
                // 001.
                this._INFOS_ERR.AddRange(requete.Where(fichcomptot => LstNumAdminHorsSejour.Contains(fichcomptot.sNumAdmin)).Select(fichcomp =>
                    new ErreurFichComp
                    {
                        sNumAdmin = fichcomp.sNumAdmin,
                        sCodeUCD = fichcomp.sCodeUCD,
                        iNumLigne = fichcomp.iNumLigne,
                        sCode_Err = "ERREUR N°003 : DATE COMPTABLE HORS SEJOUR "
                    }));
            }
            catch (Exception ex)
            {
                throw new Exception("Exception Level : CtlFichComp-->ControleEcart ()" + Environment.NewLine + ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Ramène le type d'hospitalisation à sa valeur de base (retire 4 au-delà de 4)
        /// </summary>
        /// <param name="sTypeHosp"></param>
        /// <returns></returns>
        private string NormaliseTypeHosp(string sTypeHosp)
        { 
            int iTypeHosp;
            string strRetour;

            try
            {
                // Example: "5" gives 5, so "1" is returned; "8" gives "4"; "4" is returned
                // unchanged. A non-numeric value throws, and the catch returns the input
                // unchanged.
                iTypeHosp = Convert.ToInt32(sTypeHosp);
            
                if (iTypeHosp > 4)
                {
                    strRetour = (iTypeHosp - 4).ToString();
                }
                else
                {
                    strRetour = sTypeHosp;
                }
            }
            catch
            {
                // Convert.ToInt32 of a null string gives 0, so null reaches the else branch and is
                // returned as is; only conversion failures land here.
                strRetour = sTypeHosp;
            }

            return strRetour;
        }
        /// <summary>
        /// Compare l'année et la semaine données à la semaine PMSI de la date fournie (1, 0 ou -1).
        /// </summary>
        /// <param name="sDate">date au format JJMMAAAA</param>
        /// <param name="iNumSem">numéro de semaine</param>
        /// <param name="sAnnee">année</param>
        /// <returns></returns>
        private int CompareSemaine(string sDate, int iNumSem, string sAnnee)
        {
            int resultCompSem = 0;
            try
            {
                // The result is read as text, with the first four digits as the year and the next
                // two as the week. Example: 201526 gives year 2015 and week 26. A result with
                // fewer than six digits makes Substring throw.
                int iSemPmsi = commun.AppelDllExternes.CalculNumSem(sDate);
                int iSemPeri = Convert.ToInt32(iSemPmsi.ToString().Substring(4, 2));
                int iAnneeAdmin = Convert.ToInt32(iSemPmsi.ToString().Substring(0, 4));

                // Returns 1 when the given year and week come after the date's PMSI week, -1 when
                // they come before, and 0 when they are equal. Example: date week 201526 with
                // sAnnee "2015" and iNumSem 27 returns 1.
                if (Convert.ToInt32(sAnnee) > iAnneeAdmin)
                {
                    resultCompSem = 1;
                }
                else if (Convert.ToInt32(sAnnee) < iAnneeAdmin)
                {
                    resultCompSem = -1;
                }
                else if (Convert.ToInt32(sAnnee) == iAnneeAdmin)
                {
                    if (iNumSem > iSemPeri)
                    {
                        resultCompSem = 1;
                    }
                    else if (iNumSem < iSemPeri)
                    {
                        resultCompSem = -1;
                    }
                    else if (iNumSem == iSemPeri)
                    {
                        resultCompSem = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return resultCompSem;
        }
        /// <summary>
        /// Indique si la date comptable appartient à la période déclarée
        /// </summary>
        /// <param name="dDateComptable">date comptable pour laquelle on effectue le contrôle</param>
        /// <param name="iPeriode"></param>
        /// <param name="iAnnee"></param>
        /// <returns></returns>
        private bool EstDansPeriode(DateTime dDateComptable, int iPeriode, int iAnnee)
        {
            // Each table has one entry per year from 2011 to 2015, indexed by iAnnee minus 2011.
            // Its values are compared directly with the CalculNumSem result, whose first four
            // digits CompareSemaine reads as the year.
            int[] SemaineMaxPeriode2 = { 201108, 201208, 201309, 201409, 201509 };
            int[] SemaineMaxPeriode4 = { 201117, 201217, 201317, 201417, 201518 };
            int[] SemaineMaxPeriode6 = { 201126, 201226, 201326, 201426, 201526 };
            int[] SemaineMaxPeriode8 = { 201134, 201235, 201335, 201435, 201535 };
            int[] SemaineMaxPeriode10 = { 201143, 201243, 201344, 201444, 201544 };
            int[] SemaineMaxPeriode12 = { 201152, 201252, 201352, 201452, 201553 };

            int iSemaineMax = 0;

            int iSemaineMin = 999999;

            // This call sits outside the try block, so its exceptions propagate to the caller
            // instead of producing false.
            int Sempmsi = commun.AppelDllExternes.CalculNumSem(FormateDate(dDateComptable));
            int anneeminimum = 2011;

            try
            {
                // Example: iAnnee 2013 gives a lower bound of 201201, so the range starts at the
                // first week of the previous year.
                iSemaineMin = ((iAnnee - 1) * 100) + 1;
                // The period selects the upper bound. Example: period 6 in 2014 uses index 3 of
                // the period-6 table, giving 201426.
                switch (iPeriode)
                {
                    case 2:
                        iSemaineMax = SemaineMaxPeriode2[iAnnee - anneeminimum];
                        break;
                    case 4:
                        iSemaineMax = SemaineMaxPeriode4[iAnnee - anneeminimum];
                        break;
                    case 6:
                        iSemaineMax = SemaineMaxPeriode6[iAnnee - anneeminimum];
                        break;
                    case 8:
                        iSemaineMax = SemaineMaxPeriode8[iAnnee - anneeminimum];
                        break;
                    case 10:
                        iSemaineMax = SemaineMaxPeriode10[iAnnee - anneeminimum];
                        break;
                    // Every period value other than 2, 4, 6, 8 and 10, including 12 and invalid
                    // values, uses the period-12 table.
                    default:
                        iSemaineMax = SemaineMaxPeriode12[iAnnee - anneeminimum];
                        break;
                }

                // Both bounds are inclusive. A week equal to iSemaineMin or iSemaineMax counts as
                // inside the period.
                if (Sempmsi < iSemaineMin || Sempmsi > iSemaineMax)
                    return false;

                return true;
            }
            catch
            {
                // A year before 2011 or after 2015 indexes outside the tables. The exception lands
                // here, so every date is then treated as outside the period.
                return false;
            }
        }
        /// <summary>
        /// Formate la date au format JJMMAAAA
        /// </summary>
        /// <param name="dDateComptable"></param>
        /// <returns></returns>
        private string FormateDate(DateTime dDateComptable)
        {
            // Example: 5 March 2015 gives "05032015", the form passed to CalculNumSem.
            return dDateComptable.Day.ToString("D2") + dDateComptable.Month.ToString("D2") + dDateComptable.Year.ToString("D4");

        }

        /// <summary>
        /// Enchaîne les contrôles, la totalisation et la génération des logs.
        /// </summary>
        public void Traitement()
        {
            // The order matters. Loading creates _INFOS_ERR and _FICHCOMP for the controls, and
            // Totalisation must come last because it excludes the rows flagged by all earlier
            // steps.
            try
            {
                // Verification de la presence des fichiers d'entrées
                this.Entree();

                // Lecture des fichiers d'entrée et constitution des collections
                this.ChargementFichiers();

                // Ici on verifie la présence de la date comptable
                this.ControleDateComptable();

                // Without a reference list, _CODE_UCD_REF is never loaded, so this guard is what
                // keeps ControleDatasRef from running on it.
                if (_ListeRefExiste)
                {
                    // Ici on controle la présence du code UCD dans le référentiel
                    this.ControleDatasRef();
                }

                // Ici le controle concerne l'établissement déclaré dans chaque ligne
                this.ControleEtabAnneePeriode();

                // Ici on verifie que les périodes sont cohérentes avec la date comptable
                this.ControlePeriodeDateComptable();

                // Ici on verifie le rattachement à la bonne semaine PMSI et la déclaration de la bonne période
                this.ControleEcart();

                // Ici le controle concerne la cohérence entre le type de prestation renseigné en ligne et le fichier concerné
                this.ControleTYP();

                // Totalisation des lignes valides dans le fichier MED
                this.Totalisation();
            }
            catch (Exception ex)
            {
                // Log runs from the finally block even after this throw. If Log itself throws, its
                // exception replaces the one raised here.
                throw new Exception("Exception Level : CtlFichComp -> Traitement()" + Environment.NewLine + ex.Message, ex.InnerException);
            }
            finally
            {
                // On sort un log sur les erreurs rencontrées
                this.Log();
            }
        }

        /// <summary>
        /// Totalise les lignes sans erreur par séjour et écrit le fichier MED de sortie.
        /// </summary>
        private void Totalisation()
        {
            StreamWriter MED = null;
            try
            {
                // Collects the line number of every entry: real errors, exclusions from
                // Elimination and rejections from SuppressionSamu alike.
                List<int> LstNumLigne = new List<int>();
                foreach (var err in _INFOS_ERR)
                {
                    LstNumLigne.Add(err.iNumLigne);
                }

                // Any row whose line number appears in the error list is left out of the totals,
                // however many errors it has.
                var requete = _FICHCOMP.Where(fichcomp => !LstNumLigne.Contains(fichcomp.iNumLigne));

                // Unlike ControleEcart, this pairs each RHS row only with the TRA row whose
                // iNumLigne equals the RHS line number. That gives one week per stay position.
                var sejours = _RHS.Join(_TRA, rhs => rhs.sNumSej, tra => tra.sNumSej, (rhs, tra) => new { rhs = rhs, tra = tra })
                            .Where(f => f.rhs.Ligne == f.tra.iNumLigne)
                            .Select(f => new
                            {
                                sNumAdmin = f.tra.sNumAdmin,
                                sNumSej = f.tra.sNumSej,
                                sNumSeqRHA = f.tra.sNumSeqRHA,
                                iNumSeqRHS = f.tra.iNumSeqRHS,
                                iNumSem = f.rhs.iNumSem,
                                sAnneSem = f.rhs.sAnneeSem,
                                dDateEnt = f.rhs.dDateEntSej
                            });

                // A row is totaled for every pairing whose week equals its date's PMSI week; unit
                // dates are not checked here. A row matching several pairings with different
                // sequence numbers is counted in each of their groups.
                var resultats = requete.Join(sejours, fichcomp => fichcomp.sNumAdmin, rhs => rhs.sNumAdmin, (fichcomp, rhs) => new { fichcomp = fichcomp, rhs = rhs })
                            .Where(f => CompareSemaine(FormateDate(f.fichcomp.dDateAdmin), f.rhs.iNumSem, f.rhs.sAnneSem) == 0)
                            .Select(o => new 
                            { 
                                sCodeUCD = o.fichcomp.sCodeUCD,
                                dDateAdmin = o.fichcomp.dDateAdmin,
                                iNb = o.fichcomp.iNb,
                                iPrixAchat = o.fichcomp.iPrixAchat,
                                sNumSeqRHA = o.rhs.sNumSeqRHA,
                                iNumSeqRHS = o.rhs.iNumSeqRHS,
                                dDateEnt = o.rhs.dDateEnt,
                                iNumSem = o.rhs.iNumSem,
                                sAnneSem = o.rhs.sAnneSem
                            })
                            .GroupBy(fichcomp => new { fichcomp.sNumSeqRHA, fichcomp.iNumSeqRHS, fichcomp.sCodeUCD, fichcomp.dDateAdmin, fichcomp.dDateEnt })
                    
                            .Select(agregation =>
                            new
                            {
                                sFiness = _finess,
                                sTypePrest = _sTYP,
                                sAnnee = _year,
                                sPeriode = _period.ToString(),
                                sNumRHA = agregation.Key.sNumSeqRHA,
                                sNumSeqRHS = agregation.Key.iNumSeqRHS.ToString(),
                                sCodeUCD = agregation.Key.sCodeUCD.PadRight(9, ' '),
                                sNb = (agregation.Sum(x => x.iNb)).ToString(),
                                sPrixAchat = (agregation.Sum(x => x.iPrixAchat)).ToString(),
                                sMoisAdmin = agregation.Key.dDateAdmin.Month.ToString(),
                                sAnneeAdmin = agregation.Key.dDateAdmin.Year.ToString(),
                                sDelai = (agregation.Key.dDateAdmin.Subtract(agregation.Key.dDateEnt).TotalDays).ToString()
                            })
                            .OrderBy(total => total.sNumRHA).ThenBy(total => total.sNumSeqRHS).ThenBy(total => total.sCodeUCD).ThenBy(total => total.sAnneeAdmin).ThenBy(total => total.sMoisAdmin).ThenBy(total => total.sNb).ThenBy(total => total.sPrixAchat).ThenBy(total => total.sDelai);

                string ligne = string.Empty;

                // The output file named by MEDFile is overwritten and is created even when no
                // group is produced.
                MED = new StreamWriter(this._medfile, false, System.Text.Encoding.Default);

                // The ordering compares the formatted strings, not numbers, so a sequence number
                // "10" sorts before "9".
                foreach (var res in resultats)
                {                        
                    // Fields are joined with no separator or padding, except the UCD code, which
                    // is padded to 9 characters; a longer code is not cut. The line width
                    // therefore varies with the number of digits in each field.
                    ligne = res.sFiness;
                    ligne += res.sTypePrest;
                    ligne += res.sAnnee;
                    ligne += res.sPeriode;                    
                    ligne += res.sNumRHA;
                    ligne += res.sNumSeqRHS;
                    ligne += res.sCodeUCD;
                    ligne += res.sNb;
                    ligne += res.sPrixAchat;
                    ligne += res.sMoisAdmin;
                    ligne += res.sAnneeAdmin;
                    // The delay is the whole days between the stay entry and the administrative
                    // date. Example: entry on 1 March and administrative date on 4 March give "3",
                    // while an administrative date before entry gives a negative value that the
                    // next test drops.
                    ligne += res.sDelai;

                    // si le délai est négatif, il faut optempérer, cela ne doit pas arriver
                    if(!res.sDelai.Contains('-'))
                        MED.WriteLine(ligne);
                
                    // Resetting ligne is not required for correctness, since the next pass assigns
                    // it again before appending.
                    ligne = string.Empty;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception Level : CtlFichComp -> Totalisation()" + Environment.NewLine + ex.Message, ex.InnerException);
            }
            finally
            {
                if (MED != null)
                    MED.Close();
            }
        }
    }
}
