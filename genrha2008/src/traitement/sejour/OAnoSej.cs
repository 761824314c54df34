using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using genrha2008.commun;
using System.IO;

namespace traitement.sejour
{
    using static eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ;

    /// <summary>
    /// Runs the external generator on one period's stay file, then rewrites its RHA output with
    /// unit data and writes the dissemination log and the correction list. OConfCurr and
    /// sParametres must be set before sFicRHSEnt, because its setter builds paths from both.
    /// </summary>
    public class OAnoSej
    {
        private configuration.OConfig _OConfCurr;
        private string _sParametres;
        private string _sFiness;
        private string _sTrimestre;
        private string _sAnnee;
        private string _sTypTt;
        private List<traitement.format.UM> _lstUM;
        private string _sFicRHSEnt;

        public OAnoSej()
        {
            _sParametres = string.Empty;
            _sFiness = string.Empty;
            _sTrimestre = string.Empty;
            _sAnnee = string.Empty;
            _sTypTt = string.Empty;
            _sFicRHSEnt = string.Empty;
        }

        public configuration.OConfig OConfCurr
        {
            get
            {
                return _OConfCurr;
            }
            set
            {
                _OConfCurr = null;
                if (value != null)
                {
                    _OConfCurr = value;
                }
                else
                {
                    throw new Exception(/*Objet de configuration non spécifié*/eF0YZf0gO(43966));
                }
            }
        }
        public string sParametres
        {
            set
            {
                if (value != null && value != string.Empty)
                {
                    _sParametres = value;
                    // Same finess.year.quarter layout as in OExportation: a value with fewer than
                    // three dot-separated parts throws, and null or empty is ignored.
                    string[] sTbParametres = _sParametres.Split('.');
                    _sFiness = sTbParametres[0];
                    _sTrimestre = sTbParametres[2];
                    _sAnnee = sTbParametres[1];
                }
            }
        }
        public string sTypTt
        {
            set
            {
                _sTypTt = value;
            }
        }
        public List<traitement.format.UM> lstUM
        {
            set
            {
                _lstUM = value;
            }
        }
        public string sFicRHSEnt
        {
            set
            {
                if (value != null && value != string.Empty)
                {
                    FileInfo fInfRHSEnt = new FileInfo(value);
                    if (fInfRHSEnt.Exists)
                    {
                        // The input is copied into the input backup directory under the parameter
                        // name, and all later steps read that copy rather than the caller's path.
                        File.Copy(value, _OConfCurr.sDirSauvIn + @"\" + _sParametres + /*.IN*/eF0YZf0gO(44042), true);
                        _sFicRHSEnt = _OConfCurr.sDirSauvIn + /*\*/eF0YZf0gO(44070) + _sParametres + /*.IN*/eF0YZf0gO(44076);
                    }
                    else
                    {
                        throw new Exception(/*Le fichier RHS en entrée n'est pas renseigné.*/eF0YZf0gO(44104));
                    }
                }
                else
                {
                    throw new Exception(/*Le chemin du fichier RHS en entrée est invalide.*/eF0YZf0gO(44158));
                }
            }
        }
        /// <summary>
        /// Recupere le fichier HP recu en parametre
        /// </summary>
        public string sFicHP
        {
            get
            {
                return _OConfCurr.sDirWks + /*\*/eF0YZf0gO(44356) + _sParametres + /*.sHP*/eF0YZf0gO(44362);
            }
            set
            {
                if (value != null && value != string.Empty)
                {
                    if (File.Exists(value))
                    {
                        // The getter returns the workspace copy path whether or not this setter
                        // has run.
                        File.Copy(value, _OConfCurr.sDirWks + @"\" + _sParametres + /*.sHP*/eF0YZf0gO(44218), true);
                    }
                    else
                    {
                        throw new Exception(/*Le fichier ENCADRAGE n'a pas pu être calculé*/eF0YZf0gO(44236));
                    }
                }
                else
                {
                    throw new Exception(/*Erreur sur récupération du fichier des résultats de l'encadrage.*/eF0YZf0gO(44296));
                }
            }
        }
        public string sFicRHA
        {
            get
            {
                // Each result getter throws FileNotFoundException when the generator did not
                // produce that file, so callers learn of it at access time rather than receiving a
                // dangling path.
                if (!File.Exists(_OConfCurr.sDirWks + @"\" + _sParametres + /*.RHA*/eF0YZf0gO(44386)))
                {
                    throw new FileNotFoundException(/*Fichier RHA non généré.*/eF0YZf0gO(44398));
                }
                return _OConfCurr.sDirWks + /*\*/eF0YZf0gO(44450) + _sParametres + /*.RHA*/eF0YZf0gO(44456);
            }
        }
        public string sFicSHA
        {
            get
            {
                if (!File.Exists(_OConfCurr.sDirWks + @"\" + _sParametres + /*.SHA*/eF0YZf0gO(44474)))
                {
                    throw new FileNotFoundException(/*Fichier SHA non généré.*/eF0YZf0gO(44486));
                }
                return _OConfCurr.sDirWks + /*\*/eF0YZf0gO(44538) + _sParametres + /*.SHA*/eF0YZf0gO(44544);
            }
        }
        public string sFicLEG
        {
            get
            {
                if (!File.Exists(_OConfCurr.sDirWks + @"\" + _sParametres + /*.LEG*/eF0YZf0gO(44562)))
                {
                    throw new FileNotFoundException(/*Fichier LEG non généré.*/eF0YZf0gO(44574));
                }
                return _OConfCurr.sDirWks + /*\*/eF0YZf0gO(44626) + _sParametres + /*.LEG*/eF0YZf0gO(44632);
            }
        }
        public string sFicSTA
        {
            get
            {
                if (!File.Exists(_OConfCurr.sDirWks + @"\" + _sParametres + /*.STA*/eF0YZf0gO(44650)))
                {
                    throw new FileNotFoundException(/*Fichier STA non généré.*/eF0YZf0gO(44662));
                }
                return _OConfCurr.sDirWks + /*\*/eF0YZf0gO(44714) + _sParametres + /*.STA*/eF0YZf0gO(44720);
            }
        }
        public string sFicTRA
        {
            get
            {
                if (!File.Exists(_OConfCurr.sDirWks + @"\" + _sParametres + /*.TRA*/eF0YZf0gO(44738)))
                {
                    throw new FileNotFoundException(/*Fichier TRA non généré.*/eF0YZf0gO(44750));
                }

                return _OConfCurr.sDirWks + /*\*/eF0YZf0gO(44802) + _sParametres + /*.TRA*/eF0YZf0gO(44808);
            }
        }
        public string sFicCORR
        {
            get
            {
                return _OConfCurr.sDirLog + /*\Corrige_RHAs_*/eF0YZf0gO(44820) + _sParametres + /*.txt*/eF0YZf0gO(44826);
            }
        }
        public string sFicSSRHATmp
        {
            get
            {
                return _OConfCurr.sDirWks + /*\*/eF0YZf0gO(44854) + _sParametres + /*.TmpRHAS*/eF0YZf0gO(44860);
            }
        }
        public string sLogANO
        {
            get
            {
                // Reading this property moves the workspace log into the log directory as a side
                // effect; later reads return the same path with nothing left to move.
                if (File.Exists(_OConfCurr.sDirWks + @"\" + _sParametres + /*.txt*/eF0YZf0gO(44890)))
                {
                    File.Copy(_OConfCurr.sDirWks + @"\" + _sParametres + /*.txt*/eF0YZf0gO(44908), _OConfCurr.sDirLog + @"\" + _sParametres + /*.txt*/eF0YZf0gO(44926), true);
                    File.Delete(_OConfCurr.sDirWks + @"\" + _sParametres + /*.txt*/eF0YZf0gO(44952));
                }
                return _OConfCurr.sDirLog + /*\*/eF0YZf0gO(44964) + _sParametres + /*.txt*/eF0YZf0gO(44970);
            }
        }
        private string sLogGenrha
        {
            get
            {
                return _OConfCurr.sDirWks + /*\GENRHA_*/eF0YZf0gO(44990) + _sParametres + /*.log*/eF0YZf0gO(44996);
            }
        }
        public string sLogDIFF
        {
            get
            {
                return _OConfCurr.sDirLog + /*\LOGGE_GEN_*/eF0YZf0gO(45008) + _sParametres + /*.TXT*/eF0YZf0gO(45014);
            }
        }


        public void AnoRHS(string sFicSortie)
        {
            try
            {
                // Both branches run the same three steps in the same order. The RHA file must
                // exist before the correction step, which reads TRA output from the same generator
                // run.
                if (_sTrimestre == /*1*/eF0YZf0gO(45034))
                {
                    GenereRHA();
                    GenereLogPrincipal();
                    GenereCorrection();
                }
                else
                {
                    GenereRHA();
                    GenereLogPrincipal();
                    GenereCorrection();
                }
            }
            catch (Exception e)
            {
                throw new commun.OException(/*Erreur lors de l''anonymisation :*/eF0YZf0gO(45040) + Environment.NewLine + e.Message, e.InnerException);
            }
            finally
            {
            }
        }
        private void GenereCorrection()
        {
            StreamWriter swRHAS = null;
            List<string> listeNums = null;
            try
            {
                // The correction file is rewritten from scratch on every run.
                swRHAS = new StreamWriter(sFicCORR, false, Encoding.Default);

                string[] sTbLignesTRA = File.ReadAllLines(sFicTRA, Encoding.Default);

                // Lines that Parse turns into null are dropped by OfType, which filters out null
                // references.
                var arrRHAinsert = from rha in sTbLignesTRA
                                   select QUATEVIA.API.PP.SSR.CONTROLECOMP.InfosTRA.Parse(rha);
                List<QUATEVIA.API.PP.SSR.CONTROLECOMP.InfosTRA> lstRHAinsert = arrRHAinsert.OfType<QUATEVIA.API.PP.SSR.CONTROLECOMP.InfosTRA>().ToList();

                listeNums = new List<string>();

                // The first line written comes from a default-constructed InfosTRA.
                swRHAS.WriteLine(new QUATEVIA.API.PP.SSR.CONTROLECOMP.InfosTRA().ToString());
                foreach (QUATEVIA.API.PP.SSR.CONTROLECOMP.InfosTRA rha in lstRHAinsert)
                {
                    // Only the first line for each sequence number is kept. For example, numbers
                    // 7, 7, 9 give two lines, for 7 and 9. Contains is a linear search, so the
                    // cost grows with the square of the line count.
                    if (!listeNums.Contains(rha.sNumSeqRHA))
                    {
                        listeNums.Add(rha.sNumSeqRHA);
                        swRHAS.WriteLine(rha.ToString());
                    }
                }

            }
            catch (Exception ex)
            {
                throw new commun.OException(/*Erreur lors de la création du fichier de correction :*/eF0YZf0gO(45106) + Environment.NewLine + ex.Message, ex.InnerException);
            }
            finally
            {
                if (swRHAS != null)
                    swRHAS.Close();
                listeNums = null;
            }
        }
        private void GenereRHA()
        {
            try
            {
                string sVersion = _OConfCurr.sVersion;
                // The leading version letter is stripped before the value is passed. Return code
                // -1 or 1 becomes an exception, and any other code is treated as success.
                switch (AppelDllExternes.goGenrha(_sFicRHSEnt, _sParametres, _sTrimestre, _sAnnee, _sTypTt,
                    sVersion.Replace(/*V*/eF0YZf0gO(45160), ""), _OConfCurr.sDirWks, _OConfCurr.sDirTab))
                {
                    case -1: throw new Exception(/*Le collage cassé n'est pas possible, le fichier RHS n'est pas Lissé.*/eF0YZf0gO(45166));
                    case 1: throw new Exception(/*Une erreur interne est apparue pendant l'exécution du programme.*/eF0YZf0gO(45250));
                }
                AnonymiseCarteIdentite();
            }
            catch (Exception e)
            {
                throw new commun.OException(/*Erreur lors de la construction du RHA :*/eF0YZf0gO(45286) + Environment.NewLine + e.Message, e.InnerException);
            }
            finally
            {
            }
        }
        private void AnonymiseCarteIdentite()
        {
            StreamReader srRHA = null;
            StreamReader srRHSEnt = null;
            StreamWriter swRHATmp = null;
            try
            {
                srRHA = new StreamReader(sFicRHA, Encoding.Default);
                // The RHA line is rebuilt as: the first 39 characters, then a 3-character
                // authorisation and a 1-character hospitalisation type in place of the next 13
                // characters, then 9 spaces, then 33 characters copied from position 52, then a
                // 9-character site number in place of positions 85 to 93, then the remainder from
                // position 94.
                int iLng1RHA = 39;
                int iLng2RHA = 13;
                int iLng3RHA = 85;
                int iLng4RHA = 9;



                srRHSEnt = new StreamReader(_sFicRHSEnt, Encoding.Default);
                // The unit code is read at offset 128 and the year at offset 117, both 4
                // characters long, from each input stay line.
                int iPos1UM = 128;
                int iPos2Annee = 117;
                int iLng1UM = 4;

                swRHATmp = new StreamWriter(sFicRHA + /*.TMP*/eF0YZf0gO(45394),
                                                 false, Encoding.Default);

                string sLstRHSEnt = string.Empty;
                string sLstRHA = string.Empty;
                while ((sLstRHSEnt = srRHSEnt.ReadLine()) != null)
                {
                    string sUM = sLstRHSEnt.Substring(iPos1UM, iLng1UM);
                    string sAnnee = sLstRHSEnt.Substring(iPos2Annee, iLng1UM);
                    // A unit entry matches either a specific year or the literal year value used
                    // as a wildcard; List.Find returns the first match in list order.
                    traitement.format.UM oUM = _lstUM.Find(h => h.CodeUM == sUM && (h.Annee == /*0000*/eF0YZf0gO(50664) || h.Annee == sAnnee));

                    // Input and RHA files are read in lockstep, one line each, so both must list
                    // stays in the same order and with the same count.
                    sLstRHA = srRHA.ReadLine();
                    // PadLeft only pads and never truncates, so a value longer than its width
                    // widens the line and shifts every later column.
                    swRHATmp.WriteLine(/*{0}{1}{2}         {3}{4}{5}*/eF0YZf0gO(45414),
                        sLstRHA.Substring(0, iLng1RHA),
                        oUM.Autorisation.PadLeft(3 , ' '),
                        oUM.TypeHosp.PadLeft(1,' '),
                        string.Empty.PadLeft(9),
                        sLstRHA.Substring(iLng1RHA + iLng2RHA, 33),
                        oUM.FinessGeographique.PadLeft(9,' '),
                        sLstRHA.Substring(iLng3RHA + iLng4RHA));

                }
                swRHATmp.Close();
                srRHA.Close();
                srRHSEnt.Close();
            }
            catch
            {
                // The RHA file is left as it was: the copy of the temp file below is not reached.
                throw;
            }
            finally
            {
                if (srRHA != null)
                {
                    srRHA.Close();
                    srRHA = null;
                }
                if (srRHSEnt != null)
                {
                    srRHSEnt.Close();
                    srRHSEnt = null;
                }
                if (swRHATmp != null)
                {
                    swRHATmp.Close();
                    swRHATmp = null;
                }
            }
            // The temp file replaces the RHA file only after all readers and writers are closed.
            File.Copy(sFicRHA + /*.TMP*/eF0YZf0gO(45460), sFicRHA, true);
            File.Delete(sFicRHA + /*.TMP*/eF0YZf0gO(45480));

        }
        private void GenereLogPrincipal()
        {
            // The reader is opened outside the try, so a missing generator log throws directly
            // instead of going through the catch below.
            StreamReader srLogGenrha = new StreamReader(sLogGenrha, Encoding.Default);
            StreamWriter swLogDiff = null;

            try
            {
                swLogDiff = new StreamWriter(sLogDIFF, false, Encoding.Default);
                //Debut fichier de log
                swLogDiff.WriteLine(/* * LA DIFFUSION REPRESENTATIVE SUBSTITUANT LA DIFFUSION SUR INTERNET DES CHIFFRES RELATIFS A L'ACTIVITE HOSPITALIERE DES ACTEURS DE L'OFFRE DE SOINS PSYCHIATRIQUE EST I*/eF0YZf0gO(45500));
                swLogDiff.WriteLine(/* *   PREPARATION DES RAPPORTS HOSPITALIERS SPECIALISES                    * G E N R H A *                      *    */eF0YZf0gO(45648));
                swLogDiff.WriteLine();
                // The date uses the current culture's format.
                swLogDiff.WriteLine(/* * DATE      : {0} */eF0YZf0gO(45704), System.DateTime.Now.ToString());
                swLogDiff.WriteLine();
                swLogDiff.WriteLine(/*+--------------------------------------------------------------------+--------------------------------------------------------------------+*/eF0YZf0gO(45758));
                swLogDiff.WriteLine(/*| CODE RETOUR PROGRAMME : 00 ERREUR GENERALE DU PROGRAMME            | ERREUR GENERALE DU PROGRAMME                                       |*/eF0YZf0gO(45856));
                swLogDiff.WriteLine(/*| CODE RETOUR PROGRAMME : 01 OK ERREURS RENCONTREES DETAILLEES DANS LE FICHIER LOGGE_GEN| TOUT EST OK MAIS QUESTIONS SUR PERSISTANCE DES ERREURS, ETC.        |*/eF0YZf0gO(45954));
                swLogDiff.WriteLine(/*| CODE RETOUR PROGRAMME : 02 CARACTERES ACCENTUES DETECTES           | CARACTERES ACCENTUES DETECTES - PAS D ENVOI SUR INTERNET           |*/eF0YZf0gO(46052));
                swLogDiff.WriteLine(/*| CODE RETOUR PROGRAMME : 03 ERREURS GRAVES DE REJET EN BDM          | O / (4 OU 5 S/ES - NOMBRE S/ES CORRECT) - GIGO (CALCUL DE CHARGE)  |*/eF0YZf0gO(46150));
                swLogDiff.WriteLine(/*| CODE RETOUR PROGRAMME : 04 ERREURS GRAVES + DE REJETS EN BDM ET ENVOI| ERREURS GRAVES + DE REJETS EN BDM ET ENVOI EN INTERNET           |*/eF0YZf0gO(46248));
                swLogDiff.WriteLine(/*| CODE RETOUR PROGRAMME : 05 ERREURS GRAVES + DE REJETS EN BDM SANS ENV| ERREURS GRAVES + DE REJETS EN BDM SANS ENVOI EN INTERNET   |*/eF0YZf0gO(46346));
                swLogDiff.WriteLine();
                swLogDiff.WriteLine(/*+--------------------------------------------------------------------+--------------------------------------------------------------------+*/eF0YZf0gO(46444));
                swLogDiff.WriteLine();
                //Debut recopie du log principal de l'execution
                string strLigneLu = string.Empty;
                // The generator's own log follows the fixed header unchanged, line by line.
                while ((strLigneLu = srLogGenrha.ReadLine()) != null)
                {
                    swLogDiff.WriteLine(strLigneLu);
                }
            }
            catch
            {
                // The original exception is dropped here, so the log message is the only detail
                // that survives.
                throw new Exception(/*Problème rencontré dans la génération du log principal.*/eF0YZf0gO(46592) + Environment.NewLine);
            }
            finally
            {
                srLogGenrha.Close();
                if (swLogDiff != null)
                    swLogDiff.Close();
            }
        }
        public void Nettoyage()
        {
            // Only the generator log and the temporary RHA file are removed; the result files and
            // the correction file stay in place.
            if (File.Exists(sLogGenrha))
            {
                File.Delete(sLogGenrha);
            }

            if (File.Exists(sFicSSRHATmp))
            {
                File.Delete(sFicSSRHATmp);
            }
        }


        public void Dispose()
        {
            _sAnnee = null;
            _sFicRHSEnt = null;
            _sFiness = null;
            _sParametres = null;
            _sTrimestre = null;
            _sTypTt = null;

        }
    }
}
