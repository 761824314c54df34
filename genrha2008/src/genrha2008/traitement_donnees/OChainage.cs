using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using System.Windows.Forms;


using traitement;
using traitement.format;

namespace genrha2008.traitement_donnees
{
    using commun = global::commun;
    /// <summary>
    /// Instance state carries paths and lists between the public calls; Nettoyage empties the lists
    /// and the sequence map but leaves the path fields as they are.
    /// </summary>
    internal class OChainage
    {
        /// <summary>
        /// Paths start empty rather than null, so the File.Exists checks in Nettoyage and the
        /// empty-string fallback test on _sFicHospP work before any setter runs. The three
        /// collections are always created here, since the fields have no initialisers and are still
        /// null at this point.
        /// </summary>
        public OChainage()
        {
            this._sParametres = string.Empty;
            this._sFiness = string.Empty;
            this._sTrimestre = string.Empty;
            this._sAnnee = string.Empty;
            this._sFicHospP = string.Empty;
            this._sFicAnoH = string.Empty;
            this._sFicSrhaTemp = string.Empty;
            this._sLogEtap1Log = string.Empty;
            this._sLogEtap1Err = string.Empty;
            this._sFicHPP_tmp = string.Empty;
            this._sFicAnoP_sor = string.Empty;
            if (this.LstInfoANOHOSP == null)
                LstInfoANOHOSP = new List<traitement.format.OCohInfo>();
            if (this.LstInfoANOPMSI == null)
                LstInfoANOPMSI = new List<traitement.format.OCohInfo>();
            if (this.CorrespNumSejNumSeq == null)
                CorrespNumSejNumSeq = new Hashtable();
        }


        #region Def des variables et propriétés
        /// <summary>
        /// Supplied by the caller, with the stay number in sID. The getter throws a plain Exception
        /// while the field is null, so Chain_Etape2 fails in UpdateSexeAge if this was never set
        /// and the ANO file has any line. Nettoyage reads the field directly to avoid that throw.
        /// </summary>
        public List<traitement.format.OCohInfo> LstInfoRHS
        {
            get
            {
                if (this._lstInfoRHS == null) throw new Exception("Champ infoRHS non initialisé");
                return this._lstInfoRHS;
            }
            set { this._lstInfoRHS = value; }
        }
        /// <summary>
        /// Every path property reads this object's directories, so it must be set before
        /// sParametres' dependents and before any step. Null is refused with OException, and the
        /// previous value has already been cleared by then.
        /// </summary>
        public configuration.OConfig OConfCurr
        {
            get { return this._OConfCurr; }
            set
            {
                this._OConfCurr = null;
                if (value != null)
                {
                    this._OConfCurr = value;
                }
                else throw new commun.OException("Objet configuration à null");
            }
        }
        /// <summary>
        /// Write-only. The string is split on dots: part 0 goes to _sFiness, part 1 to _sAnnee and
        /// part 2 to _sTrimestre, so "X.Y.Z" stores X, Y and Z in that order. Fewer than three
        /// parts throws IndexOutOfRangeException after _sParametres is already stored. Null or
        /// empty is ignored and keeps the old value. The whole string becomes the suffix of every
        /// generated file name, so set it before the file properties.
        /// </summary>
        public string sParametres { set { if ((value != null) && (value != string.Empty)) { this._sParametres = value; string[] sParamTemp = this._sParametres.Split('.'); this._sFiness = sParamTemp[0]; this._sTrimestre = sParamTemp[2]; this._sAnnee = sParamTemp[1]; } } }

        /// <summary>
        /// Created on first read. checkDoublons appends to it the admin numbers removed from
        /// HPP.sor and from ANOP.sor, so it accumulates over both Etape1 passes until Nettoyage
        /// clears it.
        /// </summary>
        public System.Collections.ArrayList AlLstAdminExclus
        { get { if (this._alLstAdminExclus == null) _alLstAdminExclus = new System.Collections.ArrayList(); return this._alLstAdminExclus; } }
        /// <summary>
        /// Created on first read; checkDoublonsRHS replaces its content with the stay numbers
        /// removed from SSRHA.sor.
        /// </summary>
        public System.Collections.ArrayList AlLstNumSejExclus
        { get { if (this._alLstNumSejExclus == null) _alLstNumSejExclus = new System.Collections.ArrayList(); return this._alLstNumSejExclus; } }

        /// <summary>
        /// Copies the given file, overwriting, to HOSPP_&lt;parametres&gt;.txt in the save
        /// directory and keeps the copy's path, so later steps work on the copy. An absent file
        /// leaves the path empty, which makes Etape1Process_NormaliseHospPmsi use the path given to
        /// _sFicHospP_tmp instead.
        /// </summary>
        public string sFicHospP
        {
            set
            {

                if (File.Exists(value))
                {
                    File.Copy(value, this._OConfCurr.sDirSauvIn + "\\HOSPP_" + this._sParametres + ".txt", true);
                    this._sFicHospP = this._OConfCurr.sDirSauvIn + "\\" + "HOSPP_" + this._sParametres + ".txt";
                }
                else
                {
                    this._sFicHospP = string.Empty;
                }
            }
        }

        /// <summary>
        /// Unlike sFicHospP, the ANOH_&lt;parametres&gt;.txt path is stored even when the source
        /// does not exist. A file already at that path is then used as it stands; if there is none,
        /// the first Etape1 pass fails when it opens the file.
        /// </summary>
        public string sFicAnoH
        {
            set
            {
                if (File.Exists(value))
                {
                    File.Copy(value, this._OConfCurr.sDirSauvIn + "\\ANOH_" + this._sParametres + ".txt", true);
                }
                this._sFicAnoH = this._OConfCurr.sDirSauvIn + "\\" + "ANOH_" + this._sParametres + ".txt";
            }
        }

        /// <summary>
        /// Stored unchecked; checkCoherenceHospMed sorts this file into SSRHAB.out and Nettoyage
        /// deletes it.
        /// </summary>
        public string sFicSrhaTemp
        {
            set
            {
                this._sFicSrhaTemp = value;
            }
        }
        /// <summary>
        /// Handed to Etape2Cs as AnoFile; UpdateSexeAge then rewrites it in place.
        /// </summary>
        public string sFicANO
        {
            get
            {
                return this._OConfCurr.sDirWks + "\\ANO_" + this._sParametres + ".txt";
            }
        }
        /// <summary>
        /// Handed to Etape2Cs as ShaFile.
        /// </summary>
        public string sFicSHA
        {
            get { return this._OConfCurr.sDirWks + "\\SHA_" + this._sParametres + ".txt"; }
        }

        /// <summary>
        /// Each read copies the working step log to ParSSR_Etap1Log&lt;parametres&gt;.log in the
        /// log directory, overwriting, and returns that path. When the working log is absent it
        /// throws OException instead of returning.
        /// </summary>
        public string sLogANO
        {
            get
            {
                if (File.Exists(this._sLogEtap1Log))
                {
                    System.IO.File.Copy(this._sLogEtap1Log, this._OConfCurr.sDirLog + "\\ParSSR_Etap1Log" + this._sParametres + ".log", true);
                }
                else
                {
                    throw new commun.OException("Le fichier d'erreur de l'étape 1 n'existe pas!");
                }
                return this._OConfCurr.sDirLog + "\\ParSSR_Etap1Log" + this._sParametres + ".log";
            }
        }
        /// <summary>
        /// Same as sLogANO for the working error log, copied with the .err extension.
        /// </summary>
        public string sLogANOErr
        {
            get
            {
                if (File.Exists(this._sLogEtap1Err))
                {
                    System.IO.File.Copy(this._sLogEtap1Err, this._OConfCurr.sDirLog + "\\ParSSR_Etap1Err" + this._sParametres + ".err", true);
                }
                else
                {
                    throw new commun.OException("Le fichier d'erreur de l'étape 1 n'existe pas!");
                }
                return this._OConfCurr.sDirLog + "\\ParSSR_Etap1Err" + this._sParametres + ".err";
            }
        }
        /// <summary>
        /// Fallback HOSPP path, read only when sFicHospP found no file. Nettoyage deletes this file
        /// itself, whereas the file given to sFicHospP is only copied.
        /// </summary>
        public string _sFicHospP_tmp { set { this._sFicHPP_tmp = value; } }
        #endregion
        /// <summary>
        /// Every read copies HPP.sor into the save directory, as sFicAnoHNorm does for ANOP.sor.
        /// </summary>
        private string sFicHPP_sor
        {
            // The HOSPP_avant_transform backup is refreshed at every read, so it holds HPP.sor as
            // it was at the last read, including the read in Nettoyage just before the file is
            // deleted.
            get
            {
                if (File.Exists(this._OConfCurr.sDirWks + "\\HPP.sor"))
                {
                    System.IO.File.Copy(this._OConfCurr.sDirWks + "\\HPP.sor", this._OConfCurr.sDirSauvIn + "\\HOSPP_avant_transform_" + this._sParametres + ".txt", true);
                }
                return this._OConfCurr.sDirWks + "\\HPP.sor";
            }
        }
        /// <summary>
        /// ANOP.sor is written by checkNotInEx as the filtered ANOH file and read by Etape1Cs as
        /// AnoHospFile. It is also the stem of several temporary names, and each of those reads
        /// makes a new ANOP_avant_transform copy when the file exists.
        /// </summary>
        private string sFicAnoHNorm
        {
            get
            {
                if (File.Exists(this._OConfCurr.sDirWks + "\\ANOP.sor"))
                {
                    System.IO.File.Copy(this._OConfCurr.sDirWks + "\\ANOP.sor", this._OConfCurr.sDirSauvIn + "\\ANOP_avant_transform_" + this._sParametres + ".txt", true);
                }
                return this._OConfCurr.sDirWks + "\\ANOP.sor";
            }
        }
        /// <summary>
        /// Filtered ANOP written by checkCoherenceHospMedPmsi and handed to Etape2Cs as AnoPmsiTmp.
        /// </summary>
        private string sSsrhaTmpSor { get { return this._OConfCurr.sDirWks + "\\SSRHA.sor"; } }
        /// <summary>
        /// Sort output of checkCoherenceHospMed; countFmt reads it to build the sequence map, and
        /// Etape2Cs gets it as SsrhaTmp.
        /// </summary>
        private string sSsrhaTmpOut { get { return this._OConfCurr.sDirWks + "\\SSRHAB.out"; } }
        /// <summary>
        /// Single parameter file shared by every sort. Each ecritureCSVTmp call overwrites it, so
        /// it always describes the sort about to run.
        /// </summary>
        private string sFicParamTri { get { return this._OConfCurr.sDirWks + "\\SSRHASRTADMIN.out"; } }
        private const string SSP_DBLPRF = @"RECORD";
        private const string SSP_DBLCLE = @"KEYS";


