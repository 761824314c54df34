/*
 * Prepares an RHS file for later processing. Identifier fields are normalised line by line, CtlRHS
 * runs the format and coherence check, and the checked lines are rewritten with a group prefix. A
 * readable log is written, and the file is sorted by an external sorter driven by a generated ini
 * file. Every file path is built from a directory in OConfCurr plus the dotted parameter string,
 * so OConfCurr and sParametres must be set before any path or sFicRHSOri is used. ControlFmt
 * stores the error counts from the check, and Nettoyage deletes the work files.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using commun;
using QUATEVIA.API.PP.SSR.GENRHA;
using configuration;
using genrha2008.service;
using traitement.format;
using Quatevia.ePOP3.Interface.Client;

namespace genrha2008.traitement_donnees
{
	internal class OTtPrelimSej
	{
		/// <summary>
		/// Source of every directory used here (sDirSauvIn, sDirWks, sDirLog); each path property
		/// dereferences it.
		/// </summary>
		private OConfig _OConfCurr;

		private string _sParametres;

		private string _sFiness;

		private string _sTrimestre;

		private string _sAnnee;

		private string _sFicRHSOri;

		private string _sFicRHSOriSvg;

		/// <summary>
		/// Error count returned through the last out argument of ctlCoherRHS and exposed as lNbErr.
		/// </summary>
		private long _lNbErrFmt;

		/// <summary>
		/// Overwritten from CtlRHS by each successful ControlFmt check, replacing any value set
		/// through NB_RHS_ERRFORMAT; the next field behaves the same way with NB_RHS_HORSPERIODE.
		/// </summary>
		private long _lNbErrformat;

		private long _lNbErrhorsperiode;

		public OTtPrelimSej()
		{
			_sParametres = string.Empty;
			_sFiness = string.Empty;
			_sTrimestre = string.Empty;
			_sAnnee = string.Empty;
			_sFicRHSOri = string.Empty;
			_sFicRHSOriSvg = string.Empty;
		}

		public OConfig OConfCurr
		{
			get
			{
				return _OConfCurr;
			}
			set
			{
				// The field is cleared before the null check, so assigning null drops the previous
				// configuration and then throws.
				_OConfCurr = null;
				if (value != null)
				{
					_OConfCurr = value;
					return;
				}
				throw new Exception("Instance non initialisée");
			}
		}

		public string sParametres
		{
			set
			{
				// Null or empty input is ignored and the earlier values stay. Otherwise the parts
				// are read as finess, year, quarter: "A.B.C" gives finess A, year B, quarter C.
				// Fewer than three parts makes the index lookup throw, and ControlFmt converts
				// year and quarter with Convert.ToInt32, so both must be numeric.
				if (value != null && value != string.Empty)
				{
					_sParametres = value;
					string[] sParamTemp = _sParametres.Split('.');
					_sFiness = sParamTemp[0];
					_sTrimestre = sParamTemp[2];
					_sAnnee = sParamTemp[1];
				}
			}
		}

		public string sFicRHSOri
		{
			get
			{
				return _sFicRHSOri;
			}
			set
			{
				// Needs OConfCurr and sParametres set first: the file is copied, overwriting, to
				// sDirSauvIn\<parametres>.RHS, and that copy's path becomes sFicRHSOriSvg. Only
				// the empty string is rejected here.
				if (value != string.Empty)
				{
					_sFicRHSOri = value;
					Directory.CreateDirectory(_OConfCurr.sDirSauvIn);
					File.Copy(_sFicRHSOri, _OConfCurr.sDirSauvIn + "\\" + _sParametres + ".RHS", overwrite: true);
					_sFicRHSOriSvg = _OConfCurr.sDirSauvIn + "\\" + _sParametres + ".RHS";
					return;
				}
				throw new OException("Fichier contrôle formatage vide à charger");
			}
		}

		public string sFicRHSOriSvg => _sFicRHSOriSvg;

		public string sFicRHSTt
		{
			get
			{
				if (_sParametres != null && _sParametres != string.Empty)
				{
					return _OConfCurr.sDirWks + "\\" + _sParametres + ".RHS";
				}
				throw new OException("sParametres non renseigné");
			}
		}

		/// <summary>
		/// sLogFMT is written by xrBilanSec; sErrFMT and sNFmt are passed to ctlCoherRHS as
		/// outputs. Files under sDirLog are kept by Nettoyage, the sDirWks ones are deleted.
		/// </summary>
		public string sLogFMT => _OConfCurr.sDirLog + "\\" + _sParametres + ".fmt";

		private string sNFmt => _OConfCurr.sDirWks + "\\" + _sParametres + ".non";

		public string sErrFMT => _OConfCurr.sDirLog + "\\" + _sParametres + ".ferr";

		private string sNErrFmt => _OConfCurr.sDirWks + "\\" + _sParametres + ".enrm";

		public long lNbErr => _lNbErrFmt;

		/// <summary>
		/// Get et Set Nb Rhs format en erreurs
		/// </summary>
		/// <value>FR : Renseigner le nombre de RHS format dont le control coherence n'a pas été joué
		/// EN : To set NB RHS</value>
		/// <returns>number of RHS</returns>
		public long NB_RHS_ERRFORMAT
		{
			get
			{
				return _lNbErrformat;
			}
			set
			{
				_lNbErrformat = value;
			}
		}

		/// <summary>
		/// Get et Set Nb Rhs hors periode
		/// </summary>
		/// <value>FR : Renseigner le nombre de RHS gérés hors periode dont le control coherence n'a pas été joué
		/// EN : To set NB RHS</value>
		/// <returns>number of RHS</returns>
		public long NB_RHS_HORSPERIODE
		{
			get
			{
				return _lNbErrhorsperiode;
			}
			set
			{
				_lNbErrhorsperiode = value;
			}
		}

		/// <summary>
		/// Ini file written by genWpini and read by CTrier.LanceTri. sFicErrCopie receives the
		/// OAnyToAnsi error output that xrBilanSec copies into the log.
		/// </summary>
		private string sFicParam => _OConfCurr.sDirWks + "\\ent_tri.ini";

		private string sFicCopie => _OConfCurr.sDirWks + "\\rhs-Copie.cop";

		private string sFicErrCopie => _OConfCurr.sDirWks + "\\rhs-Copie.err";

		/// <summary>
		/// Steps run in a fixed order: OAnyToAnsi converts sFicEntNormalise into sFicSorTemp,
		/// ctlCoherRHS checks sFicSorTemp and writes sFicSorTemp + "V", rmFinMissDsepi writes those
		/// lines back into sFicSorTemp with group prefixes, and xrBilanSec builds the log. Finess,
		/// quarter and year come from sParametres.
		/// </summary>
		public void ControlFmt(string sFicEntNormalise, string sFicSorTemp)
		{
			CtlRHS cTRHS = new CtlRHS();
			OAnyToAnsi oAnyToAnsi = new OAnyToAnsi();
			try
			{
				oAnyToAnsi.CreaAny2Ansi(sFicEntNormalise, sFicSorTemp, sFicErrCopie, 10, 32000);
				// A false return aborts before any count is stored, so the three counters keep
				// their previous values.
				if (!cTRHS.ctlCoherRHS(sFicSorTemp, sFicSorTemp + "V", sErrFMT, sNFmt, _sFiness, Convert.ToInt32(_sTrimestre), Convert.ToInt32(_sAnnee), out var lInval, out var _, out var lNbErr))
				{
					throw new OException("Erreur lors de l'appel de la méthode 'ctlCoherRHS'" + Environment.NewLine);
				}
				_lNbErrformat = cTRHS.NB_RHS_ERRFORMAT;
				_lNbErrhorsperiode = cTRHS.NB_RHS_HORSPERIODE;
				_lNbErrFmt = lNbErr;
				checked
				{
					// When lInval comes back zero, the run stops before sFicSorTemp is rewritten;
					// the catch may still write the log.
					if (lInval == 0L)
					{
						throw new OException("Fichier à traiter non renseigné" + Environment.NewLine);
					}
					rmFinMissDsepi(sFicSorTemp + "V", sFicSorTemp);
					xrBilanSec();
				}
			}
			catch (Exception ex)
			{
				// The readable log is also produced on failure, before the error is rethrown, when
				// its two work files were written. Only the message and the inner exception are
				// carried over.
				if (File.Exists(sNFmt) && File.Exists(sFicErrCopie)) xrBilanSec();
				throw new OException("Erreur lors du control de formatage" + Environment.NewLine + ex.Message, ex.InnerException);
			}
			finally
			{
				cTRHS = null;
				oAnyToAnsi = null;
			}
		}

		/// <summary>
		/// Removes each work file that exists; a missing file is simply skipped, so calling it
		/// twice is harmless.
		/// </summary>
		public void Nettoyage()
		{
			if (File.Exists(sFicCopie))
			{
				File.Delete(sFicCopie);
			}
			if (File.Exists(sFicCopie + ".lst"))
			{
				File.Delete(sFicCopie + ".lst");
			}
			if (File.Exists(sFicErrCopie))
			{
				File.Delete(sFicErrCopie);
			}
			if (File.Exists(sNFmt))
			{
				File.Delete(sNFmt);
			}
			if (File.Exists(sFicParam))
			{
				File.Delete(sFicParam);
			}
			if (File.Exists(sNErrFmt))
			{
				File.Delete(sNErrFmt);
			}
		}

		/// <summary>
		/// Reads sFicRHS and writes sFicSortieFMT, both in Encoding.Default; the paths must differ
		/// because the reader still holds sFicRHS open when the writer truncates its target.
		/// Failures in the loop surface as an OException without the original exception.
		/// </summary>
		private void rmFinMissDsepi(string sFicRHS, string sFicSortieFMT)
		{
			StreamReader srRHS = new StreamReader(sFicRHS, Encoding.Default);
			StreamWriter swFmt = new StreamWriter(sFicSortieFMT, append: false, Encoding.Default);
			OFmtRHS oFmtRHS = new OFmtRHS();
			string sLigne = string.Empty;
			try
			{
				while ((sLigne = srRHS.ReadLine()) != null)
				{
					// The iOffGrp and sFmtGp read below come from the one OFmtRHS instance after
					// Typage has run on this line; the instance is reused for every line.
					oFmtRHS.Typage(sLigne);
					checked
					{
						if (oFmtRHS.iOffGrp == 0)
						{
							// A line whose group offset is zero gets spaces plus its group format
							// as a prefix. After this, every line
							// starts with a block LG_INFO_GRP wide, and TriRHS relies on that.
							swFmt.WriteLine(string.Empty.PadLeft(OFmtRHS.LG_INFO_GRP - oFmtRHS.sFmtGp.Length, ' ') + oFmtRHS.sFmtGp + sLigne);
						}
						else
						{
							// Lines with a non-zero group offset are copied unchanged.
							swFmt.WriteLine(sLigne);
						}
					}
				}
			}
			catch
			{
				throw new OException("Erreur lors du traitement de raccourcissement des fichiers formatés" + Environment.NewLine);
			}
			finally
			{
				srRHS.Close();
				swFmt.Close();
				oFmtRHS = null;
			}
		}

		/// <summary>
		/// Sorts sFicNonSrt in place: the sorter writes sFicNonSrt + "_s", which is copied over the
		/// input and then deleted. A non-zero return from LanceTri throws and leaves the input as
		/// it was.
		/// </summary>
		public void TriRHS(string sFicNonSrt)
		{
			CTrier cTrier = new CTrier();
			ulong u64NbLigTT = 0uL;
			ulong u64NbLigFilt = 0uL;
			// Key positions are the OFmtRHS field positions moved right by LG_INFO_GRP to match
			// the group prefix that ControlFmt adds; the seven values fill {0} to {6} of the RHS
			// resource format.
			string[] lstParam = new string[7]
			{
				sFicNonSrt,
				sFicNonSrt + "_s",
				checked(OFmtRHS.POS_NUM_SEJ + OFmtRHS.LG_INFO_GRP).ToString(),
				checked(OFmtRHS.POS_NUM_SEM + 2 + OFmtRHS.LG_INFO_GRP).ToString(),
				checked(OFmtRHS.POS_NUM_SEM + OFmtRHS.LG_INFO_GRP).ToString(),
				checked(OFmtRHS.POS_DATE_ENT_UM + OFmtRHS.LG_INFO_GRP).ToString(),
				checked(OFmtRHS.POS_DATE_SOR_UM + OFmtRHS.LG_INFO_GRP).ToString()
			};
			try
			{
				genWpini(Ssp_fichier.RHS, lstParam);
				if (cTrier.LanceTri(sFicParam, out u64NbLigTT, out u64NbLigFilt) != 0)
				{
					throw new OException("Erreur lors du tri du fichier nomalisé");
				}
				File.Copy(sFicNonSrt + "_s", sFicNonSrt, overwrite: true);
				File.Delete(sFicNonSrt + "_s");
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Overwrites sFicParam with sFormat filled in by composite formatting; because a string[]
		/// converts to object[], each array element is one argument, so element i replaces {i}.
		/// </summary>
		private void genWpini(string sFormat, string[] VTWpInitOF)
		{
			StreamWriter swParam = new StreamWriter(sFicParam, append: false, Encoding.Default);
			try
			{
				swParam.Write(sFormat, VTWpInitOF);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				swParam.Close();
			}
		}

		/// <summary>
		/// Writes each input line, uppercased and normalised, to sFicSortie in Encoding.Default,
		/// with one StringBuilder shared by every NormaliseLigne call. A line too short for the
		/// version substrings throws, and the error is rethrown with its message and the original
		/// as inner exception.
		/// </summary>
		public void MisEnNormalisation(string sFicEntree, string sFicSortie)
		{
			StreamReader srEntree = null;
			StreamWriter swSortie = null;
			string sLigEnt = string.Empty;
			StringBuilder sbLigSor;
			string sVerFmtCour = string.Empty;
			string sVerFmtDecale = string.Empty;
			string sFmt = string.Empty;
			try
			{
				checked
				{
					sbLigSor = new StringBuilder();
					srEntree = new StreamReader(sFicEntree, Encoding.Default);
					swSortie = new StreamWriter(sFicSortie, append: false, Encoding.Default);
					while ((sLigEnt = srEntree.ReadLine()) != null)
					{
						sVerFmtCour = sLigEnt.Substring(OFmtRHS.POS_VER_FMT, OFmtRHS.LG_VER_FMT).ToUpper();
						sVerFmtDecale = sLigEnt.Substring(OFmtRHS.POS_VER_FMT + 1, OFmtRHS.LG_VER_FMT).ToUpper();
						// Matching ignores case since both substrings are uppercased. A format
						// that ChargeReferences does not list yields no references, so such a line
						// is written only uppercased.
						if (sVerFmtCour == "IG" || sVerFmtCour == "M")
						{
							sFmt = sVerFmtCour;
						}
						else if (sVerFmtDecale == "IG" || sVerFmtDecale == "M")
						{
							sFmt = sVerFmtDecale;
						}
						else
						{
							sFmt = sVerFmtCour;
						}
						swSortie.WriteLine(NormaliseLigne(sLigEnt.ToUpper(), sFmt, sbLigSor));
						sFmt = string.Empty;
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Erreur lors de la normalisation degrain RHS" + Environment.NewLine + ex.Message, ex);
			}
			finally
			{
				if (srEntree != null)
				{
					srEntree.Close();
				}
				if (swSortie != null)
				{
					swSortie.Close();
				}
				sLigEnt = null;
				sbLigSor = null;
			}
		}

		/// <summary>
		/// Applies each field reference in turn, rebuilding the line as the text before the field,
		/// the trimmed field padded back to its width with cRempRef, and the rest. Widths never
		/// change, so later positions still hold. Example: a 6-wide field "  AB  " becomes "AB    "
		/// when left-aligned, "    AB" when right-aligned.
		/// </summary>
		public static string NormaliseLigne(string sLigEnt, string sFmt, StringBuilder sbLigSor)
		{
			List<OReference> OReferences = new List<OReference>();
			string result;
			try
			{
				OReferences = ChargeReferences(sFmt, OReferences);
				sbLigSor.Remove(0, sbLigSor.Length);
				checked
				{
					foreach (OReference oRef in OReferences)
					{
						// A null entry ends the loop and returns the line as rebuilt so far.
						if (oRef == null)
						{
							result = sLigEnt;
							return result;
						}
						sbLigSor.Remove(0, sbLigSor.Length);
						sbLigSor.Append(sLigEnt.Substring(0, oRef.iPosRef));
						if (oRef.eCadRef == OReference.eCadrage.gauche)
						{
							sbLigSor.Append(sLigEnt.Substring(oRef.iPosRef, oRef.iTailleRef).Trim().PadRight(oRef.iTailleRef, oRef.cRempRef));
						}
						if (oRef.eCadRef == OReference.eCadrage.droite)
						{
							sbLigSor.Append(sLigEnt.Substring(oRef.iPosRef, oRef.iTailleRef).Trim().PadLeft(oRef.iTailleRef, oRef.cRempRef));
						}
						sbLigSor.Append(sLigEnt.Substring(oRef.iPosRef + oRef.iTailleRef));
						sLigEnt = sbLigSor.ToString();
					}
					result = sLigEnt;
					return result;
				}
			}
			catch
			{
				// On any failure, such as a line ending before a field does, the line is returned
				// as transformed up to that point rather than as received.
				result = sLigEnt;
			}
			finally
			{
				OReferences = null;
			}
			return result;
		}

		/// <summary>
		/// IG02 and IG03 use the same two fields as IG04 and IG05 but shifted by LG_INFO_GRP; IR06
		/// puts the stay number at the start with the admin number right after it; IR05 has only
		/// the admin number. For any other format the list is returned as received, and
		/// NormaliseLigne passes it empty.
		/// </summary>
		private static List<OReference> ChargeReferences(string sFmt, List<OReference> OReferences)
		{
			try
			{
				switch (sFmt)
				{
					case "IG04":
					case "IG05":
					{
						OReferences.Clear();
						OReference oRefSej = new OReference();
						oRefSej.iPosRef = OFmtRHS.POS_NUM_SEJ;
						oRefSej.iTailleRef = OFmtRHS.LG_NUM_SEJ;
						oRefSej.eCadRef = OReference.eCadrage.gauche;
						oRefSej.cRempRef = ' ';
						OReference oRefAdmin = new OReference();
						oRefAdmin.iPosRef = OFmtRHS.POS_NUM_ADMIN;
						oRefAdmin.iTailleRef = OFmtRHS.LG_NUM_ADMIN;
						oRefAdmin.eCadRef = OReference.eCadrage.gauche;
						oRefAdmin.cRempRef = ' ';
						OReferences.Add(oRefSej);
						OReferences.Add(oRefAdmin);
						break;
					}
					case "IG02":
					case "IG03":
					{
						OReferences.Clear();
						OReference oRefSej = new OReference();
						checked
						{
							oRefSej.iPosRef = OFmtRHS.POS_NUM_SEJ + OFmtRHS.LG_INFO_GRP;
							oRefSej.iTailleRef = OFmtRHS.LG_NUM_SEJ;
							oRefSej.eCadRef = OReference.eCadrage.gauche;
							oRefSej.cRempRef = ' ';
							OReference oRefAdmin = new OReference();
							oRefAdmin.iPosRef = OFmtRHS.POS_NUM_ADMIN + OFmtRHS.LG_INFO_GRP;
							oRefAdmin.iTailleRef = OFmtRHS.LG_NUM_ADMIN;
							oRefAdmin.eCadRef = OReference.eCadrage.gauche;
							oRefAdmin.cRempRef = ' ';
							OReferences.Add(oRefSej);
							OReferences.Add(oRefAdmin);
						}
						break;
					}
					case "IR06":
					{
						OReferences.Clear();
						OReference oRefSej = new OReference();
						oRefSej.iPosRef = 0;
						oRefSej.iTailleRef = OFmtRHS.LG_NUM_SEJ;
						oRefSej.eCadRef = OReference.eCadrage.gauche;
						oRefSej.cRempRef = ' ';
						OReference oRefAdmin = new OReference();
						oRefAdmin.iPosRef = OFmtRHS.LG_NUM_SEJ;
						oRefAdmin.iTailleRef = OFmtRHS.LG_NUM_ADMIN;
						oRefAdmin.eCadRef = OReference.eCadrage.gauche;
						oRefAdmin.cRempRef = ' ';
						OReferences.Add(oRefSej);
						OReferences.Add(oRefAdmin);
						break;
					}
					case "IR05":
					{
						OReferences.Clear();
						OReference oRefAdmin = new OReference();
						oRefAdmin.iPosRef = 40;
						oRefAdmin.iTailleRef = OFmtRHS.LG_NUM_ADMIN;
						oRefAdmin.eCadRef = OReference.eCadrage.gauche;
						oRefAdmin.cRempRef = ' ';
						OReferences.Add(oRefAdmin);
						break;
					}
				}
			}
			catch
			{
			}
			return OReferences;
		}

		/// <summary>
		/// Writes sLogFMT: a header with the current time and sFicRHSOri, then each sFicErrCopie
		/// line indented by four spaces, then each sNFmt line. sNFmt is opened before the try, so
		/// an error opening it leaves as is; later failures become an OException.
		/// </summary>
		private void xrBilanSec()
		{
			StreamReader srNFmt = new StreamReader(sNFmt, Encoding.Default);
			StreamReader srErrCopie = null;
			StreamWriter swLogFmt = null;
			string sLigne = string.Empty;
			try
			{
				srErrCopie = new StreamReader(sFicErrCopie, Encoding.Default);
				swLogFmt = new StreamWriter(sLogFMT, append: false, Encoding.Default);
				swLogFmt.WriteLine("##############################################################################");
				swLogFmt.WriteLine("#### Sécurisation du Controle de formatage. La RAM est insuffisante #####");
				swLogFmt.WriteLine();
				swLogFmt.WriteLine("Date et heure : {0}", DateTime.Now.ToString());
				swLogFmt.WriteLine("Fichier entrée : {0}", sFicRHSOri);
				swLogFmt.WriteLine("Signification de chaque colonne :");
				swLogFmt.WriteLine();
				while ((sLigne = srErrCopie.ReadLine()) != null)
				{
					swLogFmt.WriteLine("    " + sLigne);
				}
				while ((sLigne = srNFmt.ReadLine()) != null)
				{
					swLogFmt.WriteLine(sLigne);
				}
			}
			catch
			{
				throw new OException("Erreur lors de l'écriture des traces du traitement: fin du programme" + Environment.NewLine);
			}
			finally
			{
				srNFmt.Close();
				if (srErrCopie != null)
				{
					srErrCopie.Close();
				}
				if (swLogFmt != null)
				{
					swLogFmt.Close();
				}
				sLigne = null;
			}
		}

		/// <summary>
		/// One field to normalise: start position, width, alignment and fill character.
		/// </summary>
		private class OReference
		{
			public int iPosRef;

			public int iTailleRef;

			public eCadrage eCadRef;

			public char cRempRef;

			public enum eCadrage
			{
				gauche = 0,
				droite = 1
			}
		}
	}
}
