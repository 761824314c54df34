/*
 * Validates and rebuilds a list of unit records (UM) against reference data, collecting errors in
 * the shared GestionErr.ColListErrUM collection. InitialiseLstUMRef builds the reference units and
 * stay details from a fixed-width RHS file. ImportDonneesUM loads candidate units from a text file
 * into a caller-supplied list. CtrlDonneesUM needs lstAutorRef and lstFinessRef set beforehand; it
 * blanks invalid fields and replaces lstUM with a rebuilt list keyed on the reference units.
 * ExhaustiviteUM separately aligns lstUM with the reference codes. CreationLog writes a readable
 * summary and a semicolon file of those errors to paths set through the write-only properties, and
 * AfficheLog opens them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ControlFiness;
using traitement.format;

namespace traitement_donnees.GestionUM
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1025:CodeMustNotContainMultipleWhitespaceInARow", Justification = "Reviewed. Suppression is OK here.")]
    public class OCtrlUM
    {

        private List<UM> _lstUM;

        /// <summary>
        /// Lazily created on first read, so callers never get null; CtrlDonneesUM and Dispose
        /// replace the underlying list.
        /// </summary>
        public List<UM> lstUM
        {
            get
            {
                if (_lstUM == null)
                    _lstUM = new List<UM>();
                return _lstUM;
            }
            set { _lstUM = value; }
        }

        private List<OCohInfo> _lstInfoSEJOUR;

        /// <summary>
        /// Holds one entry per distinct stay identifier read by InitialiseLstUMRef; no other method
        /// of this class reads it back.
        /// </summary>
        public List<OCohInfo> LstInfoSEJOUR
        {
            get
            {
                if (_lstInfoSEJOUR == null)
                    _lstInfoSEJOUR = new List<OCohInfo>();
                return _lstInfoSEJOUR;
            }
            set { _lstInfoSEJOUR = value; }
        }

        private string _sLOgCtrlUM;

        /// <summary>
        /// Write-only; string.Empty throws, while null passes the test. Must be set before
        /// CreationLog, since the constructor leaves the path empty and StreamWriter rejects an
        /// empty path.
        /// </summary>
        public string sLogCtrlUM
        {
            set { if (value != string.Empty)   _sLOgCtrlUM = value;  else throw new Exception("le nom du fichier de log doit être renseigné"); }
        }

        private string _sLOgCtrlUMEXPLOIT;

        /// <summary>
        /// Same rule as sLogCtrlUM, for the semicolon-separated error file.
        /// </summary>
        public string sLogCtrlUMEXPLOIT
        {
            set { if (value != string.Empty)    _sLOgCtrlUMEXPLOIT = value;   else throw new Exception("le nom du fichier exploit doit être renseigné"); }
        }

        private List<UM> _lstUMRef;

        /// <summary>
        /// Reference units, one per distinct CodeUM and Annee pair when filled by
        /// InitialiseLstUMRef; lazily created like lstUM.
        /// </summary>
        public List<UM> lstUMRef
        {
            get
            {
                if (_lstUMRef == null)
                    _lstUMRef = new List<UM>();
                return _lstUMRef;
            }
            set { _lstUMRef = value; }
        }

        private List<AutorMed> _lstAutorRef;

        /// <summary>
        /// Unlike the other lists, reading this before it is set throws, so CtrlDonneesUM fails
        /// with a wrapped error when no authorization codes were supplied.
        /// </summary>
        public List<AutorMed> lstAutorRef
        {
            get
            {
                if (_lstAutorRef == null)
                    throw new Exception("La liste de référence pour les autorisations médicales n'est pas initialisée");
                return _lstAutorRef;
            }
            set { _lstAutorRef = value; }
        }

        /// <summary>
        /// Static: every OCtrlUM instance reads and writes the same list through lstFinessRef, and
        /// Dispose leaves it in place.
        /// </summary>
        private static List<CtrlFiness> _lstFinessRef;

        /// <summary>
        /// Returns null until set; CtrlDonneesUM then throws on its first Where over it.
        /// </summary>
        public List<CtrlFiness> lstFinessRef
        {
            get {                    return _lstFinessRef;}
            set { _lstFinessRef = value; }
        }

        public OCtrlUM()
        {
            _sLOgCtrlUM = string.Empty;
            _sLOgCtrlUMEXPLOIT = string.Empty;
        }

        /// <summary>
        /// Works in two passes: each unit's FINESS and authorization are checked and blanked in
        /// place, then a new list is built from lstUMRef by picking matching units, and that list
        /// replaces lstUM.
        /// </summary>
        public void CtrlDonneesUM()
        {
            try
            {


                foreach (UM UMtmp in lstUM)
                {


                    //----------------------------------
                    // Contrôle de l'existence du finess
                    //----------------------------------

                    if (!String.IsNullOrEmpty(UMtmp.FinessGeographique))
                    {
                        var cfLoc = lstFinessRef.Where(h => h.NoFinessEta == UMtmp.FinessGeographique);
                        // Either an unknown code (121) or a first matching reference row not
                        // flagged Ssr "O" (415) empties the field, which makes the unit eligible
                        // for the no-site fallback searches below.
                        if (cfLoc.Count() == 0)
                        {
                            GestionErr.ColListErrUM.Add(new ErrUM(UMtmp, "121", "Le code finess n'est pas référencé au niveau national pour l'année", UMtmp.FinessGeographique, "1"));
                            UMtmp.FinessGeographique = string.Empty;
                        }
                        else
                            if (cfLoc.First().Ssr != "O")
                            {
                                GestionErr.ColListErrUM.Add(new ErrUM(UMtmp, "415", "Le code finess n'est pas indiqué en SSR pour l'année", UMtmp.FinessGeographique, "1"));
                                UMtmp.FinessGeographique = string.Empty;
                            }
                    }

                    //------------------------------------------
                    // Contrôle de la valeur du code autorisation
                    //------------------------------------------
                    if (!lstAutorRef.Select(e => e.CodeAutorMed).Contains(UMtmp.Autorisation))
                    {
                        GestionErr.ColListErrUM.Add(new ErrUM(UMtmp, "122", "Le code autorisation doit être toujours renseigné", UMtmp.Autorisation, "1"));
                        UMtmp.Autorisation = string.Empty.PadLeft(3, ' ');
                    }
                }

                // Collects the rebuilt units; it becomes lstUM at the end.
                List<UM> lstUmSansDoublon = new List<UM>();
                List<UM> lstUmARechercher = new List<UM>();

                //--------------------------------------------------
                // Controle de l'exhaustivité par rapport à finess
                //--------------------------------------------------
                if (lstFinessRef.Where(e => e.Annee == "O").ToList().Count() != 0)
                {
                    foreach (UM UMtmp in lstUMRef)
                    {

                        // on prend le premier
                        lstUmARechercher = lstUM.Where(e => e.CodeUM == UMtmp.CodeUM && lstFinessRef.Where(h => h.NoFinessEta == e.FinessGeographique && h.Ssr == "O").Count() != 0).ToList();

                        if (lstUmARechercher.Count != 0)
                        {
                            UM UMLoc = UM.Copy(lstUmARechercher.ToList().First());
                            lstUmSansDoublon.Add(UMLoc);
                            continue;
                        }

                        //-------------------------------------------------------------------------
                        // pour les établissements non rattaché à un finess sur un finess existant
                        //-------------------------------------------------------------------------
                        lstUmARechercher.Clear();
                        // Fallback is a unit with the same code and an empty site, which includes
                        // units whose FINESS was blanked in the first pass.
                        lstUmARechercher = lstUM.Where(e => e.CodeUM == UMtmp.CodeUM && e.FinessGeographique == string.Empty).ToList();

                        if (lstUmARechercher.ToList().Count() != 0)
                        {
                            UM UMLoc = UM.Copy(lstUmARechercher.First());
                            lstUmSansDoublon.Add(UMLoc);
                        }
                    }
                }
                else
                {
                    // In this branch every reference entry adds exactly one row, so the result has
                    // one row per entry of lstUMRef. The site's year string must contain the
                    // reference year: with Annee "20172018" on the last matching SSR row,
                    // reference year "2018" matches and "2019" does not.
                    foreach (UM UMtmp in lstUMRef)
                    {

                        lstUmARechercher.Clear();
                        // on prend le premier
                        try
                        {
                            // A unit whose site is not a rehabilitation site in the reference list
                            // has no year to compare (an empty one), so only that unit is left out.
                            lstUmARechercher = lstUM.Where(e => e.CodeUM == UMtmp.CodeUM && lstFinessRef.Where(h => h.NoFinessEta == e.FinessGeographique && h.Ssr == "O").Select(h => h.Annee).DefaultIfEmpty(string.Empty).Last().Contains(UMtmp.Annee)).ToList();
                        }
                        catch (InvalidOperationException)
                        {
                            // Any InvalidOperationException from the search counts as no match and
                            // sends the entry to the no-site fallback.
                            lstUmARechercher = new List<UM>();
                        }


                        if (lstUmARechercher.Count != 0)
                        {
                            UM UMLoc = UM.Copy(lstUmARechercher.ToList().First());
                            // Stamped with the reference year so that the rows of one code can be
                            // ordered by year below.
                            UMLoc.Annee = UMtmp.Annee;
                            lstUmSansDoublon.Add(UMLoc);
                            continue;
                        }

                        //-------------------------------------------------------------------------
                        // pour les établissements non rattaché à un finess sur un finess existant
                        //-------------------------------------------------------------------------
                        lstUmARechercher.Clear();
                        lstUmARechercher = lstUM.Where(e => e.CodeUM == UMtmp.CodeUM && e.FinessGeographique == string.Empty).ToList();

                        if (lstUmARechercher.ToList().Count() != 0)
                        {
                            UM UMLoc = UM.Copy(lstUmARechercher.First());
                            UMLoc.Annee = UMtmp.Annee;
                            lstUmSansDoublon.Add(UMLoc);
                        }
                        else
                        {
                            // Nothing matched at all, so a row with only code and year is added to
                            // keep the reference entry present; its other fields are whatever a
                            // new UM holds.
                            UM UMLoc = new UM();
                            UMLoc.CodeUM = UMtmp.CodeUM;
                            UMLoc.Annee = UMtmp.Annee;
                            lstUmSansDoublon.Add(UMLoc);
                        }
                    }

                    //-------------------------------------------------------------------
                    // Traitement des établissements non présents dans le fichier UMRef
                    //------------------------------------------------------------------

                    List<String> LstStrCodeUMDistinct = lstUmSansDoublon.Select(e => e.CodeUM).Distinct().ToList();

                    foreach (string CodeUmCurr in LstStrCodeUMDistinct)
                    {
                        // Annee is ordered as a string, which puts four-digit years in numeric
                        // order, for example 2016 before 2017.
                        List<UM> lstRowTmp = lstUmSansDoublon.Where(h => h.CodeUM == CodeUmCurr).OrderBy(e => e.Annee).ToList();

                        // Only the earliest row is filled, and only when the latest has a site.
                        // With rows 2016 (no site), 2017 (no site) and 2018 (site S), the 2016 row
                        // takes S, its authorization and hosp type, and 2017 stays empty.
                        if (lstRowTmp.First().FinessGeographique == string.Empty && lstRowTmp.Last().FinessGeographique != string.Empty)
                        {
                            lstRowTmp.First().Autorisation = lstRowTmp.Last().Autorisation;
                            lstRowTmp.First().FinessGeographique = lstRowTmp.Last().FinessGeographique;
                            lstRowTmp.First().TypeHosp = lstRowTmp.Last().TypeHosp;
                        }
                    }
                }



                // Clearing first also empties the old list object for anyone else holding it, such
                // as a list passed in through the setter, before the rebuilt list takes its place.
                this.lstUM.Clear();
                this.lstUM = lstUmSansDoublon;
            }
            catch (Exception ex)
            {
                // The new exception carries the original message text and the original's inner
                // exception, not the original exception itself.
                throw new Exception("OCtrlUM : Erreur sur le contrôle des données du fichier UM" + Environment.NewLine + ex.Message
                                     , ex.InnerException);
            }
        }

        /// <summary>
        /// Appends parsed units to the given list, skipping null results and any unit whose
        /// ToString() equals one already in the list, whether it was there before the call or added
        /// earlier in it.
        /// </summary>
        public void ImportDonneesUM(List<UM> lstUmARemplir, string sFicAImporter)
        {
            StreamReader sr = null;
            string strLoc = string.Empty;
            // Line counter, 1 for the first line; passed by ref, so any change UM.Parse makes
            // carries into later counts.
            int nRIMP = 0;

            try
            {
                // Uses the system's default ANSI encoding, as do the other files read and written
                // here.
                sr = new StreamReader(sFicAImporter, Encoding.Default);

                while ((strLoc = sr.ReadLine()) != null)
                {
                    nRIMP++;

                    UM UmTmp = UM.Parse(strLoc, ref nRIMP);

                    if (UmTmp != null)
                    {
                        // A linear search for each line, so import time grows with the square of
                        // the line count.
                        if (lstUmARemplir.Find(j => j.ToString() == UmTmp.ToString()) == null)
                            lstUmARemplir.Add(UmTmp);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors reach the caller as OTraitementException, unlike the plain Exception used
                // by the other methods.
                throw new OTraitementException("OCtrlUM : Problème dans l'import des données UM" + Environment.NewLine + ex.Message
                                                , ex.InnerException);
            }
            finally
            {
                // Closes the reader even when a read or parse fails partway through the file.
                if (sr != null)
                    sr.Close();

                sr = null;
                strLoc = null;
            }
        }

        /// <summary>
        /// Adds reference units whose code is missing from lstUM, then removes, with error 120,
        /// every unit whose code is absent from lstUMRef.
        /// </summary>
        public void ExhaustiviteUM()
        {
            try
            {
                //Contrôle de l'exhaustivité 

                foreach (UM UMRef in lstUMRef)
                {
                    // Matching is by code only, so a code present for any year blocks reference
                    // entries of other years. The item added is the reference object itself,
                    // shared with lstUMRef.
                    UM UMtmp = lstUM.Find(h => h.CodeUM == UMRef.CodeUM);
                    if (UMtmp == null)
                    {
                        lstUM.Add(UMRef);
                    }

                }

                //Contrôle de l'exhaustivité 

                UM UMRefTrouvee;

                // Walks backwards so that RemoveAt(i - 1) only shifts items already visited. With
                // three units and the second unknown, indexes run 2, 1 (removed), 0.
                for (int i = lstUM.Count; i > 0; i--)
                {
                    UMRefTrouvee = lstUMRef.Find(h => h.CodeUM == lstUM[i - 1].CodeUM);

                    if (UMRefTrouvee == null)
                    {
                        // contrôle du code UM non référencé
                        GestionErr.ColListErrUM.Add(new ErrUM(lstUM[i - 1]
                            , "120"// le code doit be référencé dans le fichier UMRef
                            , "Le code UM n'est pas référencé  dans le fichier UMRef"
                            , lstUM[i - 1].CodeUM
                            , "1"));

                        lstUM.RemoveAt(i - 1);
                    }
                }
            }
            catch(Exception ex)
            {
                throw new Exception("La controle sur l'exhaustivité pour les UM a échoué."+ Environment.NewLine + ex.Message
                                     , ex.InnerException);
            }
        }

        /// <summary>
        /// A line shorter than 135 characters makes Substring throw; the read then stops with a
        /// wrapped error, leaving the lists as filled up to that point.
        /// </summary>
        public void InitialiseLstUMRef(string sFichierRHS)
        {
            StreamReader sr = null;
            string strIn = string.Empty;

            try
            {
                // Both lists are replaced, so a second call does not keep entries from an earlier
                // file.
                lstUMRef = new List<UM>();
                LstInfoSEJOUR = new List<OCohInfo>();

                sr = new StreamReader(sFichierRHS, Encoding.Default);

                while ((strIn = sr.ReadLine()) != null)
                {
                    UM UmTmp = new UM();

                    // Zero-based offsets: code at 128–131, authorization at 132–134, year at
                    // 117–120.
                    UmTmp.CodeUM = strIn.Substring(128, 4);
                    UmTmp.Autorisation = strIn.Substring(132, 3);
                    UmTmp.Annee = strIn.Substring(117, 4);

                    // The key is code and year concatenated. Both are 4 characters, so
                    // "0101"+"2017" cannot collide with another pair. A later line with the same
                    // pair keeps the first line's authorization.
                    if (!lstUMRef.Select(e => e.CodeUM + e.Annee).Contains(UmTmp.CodeUM + UmTmp.Annee))
                        this.lstUMRef.Add(UmTmp);

                    OCohInfo InfoTmp = new OCohInfo();

                    // The stay identifier is trimmed; the dates and sex are kept as raw characters
                    // without parsing.
                    InfoTmp.sID = strIn.Substring(25, 7).Trim();
                    InfoTmp.DateNaissance = strIn.Substring(80, 8);
                    InfoTmp.Sexe = strIn.Substring(88, 1);
                    InfoTmp.DateReference = strIn.Substring(64, 8);

                    // The first line for each identifier wins.
                    if (!LstInfoSEJOUR.Select(e => e.sID).Contains(InfoTmp.sID))
                        LstInfoSEJOUR.Add(InfoTmp);
                }
            }
            catch(Exception ex)
            {
                throw new Exception("Erreur dans l'initialisation des données de références pour les controles UM avec les RHS" + Environment.NewLine + ex.Message
                                     , ex.InnerException);
            }
            finally
            {
                if (sr != null)
                    sr.Close();

                sr = null;
                strIn = null;
            }
        }

        /// <summary>
        /// Writes the summary first, so a failure there prevents the semicolon file from being
        /// written.
        /// </summary>
        public void CreationLog()
        {
            try
            {
                logExploit();

                logExploitPourExploit();
            }
            catch (Exception ex)
            {
                throw new Exception("OCtrlUM : Problème dans la création du fichier log"
                                    + Environment.NewLine + "Fichier : " + Environment.NewLine + ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Summarizes the whole shared error collection, so entries added by other code are counted
        /// too; the file is overwritten on each call.
        /// </summary>
        private void logExploit()
        {
            StreamWriter swErrCoh = new StreamWriter(_sLOgCtrlUM, false, Encoding.Default);

            try
            {
                swErrCoh.WriteLine("Log des signalements de l'outil 'controle UM'                                                 (OCtrlUM V3_1)");
                swErrCoh.WriteLine("Contrôle de cohérence du fichier UM");
                swErrCoh.WriteLine();
                swErrCoh.WriteLine("Date d'exécution : {0}", DateTime.Now.ToString());
                swErrCoh.WriteLine("Le fichier UMref pour la substitution d'UM est : ");
                swErrCoh.WriteLine();

                swErrCoh.WriteLine("Niveau de signalement 0 : pas de signalement");
                // Level totals come from TypeErr; a per-code line is written only for codes with
                // at least one error.
                swErrCoh.WriteLine("-Signalements de niveau 0 : {0} ligne(s) de fichier", GestionErr.ColListErrUM.FindAll(e => e.TypeErr == "0").Count);
                if (GestionErr.ColListErrUM.FindAll(e => e.TypeErr == "0").Count > 0)
                    swErrCoh.WriteLine("Dont :");

                List<ErrUM> lstErr = (from err in GestionErr.ColListErrUM where err.CodeErr == "120" select err).ToList();
                if (lstErr.Count > 0)
                    swErrCoh.WriteLine("     Pour le contrôle COH 120 : {0} signalements", lstErr.Count);

                swErrCoh.WriteLine();

                swErrCoh.WriteLine("Signalements de niveau 1 : les zones reçues n'ont pas de code valeur valide, renommées à blanc");
                swErrCoh.WriteLine("-Signalements de niveau 1 : {0} ligne(s) de fichier", GestionErr.ColListErrUM.FindAll(e => e.TypeErr == "1").Count);
                if (GestionErr.ColListErrUM.FindAll(e => e.TypeErr == "1").Count > 0)
                    swErrCoh.WriteLine("Dont :");

                lstErr = (from err in GestionErr.ColListErrUM where err.CodeErr == "121" select err).ToList();
                if (lstErr.Count > 0)
                    swErrCoh.WriteLine("     Pour le contrôle COH 121 : {0} signalements", lstErr.Count);

                lstErr = (from err in GestionErr.ColListErrUM where err.CodeErr == "122" select err).ToList();
                if (lstErr.Count > 0)
                    swErrCoh.WriteLine("     Pour le contrôle COH 122 : {0} signalements", lstErr.Count);

                lstErr = (from err in GestionErr.ColListErrUM where err.CodeErr == "415" select err).ToList();
                if (lstErr.Count > 0)
                    swErrCoh.WriteLine("     Pour le contrôle COH 415 : {0} signalements", lstErr.Count);
            }
            catch (Exception ex)
            {
                // Rethrowing with throw ex makes the stack trace start here; the finally block
                // still closes the file.
                throw ex;
            }
            finally
            {
                if (swErrCoh != null)
                {
                    // Close flushes buffered lines to disk before the handle is released.
                    swErrCoh.Close();
                    swErrCoh.Dispose();
                }
            }
        }

        /// <summary>
        /// Writes one line per error in collection order, as "UM;" then nObs, code and value, for
        /// example "UM;7;122;X1" for nObs 7.
        /// </summary>
        private void logExploitPourExploit()
        {
            StreamWriter swErrCohExploit = new StreamWriter(_sLOgCtrlUMEXPLOIT, false, Encoding.Default);

            try
            {
                swErrCohExploit.WriteLine("ObjCS;OBS;CODE ERREUR;VALEUR ERREUR");

                foreach (ErrUM err in GestionErr.ColListErrUM)
                {
                    swErrCohExploit.WriteLine("UM;{0};{1};{2}"
                                                , err.ObjetErr.nObs
                                                , err.CodeErr
                                                , err.ValeurErr
                                              );
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (swErrCohExploit != null)
                {
                    swErrCohExploit.Close();
                    swErrCohExploit.Dispose();
                }
            }
        }

        /// <summary>
        /// Opens each existing log with the program the shell associates with it, exploit file
        /// first. Any error, such as a missing association, is swallowed, so display never fails
        /// the caller.
        /// </summary>
        public void AfficheLog()
        {
            try
            {
                if (File.Exists(_sLOgCtrlUMEXPLOIT))
                    System.Diagnostics.Process.Start(_sLOgCtrlUMEXPLOIT);

                if (File.Exists(_sLOgCtrlUM))
                    System.Diagnostics.Process.Start(_sLOgCtrlUM);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Drops references: lstUM and lstUMRef come back empty on the next read, lstAutorRef
        /// throws until set again, and the static FINESS list is kept. LstInfoSEJOUR is cleared
        /// first, which also empties it for any other holder.
        /// </summary>
        public void Dispose()
        {
            lstUM = null;
            lstUMRef = null;
            lstAutorRef = null;
            if (_lstInfoSEJOUR != null)
                _lstInfoSEJOUR.Clear();
            _lstInfoSEJOUR = null;
        }
    }
}