        /// <summary>Méthode principale du chainage</summary>
        public void Chain_Etape1()
        {
            // Order matters: initLogError sets the log paths that every WriteLogs call opens; the
            // ANOH pass fills LstInfoANOHOSP and writes ANOP.sor; the HOSPP pass writes HPP.sor;
            // the join then needs both the list and HPP.sor. Etape1Cs reads the two .sor files
            // from the working directory.
            try
            {
                this.initLogError();
                this.Etape1Prel_NormaliseAno();
                this.Etape1Process_NormaliseHospPmsi();
                this.checkRHSPrelToTraitement();

                ETAPE1SSR.Etape1Cs oEtape1Cs = new ETAPE1SSR.Etape1Cs();
                oEtape1Cs.AnoHospFile = this.sFicAnoHNorm;
                oEtape1Cs.HospPmsiFile = this.sFicHPP_sor;
                oEtape1Cs.OutputDir = this._OConfCurr.sDirWks;
                oEtape1Cs.Process();
                // Kept for Chain_Etape2, whose first sort reads this file, and for Nettoyage,
                // which deletes it.
                this._sFicAnoP_sor = oEtape1Cs.AnoPmsiFile;
            }
            catch (System.Exception eX)
            {
                // Prefixes the step name to the message and passes the caught exception's
                // InnerException, not the caught exception itself, as the new inner exception.
                throw new commun.OException("Chain_Etape1" + System.Environment.NewLine + eX.Message, eX.InnerException);
            }
        }

        /// <summary>
        /// Joins LstInfoANOHOSP with the parsed HPP.sor lines on admin number and rekeys each match
        /// by the HPP stay number. An admission with two stays therefore gives two entries with the
        /// same birth date, sex and reference date, and an admission with no HPP line gives none.
        /// Example: entry A with lines (A, S1) and (A, S2) yields entries S1 and S2.
        /// </summary>
        private void checkRHSPrelToTraitement()
        {
            List<OHOSP_PMSI> lstHPP_PMSI = null;
            try
            {
                string[] lstTemp;
                // Reading sFicHPP_sor here also refreshes its backup copy in the save directory.
                lstTemp = System.IO.File.ReadAllLines(this.sFicHPP_sor, System.Text.Encoding.Default);
                // OfType drops any null that Parse returns, so such a line takes no part in the
                // join.
                lstHPP_PMSI = new List<OHOSP_PMSI>(lstTemp.Select(oRhs => OHOSP_PMSI.Parse(oRhs)).OfType<OHOSP_PMSI>());

                IEnumerable<OCohInfo> result = LstInfoANOHOSP.Join(lstHPP_PMSI, ANO => ANO.sID, HPP => HPP.sNumAdmin, (ANO, HPP) => new OCohInfo() { sID = HPP.sNumSej, DateNaissance = ANO.DateNaissance, Sexe = ANO.Sexe, DateReference = ANO.DateReference });
                // Replaces the list rather than adding to it, so entries from an earlier call on
                // the same instance are gone.
                LstInfoANOPMSI = result.ToList<OCohInfo>();
            }
            catch (System.Exception eX)
            {
                throw new commun.OException("Chain_CreateLstInfo" + System.Environment.NewLine + eX.Message, eX.InnerException);
            }
            finally
            {
                if (lstHPP_PMSI != null) lstHPP_PMSI.Clear();
                lstHPP_PMSI = null;
            }
        }

        /// <summary>Méthode principale du chainage</summary>
        public void Chain_Etape2()
        {
            // The ANOP filtering must come before Etape2Cs. countFmt must follow
            // checkCoherenceHospMed because it reads SSRHAB.out. UpdateSexeAge comes last, since
            // it rewrites the ANO file that Etape2Cs was given and needs the map that countFmt
            // filled.
            try
            {
                checkCoherenceHospMedPmsi();
                checkCoherenceHospMed();
                countFmt();
                Etape2SSR.Etape2Cs oEtape2Cs = new Etape2SSR.Etape2Cs();
                oEtape2Cs.AnoPmsiTmp = this.sSsrhaTmpSor;
                oEtape2Cs.SsrhaTmp = this.sSsrhaTmpOut;
                oEtape2Cs.WksDir = this._OConfCurr.sDirWks;
                oEtape2Cs.ShaFile = this.sFicSHA;
                oEtape2Cs.AnoFile = this.sFicANO;
                oEtape2Cs.sFicLog = this._sLogEtap1Log;
                oEtape2Cs.sFicErr = this._sLogEtap1Err;
                oEtape2Cs.Process();
                UpdateSexeAge();
            }
            catch (System.Exception eX)
            {
                throw new commun.OException("Chain_Etape2" + System.Environment.NewLine + eX.Message, eX.InnerException);
            }
            finally
            {
                // Reading these properties copies both working logs into the log directory, even
                // after a failure. Either one throws OException from here when its working log is
                // absent.
                FileInfo oFicLogAno = new FileInfo(this.sLogANO);
                FileInfo oFicLogAnoErr = new FileInfo(this.sLogANOErr);
            }
        }

        /// <summary>
        /// Maps each sequence number in SSRHAB.out to its stay number through OFmtSSRHAB; for a
        /// repeated sequence number the first line wins. The map is not cleared here, so keys from
        /// an earlier call on the same instance stay until Nettoyage.
        /// </summary>
        private void countFmt()
        {
            StreamReader implStmReaderTMP = null;
            string LigneTmp = string.Empty;
            try
            {
                implStmReaderTMP = new StreamReader(this.sSsrhaTmpOut, System.Text.Encoding.Default);
                while ((LigneTmp = implStmReaderTMP.ReadLine()) != null)
                {
                    traitement.chainage.OFmtSSRHAB oSsrTMP = new traitement.chainage.OFmtSSRHAB(LigneTmp);
                    if (!this.CorrespNumSejNumSeq.Contains(oSsrTMP.sNumSeq))
                    {
                        this.CorrespNumSejNumSeq.Add(oSsrTMP.sNumSeq, oSsrTMP.sNumSej);
                    }
                }
            }
            catch (System.Exception eX)
            {
                throw new commun.OException("countFmtRetourSSR" + System.Environment.NewLine + eX.Message, eX.InnerException);
            }
            finally
            {
                if (implStmReaderTMP != null) implStmReaderTMP.Close();
                implStmReaderTMP = null;
            }
        }

