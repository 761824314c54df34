/*
 * Writes two text logs summarizing the errors found by a file check. The general log holds a
 * header, the number of lines read, the total error count and one count per selected error code.
 * The detailed log holds one line per group of errors that share an administrative number, UCD
 * code and line number, followed by that group's error codes. Callers set the properties first and
 * then call GenereLog, which writes the general log and then the detailed one. Both files are
 * overwritten on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using QUATEVIA.API.PP.SSR.CtlFichComp;
using CST = QUATEVIA.API.PP.SSR.CtlFichComp.SSR_FICHCOMPCodesErreurs;
using CtlFichComp.COMMUN;
using CtlFichComp.COMMUN.Log;

namespace CtlFichComp.DOMAINE
{
   public class Log
   {
      private string _sFiness;
      private int _iPeriode;
      private string _sAnnee;
      private string _sNomTYP;
      private string _sNomLogGeneral;
      private string _sNomLogDetaille;
      /// <summary>
      /// Both logs read this list: the general log keeps only codes listed in
      /// SSR_FICHCOMPCodesErreurs.OLstErrFichComp, while the detailed log uses every entry. The
      /// constructor leaves it null, so it must be assigned before GenereLog, or the LINQ calls
      /// throw.
      /// </summary>
      private List<ErreurFichComp> _OlstErr;
      /// <summary>
      /// Errors not tied to an identified line. They are added to the total in the general log and
      /// reported on their own line when above zero. This field can only be set, not read.
      /// </summary>
      private int _iNbErrNonID;
      /// <summary>
      /// Number of lines read, printed as-is in the general log. This field can only be set, not
      /// read.
      /// </summary>
      private int _iNbLues;

      public string sFiness { get { return this._sFiness; } set { this._sFiness = value; } }
      public int iPeriode { get { return this._iPeriode; } set { this._iPeriode = value; } }
      public string sAnnee { get { return this._sAnnee; } set { this._sAnnee = value; } }
      public string sNomTYPfichier { get { return this._sNomTYP; } set { this._sNomTYP = value; } }
      public string sNomLogGeneral { get { return this._sNomLogGeneral;  }set { this._sNomLogGeneral = value; } }
      public string sNomLogDetaile { get { return this._sNomLogDetaille; } set { this._sNomLogDetaille = value; } }
      public List<ErreurFichComp> OLstErr { get { return this._OlstErr; } set { this._OlstErr = value; } }
      public int iNbErrNonID { set { this._iNbErrNonID = value; } }
      public int iNbLues { set { this._iNbLues = value; } }

      /// <summary>
      /// Only the string fields get values here; the error list stays null, and the period and
      /// counters stay zero.
      /// </summary>
      public Log()
      {
         this._sFiness = string.Empty;
         this._sAnnee = string.Empty;
         this._sNomLogGeneral = string.Empty;
         this._sNomLogDetaille = string.Empty;
      }

      /// <summary>
      /// The general log is written first, so if it fails the detailed log is not written at all.
      /// Any exception is rethrown with the function name prepended to its message.
      /// </summary>
      public void GenereLog()
      {
         try
         {
            GenereLogGeneral();
            GenereLogDetaille();
         }
         catch (Exception ex)
         {
            throw new Exception("Generation du Fichier Compare'" + 
                                System.Environment.NewLine + "Fonction : GenereLog" + 
                                System.Environment.NewLine + ex.Message, ex.InnerException);
         }
      }

      private void GenereLogGeneral()
      {
         // Passing false for append creates or truncates the file. The text is written in the
         // system's default encoding.
         StreamWriter fluxLogGeneral = new StreamWriter(this._sNomLogGeneral, false, Encoding.Default);
         List<ErreurFichComp> lErrTotal = null;

         try
         {
            fluxLogGeneral.WriteLine(Constante.sLOG_HEADER);
            fluxLogGeneral.WriteLine(Constante.sLOG_NOM_TYPFICHIER, this._sNomTYP);
            fluxLogGeneral.WriteLine();
            fluxLogGeneral.WriteLine(Constante.sLOG_DATE, DateTime.Now.ToString());
            fluxLogGeneral.WriteLine(Constante.sLOG_VERSIONCTL, OConfig.AssemblyVersion);
            fluxLogGeneral.WriteLine(Constante.sLOG_TITRECONTRLOG);
            fluxLogGeneral.WriteLine();

            // The filtered list is used for both the total and the per-code counts; unfiltered
            // errors appear only in the detailed log.
            lErrTotal = GetListErreurFiltre();

            fluxLogGeneral.WriteLine(Constante.sLOG_NBLIGNESDAHA, this._iNbLues);
            // The total adds the filtered errors to the unidentified ones, for example 3 filtered
            // plus 2 unidentified prints 5.
            fluxLogGeneral.WriteLine(Constante.sLOG_NBLIGNESERR, lErrTotal.Count + this._iNbErrNonID);

            if (lErrTotal.Count > 0)
            {
               fluxLogGeneral.WriteLine(Constante.sLOG_TITREDETAILLE);
            }
            if (this._iNbErrNonID > 0)
            {
               fluxLogGeneral.WriteLine(Constante.sLOG_ERR_NONID, this._iNbErrNonID);
               fluxLogGeneral.WriteLine(Constante.sLOG_ERR_NONID_ERRDETAIL);
            }

            // Each block below counts one code and writes its line only when the count is nonzero.
            // A filtered code not checked here still counts in the total but gets no line of its
            // own.
            List<ErreurFichComp> lErrors = lErrTotal.Where(f => f.sCode_Err == CST.sErr_L1FINESS).ToList();

            if (lErrors.Count > 0)
            {
               fluxLogGeneral.WriteLine(Constante.sLOG_ERR_L1FINESS, lErrors.Count);
            }

            lErrors = lErrTotal.Where(f => f.sCode_Err == CST.sErr_L1PERIODE).ToList();
            if (lErrors.Count > 0)
            {
               fluxLogGeneral.WriteLine(Constante.sLOG_ERR_L1PERIODE, lErrors.Count);
            }

            lErrors = lErrTotal.Where(f => f.sCode_Err == CST.sErr_L1ANNEE).ToList();
            if (lErrors.Count > 0)
            {
               fluxLogGeneral.WriteLine(Constante.sLOG_ERR_L1ANNEE, lErrors.Count);
            }

            lErrors = lErrTotal.Where(f => f.sCode_Err == CST.sErr_L1DEFINTYP).ToList();
            if (lErrors.Count > 0)
            {
               fluxLogGeneral.WriteLine(Constante.sLOG_ERR_L1DEFINTYP, lErrors.Count);
            }

            lErrors = lErrTotal.Where(f => f.sCode_Err == CST.sErr_L1NOMBREENTREES).ToList();
            if (lErrors.Count > 0)
            {
               fluxLogGeneral.WriteLine(Constante.sLOG_ERR_L1NOMBREENTREES, lErrors.Count);
            }

            lErrors = lErrTotal.Where(f => f.sCode_Err == CST.sErr_L1ENTREE).ToList();
            if (lErrors.Count > 0)
            {
               fluxLogGeneral.WriteLine(Constante.sLOG_ERR_L1ENTREE, lErrors.Count);
            }

            lErrors = lErrTotal.Where(f => f.sCode_Err == CST.sErr_L1DEFTARN2).ToList();
            if (lErrors.Count > 0)
            {
               fluxLogGeneral.WriteLine(Constante.sLOG_ERR_L1DEFTARN2, lErrors.Count);
            }

            lErrors = lErrTotal.Where(f => f.sCode_Err == CST.sErr_L1DEFTARN3).ToList();
            if (lErrors.Count > 0)
            {
               fluxLogGeneral.WriteLine(Constante.sLOG_ERR_L1DEFTARN3, lErrors.Count);
            }

            lErrors = lErrTotal.Where(f => f.sCode_Err == CST.sErr_L2NUMADMINPRESENT).ToList();
            if (lErrors.Count > 0)
            {
               fluxLogGeneral.WriteLine(Constante.sLOG_ERR_L2NUMADMINPRESENT, lErrors.Count);
            }

            lErrors = lErrTotal.Where(f => f.sCode_Err == CST.sErr_L2CODEUCD).ToList();
            if (lErrors.Count > 0)
            {
               fluxLogGeneral.WriteLine(Constante.sLOG_ERR_L2CODEUCD, lErrors.Count);
            }
         }
         catch (Exception ex)
         {
            throw ex;
         }
         finally
         {
            // The finally block closes the file even when writing fails, so the handle is not left
            // open.
            if (fluxLogGeneral != null)
            {
               fluxLogGeneral.Close();
               fluxLogGeneral.Dispose();
            }
         }
      }
 
      /// <summary>
      /// Keeps the original order of the errors, dropping any whose code is not in the module's
      /// code list.
      /// </summary>
      private List<ErreurFichComp> GetListErreurFiltre()
      {
         return this._OlstErr.Where(f => SSR_FICHCOMPCodesErreurs.OLstErrFichComp.Contains(f.sCode_Err)).ToList();
      }

      private void GenereLogDetaille()
      {
         // The writer is created outside the try, so a failure to open the file propagates before
         // any cleanup is needed.
         StreamWriter fluxLogDetaille = new StreamWriter(this._sNomLogDetaille, false, Encoding.Default);

         try
         {
            var grp = this._OlstErr.GroupBy(f => new { f.sNumAdmin, f.sCodeUCD, f.iNumLigne })
                                   .Select(ErrsTri => ErrsTri)
                                   .Distinct()
                                   .OrderBy(f => f.Key.sNumAdmin).ThenBy(g => g.Key.iNumLigne);

            foreach (var grpErr in grp)
            {
               // The period is zero-padded to two digits, so 3 becomes "03". The administrative
               // number and UCD are right-aligned in 20 and 15 characters. PadLeft never truncates
               // longer values, and a null value there throws.
               fluxLogDetaille.Write(Constante.sLOG_DETAIL_FINESS_PERIODE_ANNEE_NDA_UCD_NUMLIGNE_NBERR_DETAIL,
                                   this._sFiness,
                                   this._iPeriode.ToString().PadLeft(2, '0'),
                                   this._sAnnee,
                                   grpErr.Key.sNumAdmin.PadLeft(20, ' '),
                                   grpErr.Key.sCodeUCD.PadLeft(15, ' '),
                                   grpErr.Key.iNumLigne.ToString(Constante.sLOG_DETAIL_NUMLIGNE_FORMAT),
                                   grpErr.Count()
                                   );
               // Codes are appended in sorted order on the same line, and the WriteLine after the
               // loop ends the record.
               foreach (ErreurFichComp err in grpErr.OrderBy(f => f.sCode_Err))
               {
                  fluxLogDetaille.Write(Constante.sLOG_DETAIL_CODEERR, err.sCode_Err);
               }
               fluxLogDetaille.WriteLine();
            }
         }
         catch (Exception ex)
         {
            throw ex;
         }
         finally
         {
            if (fluxLogDetaille != null)
            {
               fluxLogDetaille.Close();
               fluxLogDetaille.Dispose();
            }
         }
      }


   }
}