        /// <summary>
        /// Rewrites the ANO file line by line into a .tempSexe file and copies that over the ANO
        /// file only after every line is done, so a failure before the copy leaves the ANO file as
        /// it was. For each line, the stay is found through the sequence number at characters
        /// 52-58, and its identity from LstInfoANOPMSI is compared with its identity from
        /// LstInfoRHS.
        /// </summary>
        private void UpdateSexeAge()
        {
            StreamReader sRdAno = null;
            StreamWriter sWrtAno = null;
            string LigneCurr = null;
            try
            {
                sRdAno = new StreamReader(this.sFicANO, System.Text.Encoding.Default);
                sWrtAno = new StreamWriter(this.sFicANO + ".tempSexe", false, System.Text.Encoding.Default);
                OCohInfo oCohCurr;
                string NumSeQCurr;
                while ((LigneCurr = sRdAno.ReadLine()) != null)
                {
                    // Character 27 of the line; when it is "1", the age field gets "1" without the
                    // RHS reference date being read.
                    string sSSIDXTmp = LigneCurr.Substring(27, 1);
                    OCohInfo oCohRHS;
                    string sSexeNaissance;

                    //N° identifiant le séjour
                    NumSeQCurr = LigneCurr.Substring(52, 7);
                    // Each sequence number in the ANO file must be a key of the map countFmt
                    // built. For an unknown one the indexer gives null, ToString throws, and the
                    // whole rewrite stops. Find returns the first entry with that stay number.
                    oCohCurr = this.LstInfoANOPMSI.Find(p => (p.sID == this.CorrespNumSejNumSeq[NumSeQCurr].ToString()));
                    oCohRHS = this.LstInfoRHS.Find(p => (p.sID == this.CorrespNumSejNumSeq[NumSeQCurr].ToString()));

                    string sAgeCorrige = null;
                    if ((oCohCurr != null) && (oCohRHS != null))
                    {
                        // Two-character code replacing characters 28 and 29: the first for birth
                        // date, the second for sex, each "0" when the two sides agree and "2"
                        // otherwise. Example: the same birth date with a different sex gives "02".
                        sSexeNaissance = (oCohCurr.DateNaissance.CompareTo(oCohRHS.DateNaissance) == 0) ? "0" : "2";
                        sSexeNaissance += (oCohCurr.Sexe.CompareTo(oCohRHS.Sexe) == 0) ? "0" : "2";
                        try
                        {
                            if (!string.IsNullOrEmpty(oCohCurr.DateReference))
                            {
                                // Reference dates are read as ddMMyyyy: characters 0-1 are the
                                // day, 2-3 the month and 4-7 the year. Any failure here or below,
                                // such as non-digits, an impossible date or a short string, lands
                                // in the catch and gives "2".
                                DateTime dRefAno = new DateTime(Convert.ToInt32(oCohCurr.DateReference.Substring(4, 4)), Convert.ToInt32(oCohCurr.DateReference.Substring(2, 2)), Convert.ToInt32(oCohCurr.DateReference.Substring(0, 2)));
                                if (sSSIDXTmp != "1")
                                {
                                    DateTime dRefRHS = new DateTime(Convert.ToInt32(oCohRHS.DateReference.Substring(4, 4)), Convert.ToInt32(oCohRHS.DateReference.Substring(2, 2)), Convert.ToInt32(oCohRHS.DateReference.Substring(0, 2)));
                                    // An RHS reference date earlier than the ANO one gives "2"; an
                                    // equal or later one gives MagicSign_8 of the ANO reference
                                    // string.
                                    if (dRefRHS.CompareTo(dRefAno) < 0) //RHSDateRef < ANODateRef
                                        sAgeCorrige = "2";
                                    else
                                        sAgeCorrige = QUATEVIA.API.PP.COMMUN.MAGIC.MagicSign.MagicSign_8(oCohCurr.DateReference);
                                }
                                else
                                {
                                    // A single "1" (or "2") is padded to the 8 characters the field
                                    // reserves when the line is written.
                                    sAgeCorrige = "1";
                                }
                            }
                            else
                            {
                                // Eight spaces when the ANO side has no reference date.
                                sAgeCorrige = string.Empty.PadLeft(8);
                            }
                        }
                        catch
                        {
                            // This also covers a null RHS reference date, since Substring on null
                            // throws.
                            sAgeCorrige = "2";
                        }
                    }
                    else
                    {
                        // No identity on one side or the other: both codes are "2" and the age
                        // field is blank.
                        sSexeNaissance = "22";
                        sAgeCorrige = string.Empty.PadLeft(8);
                    }
                    // Output layout: characters 0-27 kept, 28-29 the comparison code, 30-206 kept,
                    // 207-214 the age value padded right to 8, 215-245 kept. Every input line must
                    // therefore hold at least 246 characters or Substring throws, and anything
                    // past character 245 is dropped.
                    sWrtAno.WriteLine("{0}{1}{2}{3}{4}", LigneCurr.Substring(0, 28), sSexeNaissance, LigneCurr.Substring(30, 177), sAgeCorrige.PadRight(8), LigneCurr.Substring(215, 31));
                }

                // Both streams are closed before the copy so neither file is held open; the second
                // Close in finally has no effect on an already closed stream.
                sRdAno.Close();
                sWrtAno.Close();
                // Copy then delete rather than move, overwriting the ANO file.
                System.IO.File.Copy(this.sFicANO + ".tempSexe", this.sFicANO, true);
                System.IO.File.Delete(this.sFicANO + ".tempSexe");
            }
            catch (System.Exception eX)
            {
                throw new commun.OException("UpdateSexeAge" + System.Environment.NewLine + eX.Message, eX.InnerException);
            }
            finally
            {
                if (sRdAno != null)
                {
                    sRdAno.Close();
                }
                sRdAno = null;

                if (sWrtAno != null)
                {
                    sWrtAno.Close();
                }
                sWrtAno = null;
            }
        }
        /// <summary>Méthode pour la suppression des fichiers temporaires</summary>
        public void Nettoyage()
        {
            // Deletes each working file whose path is known and exists, then empties the lists and
            // the sequence map. Reading sFicAnoHNorm and sFicHPP_sor here makes one more backup
            // copy of each before it is deleted. Empty path fields simply fail File.Exists.
            if (System.IO.File.Exists(this._sFicSrhaTemp)) System.IO.File.Delete(this._sFicSrhaTemp);
            if (System.IO.File.Exists(this.sFicAnoHNorm)) System.IO.File.Delete(this.sFicAnoHNorm);
            if (System.IO.File.Exists(this._sFicAnoP_sor)) System.IO.File.Delete(this._sFicAnoP_sor);
            if (System.IO.File.Exists(this.sSsrhaTmpSor)) System.IO.File.Delete(this.sSsrhaTmpSor);
            if (System.IO.File.Exists(this.sFicHPP_sor)) System.IO.File.Delete(this.sFicHPP_sor);
            if (System.IO.File.Exists(this._sLogEtap1Err)) System.IO.File.Delete(this._sLogEtap1Err);
            if (System.IO.File.Exists(this._sLogEtap1Log)) System.IO.File.Delete(this._sLogEtap1Log);
            if (System.IO.File.Exists(this._sFicSrhaTemp)) System.IO.File.Delete(this._sFicSrhaTemp);
            if (System.IO.File.Exists(this._sFicHPP_tmp)) System.IO.File.Delete(this._sFicHPP_tmp);
            // The fields are used directly, so a list never created stays null and the LstInfoRHS
            // getter cannot throw.
            if (this._alLstAdminExclus != null) this._alLstAdminExclus.Clear();
            if (this._alLstNumSejExclus != null) this._alLstNumSejExclus.Clear();
            if (this._lstInfoRHS != null) this._lstInfoRHS.Clear();
            if (this.LstInfoANOHOSP != null) this.LstInfoANOHOSP.Clear();
            if (this.LstInfoANOPMSI != null) this.LstInfoANOPMSI.Clear();
            if (this.CorrespNumSejNumSeq != null) this.CorrespNumSejNumSeq.Clear();
        }

        /// <summary>Méthode de disposition de l'objet</summary>
        public void Dispose()
        {
        }


        /// <summary>Méthode de création des fichiers d'entêtes</summary>
        private void initLogError()
        {
            // Both log paths are set here, and WriteLogs opens them, so no logging step may run
            // before this method.
            this._sLogEtap1Log = this._OConfCurr.sDirWks + "\\Etap1Log.log";
            this._sLogEtap1Err = this._OConfCurr.sDirWks + "\\EtapEtap1Err.err";
            string[] sarrParam = new string[3];
            try
            {
                // Deleting the old logs makes WriteLogs' append mode start a fresh pair of files
                // for this run.
                if (System.IO.File.Exists(this._sLogEtap1Log)) System.IO.File.Delete(this._sLogEtap1Log);
                if (System.IO.File.Exists(this._sLogEtap1Err)) System.IO.File.Delete(this._sLogEtap1Err);

                // The header records the versions of two referenced assemblies, as empty text when
                // one is not referenced, and the current local time in the current culture's
                // format.
                sarrParam[0] = getVersion("QUATEVIA.API.PP.COMMUN.MAGIC");
                sarrParam[1] = getVersion("QUATEVIA.Evolutions.Etape1Cs");
                sarrParam[2] = System.DateTime.Now.ToString();
                // With parameters given, WriteLogs formats this header and writes it to both the
                // main log and the error log.
                WriteLogs(genrha2008.service.Log.ENTETE_CHAINAGE, string.Empty, sarrParam);
            }
            catch (System.Exception eX)
            {
                throw new commun.OException("ECRITURE EN-TÊTE DES FICHIERS D'ERREUR" + System.Environment.NewLine + eX.Message, eX.InnerException);
            }
        }

        /// <summary>
        /// Scans the executing assembly's references for an exact name match and returns that
        /// version as text. With several matches the last one wins; when none matches or reflection
        /// fails, the result is empty.
        /// </summary>
        private string getVersion(string assName)
        {
            string sVersion = string.Empty;
            try
            {
                System.Reflection.Assembly ass = System.Reflection.Assembly.GetExecutingAssembly();
                System.Reflection.AssemblyName[] asname = ass.GetReferencedAssemblies();
                foreach (System.Reflection.AssemblyName dll in asname)
                {
                    if (dll.Name == assName)
                        sVersion = dll.Version.ToString();
                }

                return sVersion;
            }
            catch
            {
                return sVersion;
            }
        }

        #region Etape1
        /// <summary>
        /// Four passes over the ANOH copy, each writing a new file next to it: the signature check,
        /// the length and format filter that also fills LstInfoANOHOSP, the uppercase
        /// normalisation, and the sort with key removal into ANOP.sor. Each pass reads the previous
        /// pass's output, so the order cannot change.
        /// </summary>
        private void Etape1Prel_NormaliseAno()
        {
            try
            {
                this.normAnoH_fixMvs(this._sFicAnoH, this._sFicAnoH + ".tmpSorNorm");
                this.normAnoH_KeepValid(this._sFicAnoH + ".tmpSorNorm", this._sFicAnoH + ".tmpSorSksaga");
                this.checkExAnoH(this._sFicAnoH + ".tmpSorSksaga", this._sFicAnoH + ".tmpSorSksagaMvs");
                this.checkNotInEx(this._sFicAnoH + ".tmpSorSksagaMvs");
            }
            catch (System.Exception eX)
            {
                // Rethrows as a plain Exception with the same message and inner exception, so an
                // OException from a sort reaches Chain_Etape1 as a plain Exception.
                throw new Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                // Reading sFicAnoHNorm here also copies the new ANOP.sor to the save directory
                // when it exists.
                if (File.Exists(this.sFicAnoHNorm + ".tempHospPmsiTmpSor.sor")) File.Delete(this.sFicAnoHNorm + ".tempHospPmsiTmpSor.sor");
                if (File.Exists(this._sFicAnoH + ".tmpSorNorm")) File.Delete(this._sFicAnoH + ".tmpSorNorm");
                if (File.Exists(this._sFicAnoH + ".tmpSorSksaga")) File.Delete(this._sFicAnoH + ".tmpSorSksaga");

            }
        }

        /// <summary>
        /// Copies only 225-character lines that do not start with "#" and pass controleFormat, and
        /// records birth date, sex and reference date for each new admin number in LstInfoANOHOSP.
        /// All other lines are counted as rejected. A 225-character line that fails controleFormat
        /// instead stops the whole step with an exception.
        /// </summary>
        private void normAnoH_KeepValid(string sFicAnoH, string sFicAnoHValid)
        {
            StreamReader sRdAnoTemp = new StreamReader(sFicAnoH, System.Text.Encoding.Default);
            StreamWriter sWrtAnoValide = new StreamWriter(sFicAnoHValid, false, System.Text.Encoding.Default);
            string LigneCurr = string.Empty;
            int iNbLigneTmp = 0;
            int iNbLigneTmpKO = 0;
            List<string> lstCle = new List<string>();
            string MessageCleInc = string.Empty;
            string[] lstParam = new string[5];
            try
            {
                while ((LigneCurr = sRdAnoTemp.ReadLine()) != null)
                {
                    iNbLigneTmp++;
                    // For rejected lengths, the admin number is taken from a position that depends
                    // on the length so it can be listed in the error log: position 40 for lengths
                    // 186 and 195, 25 for 45 and 102, and 37 for 133, 135 and 163. Lines of any
                    // other length are counted but not listed.
                    if (LigneCurr.Length != 225)
                    {
                        iNbLigneTmpKO++;
                        if ((LigneCurr.Length == 186) || (LigneCurr.Length == 195))
                        {
                            lstCle.Add(LigneCurr.Substring(40, traitement.format.OFmtRHS.LG_NUM_ADMIN));
                        }
                        if ((LigneCurr.Length == 45) || (LigneCurr.Length == 102))
                        {
                            lstCle.Add(LigneCurr.Substring(25, traitement.format.OFmtRHS.LG_NUM_ADMIN));
                        }
                        if ((LigneCurr.Length == 133) || (LigneCurr.Length == 135) || (LigneCurr.Length == 163))
                        {
                            lstCle.Add(LigneCurr.Substring(37, traitement.format.OFmtRHS.LG_NUM_ADMIN));
                        }
                    }
                    else
                    {
                        if (!LigneCurr.StartsWith("#"))
                        {
                            if (!controleFormat(LigneCurr))
                                throw new System.Exception("Le fichier d'anonymisation (ANO.RHS) contient des lignes invalides." + Environment.NewLine + "Veuillez contacter votre support informatique.");

                            OCohInfo oCohArr = new OCohInfo();
                            // Field positions in a valid line: the admin number from 40 (trimmed),
                            // the reference date at 177-184, the birth date at 195-202 and the sex
                            // at 203.
                            oCohArr.sID = LigneCurr.Substring(40, traitement.format.OFmtRHS.LG_NUM_ADMIN).Trim();
                            oCohArr.DateNaissance = LigneCurr.Substring(195, 8);
                            oCohArr.Sexe = LigneCurr.Substring(203, 1);
                            oCohArr.DateReference = LigneCurr.Substring(177, 8);
                            // The first line for an admin number wins; later lines with the same
                            // number are still written to the output. The lookup scans the whole
                            // list for each line.
                            if (!this.LstInfoANOHOSP.Select(p => p.sID).Contains(oCohArr.sID))
                            {
                                this.LstInfoANOHOSP.Add(oCohArr);
                            }
                            sWrtAnoValide.WriteLine(LigneCurr);
                        }
                        else
                        {
                            iNbLigneTmpKO++;
                        }
                    }
                }

                // Also throws on an empty file, where both counts are 0. Example: 10 lines with 10
                // rejected throws, while 10 lines with 9 rejected carries on.
                if (iNbLigneTmpKO == iNbLigneTmp)
                    throw new System.Exception("Toutes les anonymisations produites sont en erreurs." + Environment.NewLine + "Veuillez contacter votre support informatique.");

                // The count includes "#" lines, but only keys of the listed lengths appear in the
                // key list. The header goes to both logs, the count only to the main log (leaving
                // a blank line in the error log), and the key list only to the error log.
                if (iNbLigneTmpKO != 0)
                {
                    WriteLogs(genrha2008.service.Log.ANOH_MVS_FMT_ENTETE, genrha2008.service.Log.ANOH_MVS_FMT_ENTETE, null);
                    lstParam[0] = iNbLigneTmpKO.ToString();
                    WriteLogs(string.Format(genrha2008.service.Log.ANOH_MVS_FMT_LOG, lstParam), string.Empty, null);
                    foreach (string _sCleTmp in lstCle)
                    {
                        MessageCleInc = MessageCleInc + _sCleTmp + Environment.NewLine;
                    }
                    lstParam[0] = MessageCleInc;
                    WriteLogs(string.Empty, string.Format(genrha2008.service.Log.ANOH_MVS_FMT_ERR, lstParam), null);

                }

            }
            catch (System.Exception eX)
            {
                throw new Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                if (sRdAnoTemp != null) sRdAnoTemp.Close();
                if (sWrtAnoValide != null) sWrtAnoValide.Close();
            }
        }

        /// <summary>
        /// Returns false only when characters 19-21 are "SKS" and characters 23-39 are not all "0";
        /// every other line passes. Callers give it 225-character lines, so the substrings stay in
        /// range; a shorter line would throw and be rethrown with the same message.
        /// </summary>
        private bool controleFormat(string Lg)
        {
            try
            {
                string valSKSA = Lg.Substring(19, 3);
                if (valSKSA == "SKS")
                {
                    string valGA = Lg.Substring(23, 17);
                    if (valGA != string.Empty.PadLeft(17, '0'))
                        return false;
                }
                return true;

            }
            catch (Exception eX)
            {
                throw new System.Exception("" + eX.Message, eX);
            }
        }

        /// <summary>
        /// Inserts one space at position 16 and two at position 79 (counted after the first
        /// insertion), then appends 18 spaces, so each line grows by 21 characters: a 165-character
        /// line becomes 186. A line under 78 characters throws on the second insertion, and the
        /// method then returns 186 spaces.
        /// </summary>
        private string normANOH_readLgQualif(string sLgOrigine)
        {
            int iposCandidP = 16;
            int iposSexe = 79;
            int iposFIN = 18;

            try
            {
                sLgOrigine = sLgOrigine.Substring(0, iposCandidP) + string.Empty.PadLeft(1) + sLgOrigine.Substring(iposCandidP);
                sLgOrigine = sLgOrigine.Substring(0, iposSexe) + string.Empty.PadLeft(2) + sLgOrigine.Substring(iposSexe);
                sLgOrigine += string.Empty.PadLeft(iposFIN);
                return sLgOrigine;

            }
            catch
            {
                return string.Empty.PadLeft(186); ;
            }
        }

        /// <summary>
        /// Splits the input into lines that pass the signature check and rejected ones written to
        /// ANOH_fichier_corrompu.txt. It logs the distinct admin numbers of the rejected lines
        /// (position 40) with their count, and the finally block deletes the rejected file whatever
        /// happens.
        /// </summary>
        private void normAnoH_fixMvs(string sFicEntree, string sFicSortie)
        {
            string sFicCorruptAnoH = string.Empty;
            ArrayList lstCleCorrompu;
            string MessageCleInc = string.Empty;
            string[] lstParam = new string[5];

            try
            {
                sFicCorruptAnoH = OConfCurr.sDirWks + "\\ANOH_fichier_corrompu.txt";

                CheckSortingerreurs(sFicEntree, sFicSortie, sFicCorruptAnoH);

                lstCleCorrompu = getLstCleCorrompue(sFicCorruptAnoH, 40, traitement.format.OFmtRHS.LG_NUM_ADMIN);
                if (lstCleCorrompu.Count > 0)
                {
                    WriteLogs(genrha2008.service.Log.CRC_ANOHOSP, genrha2008.service.Log.CRC_ANOHOSP, null);
                    lstParam[0] = lstCleCorrompu.Count.ToString(CultureInfo.InvariantCulture);
                    WriteLogs(string.Format(genrha2008.service.Log.RES_CRC_ANOHOSP_LOG, lstParam), string.Empty, null);
                    foreach (string _sCleTmp in lstCleCorrompu)
                    {
                        MessageCleInc = MessageCleInc + _sCleTmp.Trim() + Environment.NewLine;
                    }
                    lstParam[0] = MessageCleInc;
                    WriteLogs(string.Empty, string.Format(genrha2008.service.Log.RES_CRC_ANOHOSP_ERR, lstParam), null);
                }
            }
            catch (System.Exception eX)
            {
                throw new System.Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                if (File.Exists(sFicCorruptAnoH)) File.Delete(sFicCorruptAnoH);
                sFicCorruptAnoH = null;
            }
        }

        /// <summary>
        /// Uppercases each line and passes it through OTtPrelimSej.NormaliseLigne in "CorrigeExSep"
        /// mode, with one StringBuilder shared across lines; each input line gives one output line.
        /// </summary>
        private void checkExAnoH(string sInputAno, string sOutputAno)
        {
            StreamReader sRdAno = null;
            StreamWriter sWrtAno = null;

            string LigneCurr = string.Empty;
            StringBuilder oTmpBUilder;
            try
            {
                oTmpBUilder = new StringBuilder();
                sRdAno = new StreamReader(sInputAno, System.Text.Encoding.Default);
                sWrtAno = new StreamWriter(sOutputAno, false, System.Text.Encoding.Default);

                while ((LigneCurr = sRdAno.ReadLine()) != null)
                {
                    sWrtAno.WriteLine(OTtPrelimSej.NormaliseLigne(LigneCurr.ToUpper(), "CorrigeExSep", oTmpBUilder));
                }
            }
            catch (System.Exception eX)
            {
                throw new System.Exception("checkExAnoH" + System.Environment.NewLine + eX.Message, eX);
            }
            finally
            {
                if (sRdAno != null) sRdAno.Close();
                if (sWrtAno != null) sWrtAno.Close();
                LigneCurr = null;
                oTmpBUilder = null;
            }
        }

        /// <summary>
        /// Builds HPP.sor with two sorts driven by SSRHASRTADMIN.out. The first takes the
        /// normalised 27-character copy to a temporary .sor file; the second takes that file to
        /// HPP.sor, with the .tmp file as its error file. checkDoublons then drops from HPP.sor
        /// every line whose admin number at position 7 appears in that error file.
        /// </summary>
        private void Etape1Process_NormaliseHospPmsi()
        {
            CTrier oTriHpp = new CTrier();
            ulong u64NB_LIGNE_EN_SORTIE; ulong u64NB_LIGNE_EN_ENTREE; ulong u64NB_LIGNE_EN_ERREUR_DB; ulong u64NB_LIGNE_EN_ERREUR_DB2;
            string[] lstInfo = new string[5];
            string var_sFicHospP = this._sFicHospP;
            string sLogEtap1ErrTmp = this._sLogEtap1Err + ".tmp";
            // Any error file left by an earlier run is removed first, so the keys read by
            // checkDoublons come from this run's second sort.
            if (System.IO.File.Exists(sLogEtap1ErrTmp)) System.IO.File.Delete(sLogEtap1ErrTmp);
            try
            {
                WriteLogs(genrha2008.service.Log.TRI_HOSPPMSI, genrha2008.service.Log.TRI_HOSPPMSI, null);

                // Fallback for when the sFicHospP setter found no file.
                if (var_sFicHospP == string.Empty) var_sFicHospP = this._sFicHPP_tmp;

                MisEnNormalisationHPP(var_sFicHospP, var_sFicHospP + ".tempHospPmsiTmpSor.sor");
                if (File.Exists(var_sFicHospP + ".tempHospPmsiTmpSor.sor"))
                {
                    // Renames by copy and delete, overwriting any earlier .tempSortOri file.
                    File.Copy(var_sFicHospP + ".tempHospPmsiTmpSor.sor", var_sFicHospP + ".tempSortOri", true);
                    File.Delete(var_sFicHospP + ".tempHospPmsiTmpSor.sor");
                }

                // The five values fill the HOSPPMSI format in order: input, output, error file,
                // key length and a CSV file name; the format decides how the sort uses them.
                lstInfo[0] = var_sFicHospP + ".tempSortOri";
                lstInfo[1] = this.sFicHPP_sor + ".tempHospPmsiTmpSor.sor";
                lstInfo[2] = this._sLogEtap1Err;
                lstInfo[3] = traitement.format.OFmtRHS.LG_NUM_ADMIN.ToString();
                lstInfo[4] = "SSP_MonEnvHospTmp.csv";
                ecritureCSVTmp(genrha2008.service.Ssp_fichier.HOSPPMSI, lstInfo);
                WriteLogs(string.Empty, genrha2008.service.Log.DBL_PARFAITS, null);
                // A nonzero return stops the step; the catch below turns the OException into a
                // plain Exception with the same message.
                if (oTriHpp.LanceTri(this.sFicParamTri, out u64NB_LIGNE_EN_SORTIE, out u64NB_LIGNE_EN_ENTREE) != 0)
                {
                    throw new commun.OException("Tri des fichiers enreg hospmsi tronc et inconnu");
                }
                // The counts from the first sort are the ones reported by checkDoublons. An empty
                // input adds the RES_RAS line to the error log.
                if (u64NB_LIGNE_EN_ENTREE == 0) WriteLogs(string.Empty, genrha2008.service.Log.RES_RAS, null);
                lstInfo[0] = this.sFicHPP_sor + ".tempHospPmsiTmpSor.sor";
                lstInfo[1] = this.sFicHPP_sor;
                lstInfo[2] = sLogEtap1ErrTmp;
                lstInfo[3] = traitement.format.OFmtRHS.LG_NUM_ADMIN.ToString();
                lstInfo[4] = "SSP_MonEnvAnosorHospPmsi.csv";

                ecritureCSVTmp(genrha2008.service.Ssp_fichier.HOSPPMSI, lstInfo);
                // Of the second sort's counts only the last is used, as the error count passed to
                // checkDoublons.
                if (oTriHpp.LanceTri(this.sFicParamTri, out u64NB_LIGNE_EN_ERREUR_DB, out u64NB_LIGNE_EN_ERREUR_DB2) != 0)
                {
                    throw new commun.OException("Tri des fichiers enreg hospmsi tronc et inconnu");
                }

                checkDoublons(this.sFicHPP_sor, u64NB_LIGNE_EN_SORTIE, u64NB_LIGNE_EN_ENTREE, u64NB_LIGNE_EN_ERREUR_DB2, sLogEtap1ErrTmp, 7);
            }
            catch (System.Exception eX)
            {
                throw new System.Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                oTriHpp = null;
                lstInfo = null;
                //On supprime les fichiers tmp
                if (File.Exists(var_sFicHospP + ".tempSortOri")) File.Delete(var_sFicHospP + ".tempSortOri");
                if (File.Exists(this.sFicHPP_sor + ".tempHospPmsiTmpSor.sor")) File.Delete(this.sFicHPP_sor + ".tempHospPmsiTmpSor.sor");
            }
        }

        /// <summary>
        /// Keeps only non-empty lines of exactly 27 characters, uppercased and normalised in
        /// "MisEnNormHPP" mode; empty lines are neither counted nor written. Example: 100 non-empty
        /// lines of which 98 have 27 characters gives 98 output lines and shows the message box,
        /// while 0 valid lines throws.
        /// </summary>
        public void MisEnNormalisationHPP(string sFicEntree, string sFicSortie)
        {
            StreamReader sRdAnoTemp = null;
            StreamWriter sWrtAnoValide = null;
            string LigneCurr = string.Empty;
            StringBuilder oTmpBuilder;
            int iNbLigneVAlid = 0;
            int iNbLigneTotal = 0;
            try
            {
                try
                {
                    oTmpBuilder = new StringBuilder();
                    sRdAnoTemp = new StreamReader(sFicEntree, System.Text.Encoding.Default);
                    sWrtAnoValide = new StreamWriter(sFicSortie, false, System.Text.Encoding.Default);
                    while ((LigneCurr = sRdAnoTemp.ReadLine()) != null)
                    {
                        if (!string.IsNullOrEmpty(LigneCurr))
                        {
                            iNbLigneTotal++;
                            if (LigneCurr.Length == 27)
                            {
                                iNbLigneVAlid++;
                                sWrtAnoValide.WriteLine(OTtPrelimSej.NormaliseLigne(LigneCurr.ToUpper(), "MisEnNormHPP", oTmpBuilder));
                            }
                        }
                    }
                }
                catch
                {
                    // Any failure while reading or writing is replaced by this fixed message, with
                    // no inner exception.
                    throw new System.Exception("Erreur lors de la lecture du fichier HOSPP");
                }

                // Checked after the inner try, so it also throws on a file holding only empty
                // lines.
                if (iNbLigneVAlid == 0)
                {
                    throw new System.Exception("Toutes les hospitalisations produites sont en erreurs." + Environment.NewLine + "Veuillez contacter votre support informatique.");
                }

                if (iNbLigneVAlid != iNbLigneTotal)
                {
                    // Modal message box: the step waits for the user and then carries on with the
                    // valid lines only.
                    MessageBox.Show("HOSPP  est en erreur." + Environment.NewLine + "Une ou plusieurs lignes ont été trouvées non conformes." + Environment.NewLine + "Veuillez corriger votre fichier HOSPP afin qu'il soit conforme au format du WGENRHA.", "WGENRHA - Fichier HOSPP invalide", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception eX)
            {
                throw eX;
            }
            finally
            {
                if (sRdAnoTemp != null) sRdAnoTemp.Close();
                if (sWrtAnoValide != null) sWrtAnoValide.Close();
                LigneCurr = null;
                oTmpBuilder = null;
            }

        }
        #endregion

        #region Etape2
        /// <summary>
        /// Same two-sort pattern as Etape1Process_NormaliseHospPmsi, applied to the uppercased ANOH
        /// file. The first sort writes a temporary CSV and the second writes ANOP.sor with the .tmp
        /// error file. checkDoublons then drops every ANOP.sor line whose admin number at position
        /// 40 appears in that file. Each read of sFicAnoHNorm here may make a new backup copy.
        /// </summary>
        private void checkNotInEx(string sFicAnoH)
        {
            CTrier oTriAnoSsr = new CTrier();
            ulong u64NB_LIGNE_EN_SORTIE; ulong u64NB_LIGNE_EN_ENTREE; ulong u64NB_LIGNE_EN_ERREUR_DB; ulong u64NB_LIGNE_EN_ERREUR_DB2;
            string[] lstParam = new string[5];
            string sLogEtap1ErrTmp = this._sLogEtap1Err + ".tmp";
            if (System.IO.File.Exists(sLogEtap1ErrTmp)) System.IO.File.Delete(sLogEtap1ErrTmp);
            try
            {
                WriteLogs(genrha2008.service.Log.TRI_ANOHOSP, genrha2008.service.Log.TRI_ANOHOSP, null);
                lstParam[0] = sFicAnoH;
                lstParam[1] = this.sFicAnoHNorm + ".tempSortOri.csv";
                lstParam[2] = _sLogEtap1Err;
                lstParam[3] = traitement.format.OFmtRHS.LG_NUM_ADMIN.ToString();
                lstParam[4] = "SSP_MonEnvAno.csv";
                ecritureCSVTmp(genrha2008.service.Ssp_fichier.ANOHOSP, lstParam);
                WriteLogs(string.Empty, genrha2008.service.Log.DBL_PARFAITS, null);

                if (oTriAnoSsr.LanceTri(this.sFicParamTri, out u64NB_LIGNE_EN_SORTIE, out u64NB_LIGNE_EN_ENTREE) != 0)
                {
                    throw new commun.OException("Tri des fichiers prel RHS et MCO");
                }
                if (u64NB_LIGNE_EN_ENTREE == 0) WriteLogs(string.Empty, genrha2008.service.Log.RES_RAS, null);

                lstParam[0] = this.sFicAnoHNorm + ".tempSortOri.csv";
                lstParam[1] = this.sFicAnoHNorm;
                lstParam[2] = sLogEtap1ErrTmp;
                lstParam[3] = traitement.format.OFmtRHS.LG_NUM_ADMIN.ToString();
                lstParam[4] = "SSP_MonEnvErrAvortement.csv";
                ecritureCSVTmp(genrha2008.service.Ssp_fichier.ANOHOSP, lstParam);
                if (oTriAnoSsr.LanceTri(this.sFicParamTri, out u64NB_LIGNE_EN_ERREUR_DB, out u64NB_LIGNE_EN_ERREUR_DB2) != 0)
                {
                    throw new commun.OException("Tri des fichiers prel RHS et MCO");
                }
                checkDoublons(this.sFicAnoHNorm, u64NB_LIGNE_EN_SORTIE, u64NB_LIGNE_EN_ENTREE, u64NB_LIGNE_EN_ERREUR_DB2, sLogEtap1ErrTmp, 40);

            }
            catch (System.Exception eX)
            {
                throw new System.Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                oTriAnoSsr = null;
                lstParam = null;
                //On supprime les fichiers tmp
                if (File.Exists(this.sFicAnoHNorm + ".tempSortOri.csv")) File.Delete(this.sFicAnoHNorm + ".tempSortOri.csv");
            }
        }

        /// <summary>
        /// Reads the distinct trimmed keys at iPos from the sort's error file, adds them to
        /// _alLstAdminExclus, and removes every line carrying one of them from sFicToCheck, so all
        /// lines of a listed key go, not just the extra ones. It then logs the key list when the
        /// third count is nonzero, followed by a summary of the counts. The error file is deleted
        /// in finally.
        /// </summary>
        private void checkDoublons(string sFicToCheck, ulong NbLigneEntree, ulong NbLigneSortie, ulong NbLigneErrSortie, string sFicErrTri, int iPos)
        {
            ArrayList lstNumAdmExclus;
            string[] lstParam;
            try
            {
                lstNumAdmExclus = getLstCleCorrompue(sFicErrTri, iPos, traitement.format.OFmtRHS.LG_NUM_ADMIN);
                if (this._alLstAdminExclus == null) this._alLstAdminExclus = new ArrayList();
                this._alLstAdminExclus.AddRange(lstNumAdmExclus);
                supprimerCleErr(sFicToCheck, lstNumAdmExclus, iPos, traitement.format.OFmtRHS.LG_NUM_ADMIN);
                lstParam = new string[5];

                if (NbLigneErrSortie != 0)
                {
                    WriteLogs(genrha2008.service.Log.DBL_CLE_HOSP, genrha2008.service.Log.DBL_CLE_HOSP, null);
                    lstParam[0] = lstNumAdmExclus.Count.ToString();
                    WriteLogs(string.Format(genrha2008.service.Log.DBL_CLE_HOSP_LOG, lstParam), string.Empty, null);
                    string MessageCleInc = string.Empty;

                    foreach (string _sCleTmp in lstNumAdmExclus)
                    {
                        MessageCleInc = MessageCleInc + _sCleTmp + Environment.NewLine;
                    }

                    lstParam[0] = MessageCleInc;
                    WriteLogs(string.Empty, string.Format(genrha2008.service.Log.DBL_CLE_HOSP_ERR, lstParam), null);
                }
                lstParam[0] = NbLigneEntree.ToString("#N");
                // Unsigned subtraction: if the second and third counts together exceed the first,
                // the result wraps round to a very large number instead of going negative.
                lstParam[1] = (NbLigneEntree - NbLigneSortie - NbLigneErrSortie).ToString("#N");
                lstParam[2] = NbLigneSortie.ToString("#N");
                lstParam[3] = NbLigneErrSortie.ToString("#N");
                WriteLogs(string.Format(genrha2008.service.Log.RES_ENR_ANOHOSP, lstParam), string.Empty, null);
            }
            catch (System.Exception eX)
            {
                throw new System.Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                if (File.Exists(sFicErrTri)) File.Delete(sFicErrTri);
                sFicErrTri = null;
            }
        }

        /// <summary>
        /// Rewrites the file without the lines whose key is in the list. The key is trimmed, as
        /// getLstCleCorrompue trims the keys it lists. A line shorter than iFromPos + iEndPos throws.
        /// </summary>
        private static void supprimerCleErr(string fichierSource, ArrayList ListeCleErr, int iFromPos, int iEndPos)
        {
            StreamReader oStreamReaderTamp = null;
            StreamWriter oStreamWriterTmp = null;
            string LigneCurr = null;
            try
            {
                oStreamReaderTamp = new StreamReader(fichierSource, System.Text.Encoding.Default);
                oStreamWriterTmp = new StreamWriter(fichierSource + ".supprCleErr", false, System.Text.Encoding.Default);

                while ((LigneCurr = oStreamReaderTamp.ReadLine()) != null)
                {
                    // Keys are compared by exact, case-sensitive string equality, and the list is
                    // scanned once for each line.
                    if (!ListeCleErr.Contains(LigneCurr.Substring(iFromPos, iEndPos).Trim()))
                    {
                        oStreamWriterTmp.WriteLine(LigneCurr);
                    }
                }
            }
            catch (System.Exception eX)
            {
                throw new System.Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                if (oStreamReaderTamp != null) oStreamReaderTamp.Close();
                if (oStreamWriterTmp != null) oStreamWriterTmp.Close();
                // Replaces the source by deleting it and copying the filtered file into its place,
                // then removes the filtered file.
                if (File.Exists(fichierSource)) File.Delete(fichierSource);
                File.Copy(fichierSource + ".supprCleErr", fichierSource);
                File.Delete(fichierSource + ".supprCleErr");
                LigneCurr = null;
            }
        }

        /// <summary>
        /// Duplicate removal on the ANOP file from Etape1Cs, keyed by stay number: LG_NUM_SEJ
        /// characters at position 31, where Etape1Cs writes it in a chained line, in the error
        /// file and in the data file. It writes SSRHA.sor.
        /// </summary>
        private void checkCoherenceHospMedPmsi()
        {
            CTrier oTrimCompltDonneesSsrha = new CTrier();
            ulong u64NB_LIGNE_EN_SORTIE;
            ulong u64NB_LIGNE_EN_ENTREE;
            ulong u64NB_LIGNE_EN_ERREUR_DB;
            ulong u64NB_LIGNE_EN_ERREUR_DB2;
            string[] lstParam = new string[5];
            string sLogEtap1ErrTmp = this._sLogEtap1Err + ".tmp";
            if (System.IO.File.Exists(sLogEtap1ErrTmp)) System.IO.File.Delete(sLogEtap1ErrTmp);
            try
            {
                WriteLogs(genrha2008.service.Log.TRI_ANOPMSI, genrha2008.service.Log.TRI_ANOPMSI, null);
                // Comes from Etape1Cs through Chain_Etape1; if Chain_Etape1 has not run, this path
                // is empty and the sort gets an empty input name.
                lstParam[0] = this._sFicAnoP_sor;
                lstParam[1] = this.sSsrhaTmpSor + ".tempSortOri.csv";
                lstParam[2] = _sLogEtap1Err;
                // The key length is LG_NUM_SEJ here, whereas the ANOH and HOSPP sorts use
                // LG_NUM_ADMIN.
                lstParam[3] = traitement.format.OFmtRHS.LG_NUM_SEJ.ToString();
                lstParam[4] = "SSP_MonEnvHospPmsi.csv";
                ecritureCSVTmp(genrha2008.service.Ssp_fichier.ANOPMSI, lstParam);

                WriteLogs(string.Empty, genrha2008.service.Log.DBL_PARFAITS, null);
                if (oTrimCompltDonneesSsrha.LanceTri(this.sFicParamTri, out u64NB_LIGNE_EN_SORTIE, out u64NB_LIGNE_EN_ENTREE) != 0)
                {
                    throw new commun.OException("Tri des fichiers alim ssrha");
                }
                if (u64NB_LIGNE_EN_ENTREE == 0) WriteLogs(string.Empty, genrha2008.service.Log.RES_RAS, null);
                lstParam[0] = this.sSsrhaTmpSor + ".tempSortOri.csv";
                lstParam[1] = this.sSsrhaTmpSor;
                lstParam[2] = sLogEtap1ErrTmp;
                lstParam[3] = traitement.format.OFmtRHS.LG_NUM_SEJ.ToString();
                lstParam[4] = "SSP_MonEnvErrAvortementHospPmsi.csv";
                ecritureCSVTmp(genrha2008.service.Ssp_fichier.ANOPMSI, lstParam);
                if (oTrimCompltDonneesSsrha.LanceTri(this.sFicParamTri, out u64NB_LIGNE_EN_ERREUR_DB, out u64NB_LIGNE_EN_ERREUR_DB2) != 0)
                {
                    throw new commun.OException("Tri des fichiers alim ssrha");
                }
                checkDoublonsRHS(this.sSsrhaTmpSor, sLogEtap1ErrTmp, u64NB_LIGNE_EN_SORTIE, u64NB_LIGNE_EN_ENTREE, u64NB_LIGNE_EN_ERREUR_DB2);
            }
            catch (System.Exception eX)
            {
                throw new System.Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                oTrimCompltDonneesSsrha = null;
                lstParam = null;
                //On supprime les fichiers tmp
                if (System.IO.File.Exists(this.sSsrhaTmpSor + ".tempSortOri.csv")) File.Delete(this.sSsrhaTmpSor + ".tempSortOri.csv");
            }
        }

        /// <summary>
        /// Same as checkDoublons but with stay numbers at position 31, except that
        /// _alLstNumSejExclus is cleared first. It therefore keeps only this call's keys, while
        /// _alLstAdminExclus accumulates.
        /// </summary>
        private void checkDoublonsRHS(string sFicToCheck, string sFicErrTri, ulong NbLigneEntree, ulong NbLigneSortie, ulong NbLigneErrSortie)
        {
            ArrayList lstNumExclus;
            string[] lstParam;
            try
            {
                lstNumExclus = getLstCleCorrompue(sFicErrTri, 31, traitement.format.OFmtRHS.LG_NUM_SEJ);
                if (this._alLstNumSejExclus == null) { _alLstNumSejExclus = new ArrayList(); }
                else
                    this._alLstNumSejExclus.Clear();
                this._alLstNumSejExclus.AddRange(lstNumExclus);
                supprimerCleErr(sFicToCheck, lstNumExclus, 31, traitement.format.OFmtRHS.LG_NUM_SEJ);
                lstParam = new string[5];
                if (NbLigneErrSortie != 0)
                {
                    WriteLogs(genrha2008.service.Log.DBL_CLE_RHS, genrha2008.service.Log.DBL_CLE_RHS, null);
                    lstParam[0] = lstNumExclus.Count.ToString();
                    WriteLogs(string.Format(genrha2008.service.Log.DBL_CLE_RHS_LOG, lstParam), string.Empty, null);
                    string MessageCleInc = string.Empty;
                    foreach (string _sCleTmp in lstNumExclus)
                    {
                        MessageCleInc = MessageCleInc + _sCleTmp + Environment.NewLine;
                    }
                    lstParam[0] = MessageCleInc;
                    WriteLogs(string.Empty, string.Format(genrha2008.service.Log.DBL_CLE_RHS_ERR, lstParam), null);
                }

                lstParam[0] = NbLigneEntree.ToString("#N");
                // Same wrap-round as in checkDoublons when the later counts exceed the first.
                lstParam[1] = (NbLigneEntree - NbLigneSortie - NbLigneErrSortie).ToString("#N");
                lstParam[2] = NbLigneSortie.ToString("#N");
                lstParam[3] = NbLigneErrSortie.ToString("#N");
                WriteLogs(string.Format(genrha2008.service.Log.RES_ENR_ANOPMSI, lstParam), string.Empty, null);
            }
            catch (System.Exception eX)
            {
                throw new System.Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                if (File.Exists(sFicErrTri)) File.Delete(sFicErrTri);
                sFicErrTri = null;
            }
        }

        /// <summary>
        /// Runs one sort of _sFicSrhaTemp into SSRHAB.out with the SSRHAB parameters and removes no
        /// keys afterwards. The log gets the first count, the first minus the second, and the
        /// second.
        /// </summary>
        private void checkCoherenceHospMed()
        {
            CTrier oTriAnoSsr = new CTrier();
            ulong u64NB_LIGNE_EN_SORTIE;
            ulong u64NB_LIGNE_EN_ENTREE;
            string[] lstParam = new string[5];
            try
            {
                WriteLogs(genrha2008.service.Log.TRI_SRHAB, genrha2008.service.Log.TRI_SRHAB, null);
                lstParam[0] = _sFicSrhaTemp;
                lstParam[1] = this.sSsrhaTmpOut;
                lstParam[2] = _sLogEtap1Err;
                lstParam[3] = traitement.format.OFmtRHS.LG_NUM_SEJ.ToString();
                lstParam[4] = "SSP_MonEnvSsrhG.csv";
                ecritureCSVTmp(genrha2008.service.Ssp_fichier.SSRHAB, lstParam);
                WriteLogs(string.Empty, genrha2008.service.Log.DBL_PARFAITS, null);
                if (oTriAnoSsr.LanceTri(this.sFicParamTri, out u64NB_LIGNE_EN_SORTIE, out u64NB_LIGNE_EN_ENTREE) != 0)
                {
                    throw new commun.OException("Tri des fichuiers CS");
                }
                if (u64NB_LIGNE_EN_ENTREE == 0) WriteLogs(string.Empty, genrha2008.service.Log.RES_RAS, null);
                lstParam[0] = u64NB_LIGNE_EN_SORTIE.ToString("#N");
                lstParam[1] = (u64NB_LIGNE_EN_SORTIE - u64NB_LIGNE_EN_ENTREE).ToString("#N");
                lstParam[2] = u64NB_LIGNE_EN_ENTREE.ToString("#N");
                WriteLogs(string.Format(genrha2008.service.Log.RES_ENR_HOSPMSI_SRHAB, lstParam), string.Empty, null);
            }
            catch (System.Exception eX)
            {
                throw new System.Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                oTriAnoSsr = null;
                lstParam = null;
            }
        }
        #endregion

        #region Utility Functions
        /// <summary>
        /// Opens both logs in append mode on each call and closes them, so every entry is flushed
        /// before the next step. With param null, the first string goes verbatim to the main log
        /// and the second to the error log, and an empty string gives a blank line. With param set,
        /// the first string is formatted with param and written to both logs. initLogError must
        /// have set the log paths first, or creating the writers throws.
        /// </summary>
        private void WriteLogs(string sFmtLogLigneTmp, string sFmtLogErrorLigneTmp, string[] param)
        {
            StreamWriter implStmWriterLog = new StreamWriter(this._sLogEtap1Log, true, System.Text.Encoding.Default);
            StreamWriter implStmWriterLogErr = new StreamWriter(this._sLogEtap1Err, true, System.Text.Encoding.Default);
            try
            {
                if (param == null)
                {
                    implStmWriterLog.WriteLine(sFmtLogLigneTmp);
                    implStmWriterLogErr.WriteLine(sFmtLogErrorLigneTmp);
                }
                else
                {
                    implStmWriterLog.WriteLine(sFmtLogLigneTmp, param);
                    implStmWriterLogErr.WriteLine(sFmtLogLigneTmp, param);
                }

            }
            catch (System.Exception eX)
            {
                throw new System.Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                implStmWriterLog.Close();
                implStmWriterLogErr.Close();
            }
        }

        /// <summary>
        /// Overwrites SSRHASRTADMIN.out with format filled by composite formatting. The string[]
        /// converts to the object[] argument array itself, so {0} to {4} take its five entries, and
        /// a placeholder beyond them throws FormatException.
        /// </summary>
        private void ecritureCSVTmp(string format, string[] parametres)
        {

            StreamWriter fmsWrt = new StreamWriter(this.sFicParamTri, false, System.Text.Encoding.Default);
            try
            {
                fmsWrt.Write(format, parametres);
            }
            catch (System.Exception eX)
            {
                throw new System.Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                fmsWrt.Close();
            }
        }

        /// <summary>
        /// Only 225-character lines are checked: characters 8-15 must equal MagicSign_8 of
        /// everything from character 16, or the line goes to the reject file. Lines of any other
        /// length go to the good output unchecked and are handled by normAnoH_KeepValid. Both
        /// output files are created even when empty.
        /// </summary>
        private static void CheckSortingerreurs(string sInput, string sGoodOut, string sRejetOut)
        {
            StreamReader sRdAno = null;
            StreamWriter sWrtAnoValide = null;
            StreamWriter sWrtAnoCorrompu = null;
            string LigneCurr = string.Empty;
            bool bValide = true;
            try
            {
                sRdAno = new StreamReader(sInput, System.Text.Encoding.Default);
                sWrtAnoValide = new StreamWriter(sGoodOut, false, System.Text.Encoding.Default);
                sWrtAnoCorrompu = new StreamWriter(sRejetOut, false, System.Text.Encoding.Default);
                while ((LigneCurr = sRdAno.ReadLine()) != null)
                {
                    bValide = true;
                    if ((LigneCurr.Length == 225))
                    {
                        if (genrha2008.QUATEVIA.API.PP.COMMUN.MAGIC.MagicSign.MagicSign_8(LigneCurr.Substring(16)) != LigneCurr.Substring(8, 8))
                        {
                            bValide = false;
                        }
                    }

                    if (bValide)
                    {
                        sWrtAnoValide.WriteLine(LigneCurr);
                    }
                    else
                    {
                        sWrtAnoCorrompu.WriteLine(LigneCurr);
                    }
                }
            }
            catch (System.Exception eX)
            {
                throw new System.Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                if (sRdAno != null) sRdAno.Close();
                if (sWrtAnoValide != null) sWrtAnoValide.Close();
                if (sWrtAnoCorrompu != null) sWrtAnoCorrompu.Close();
            }
        }

        /// <summary>
        /// Returns the distinct trimmed keys found at Pos over iLength characters, in first-seen
        /// order; an empty file gives an empty list. A line shorter than Pos + iLength throws, as
        /// does an absent file, and both are rethrown as a plain Exception with the same message.
        /// </summary>
        private static ArrayList getLstCleCorrompue(string sFichierLstErreur, int Pos, int iLength)
        {
            StreamReader sRd = null;
            ArrayList opStringCleCorrompueHpp = null;
            string line = string.Empty;
            string sTemp = string.Empty;
            try
            {
                opStringCleCorrompueHpp = new ArrayList();
                sRd = new StreamReader(sFichierLstErreur, System.Text.Encoding.Default);
                while ((line = sRd.ReadLine()) != null)
                {
                    sTemp = line.Substring(Pos, iLength).Trim();
                    if (!opStringCleCorrompueHpp.Contains(sTemp))
                        opStringCleCorrompueHpp.Add(sTemp);
                }
                return opStringCleCorrompueHpp;
            }
            catch (System.Exception eX)
            {
                throw new System.Exception(eX.Message, eX.InnerException);
            }
            finally
            {
                if (sRd != null) sRd.Close();
                line = null;
            }
        }

        #endregion
        /// <summary>
        /// Full parameter string set through sParametres; it is the suffix of every generated file
        /// name.
        /// </summary>
        private string _sParametres;
        private string _sFiness;
        private string _sTrimestre;
        private string _sAnnee;
        private System.Collections.ArrayList _alLstAdminExclus;
        private System.Collections.ArrayList _alLstNumSejExclus;
        private string _sFicHospP;
        private string _sFicAnoH;
        private string _sFicSrhaTemp;
        private string _sLogEtap1Log;
        private string _sLogEtap1Err;
        private string _sFicHPP_tmp;
        /// <summary>
        /// AnoPmsiFile of Etape1Cs; read by checkCoherenceHospMedPmsi and deleted by Nettoyage.
        /// </summary>
        private string _sFicAnoP_sor;
        /// <summary>
        /// Sequence number to stay number, filled by countFmt and read by UpdateSexeAge.
        /// </summary>
        private System.Collections.Hashtable CorrespNumSejNumSeq;

        /// <summary>
        /// One entry per admin number from the valid ANOH lines, filled by normAnoH_KeepValid.
        /// </summary>
        private System.Collections.Generic.List<traitement.format.OCohInfo> LstInfoANOHOSP;
        /// <summary>
        /// Identities keyed by stay number, built by the join in checkRHSPrelToTraitement.
        /// </summary>
        private System.Collections.Generic.List<traitement.format.OCohInfo> LstInfoANOPMSI;

        private System.Collections.Generic.List<traitement.format.OCohInfo> _lstInfoRHS;
        private configuration.OConfig _OConfCurr;
    }
}
