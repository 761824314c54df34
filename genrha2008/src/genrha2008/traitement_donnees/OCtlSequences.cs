using System;
using System.IO;
using System.Collections;
using System.Configuration;
using System.Text;
using commun;
using traitement.chainage;
using traitement.format;
using traitement.controle;
using configuration;
using genrha2008.service;
using genrha2008.configuration;
using genrha2008.commun;

namespace genrha2008.traitement_donnees
{
	internal class OCtlSequences
	{
		#region Constantes

		///<summary>
		///Constantes SSP, préfixe des champs dans les fichiers SSP
		///</summary>
		private const string SSP_DBLPRF = "RECORD";
		/// <summary>
		/// Constantes SSP, zone clé des champs dans les fichiers SSP
		/// </summary>
		private const string SSP_DBLCLE = "KEYS";

		#endregion

		#region Variables

		/// <summary>
		/// Numéros de séjours
		/// </summary>
		private ArrayList _arlSEJ;
		/// <summary>
		/// Numéros de séquences
		/// </summary>
		private ArrayList _arlSEQ;

		private OConfig _OConfCurr;
 
		private string _sParametres;	// FINESS.AAAA.TRIM
		private string _sFiness;		//Numéro finess
		private string _sTrimestre;		//Numéro trimestre
		private string _sAnnee;			//Année
		private string _sFicRHSEnt;		//Fichier Rhs entrant
		private string _sFicCtlTmp;		//Fichier Journées de présences temporaire
		private string _sFicSSRHATmp;	//Fichier SSR HAB temporaire
		private string _sFicLogCtlTmp;	//Fichier log controle temporaire
		#endregion

		#region Constructeur / Destructeur
		/// <summary>
		/// Constructeur de la class OctlSequences
		/// </summary>
		/// <returns>Rien</returns>
		public OCtlSequences()
		{
			_sParametres	= string.Empty;
			_sFiness		= string.Empty;
			_sTrimestre		= string.Empty;
			_sAnnee			= string.Empty;
			_sFicRHSEnt		= string.Empty;	
			_sFicCtlTmp		= string.Empty;	
			_sFicSSRHATmp	= string.Empty;	
			_sFicLogCtlTmp	= string.Empty;	
			_arlSEJ			= new ArrayList();
			_arlSEQ			= new ArrayList();
		}
		#endregion 

		#region Attributs

		/// <summary>
		/// Gets/Sets Type Objet Configuration
		/// </summary>
		public OConfig OConfCurr { get { return _OConfCurr; } set { _OConfCurr = null; if(value != null){_OConfCurr = value;return;} throw (new Exception(OL.gsMessage(OL.NUL_OBJ, new string [] {GetType().ToString() + "->OConfCurr"})));} }

		/// <summary>
		/// Sets Paramètres mode batch
		/// </summary>
		public string sParametres
		{
			set
			{
				if (value != null && value != string.Empty)
				{
					_sParametres = value;
					// Parameters are FINESS.AAAA.TRIM: index 1 is the year and index 2 the
					// quarter. A value with fewer than three parts throws; a null or empty value
					// leaves all fields unchanged.
					string [] l_sParametres = _sParametres.Split('.');
					_sFiness 	 = l_sParametres[0];
					_sTrimestre  = l_sParametres[2];
					_sAnnee 	 = l_sParametres[1];
				}
			}
		}


		/// <summary>
		/// Sets: Fichier Rhs entrant
		/// </summary>
		public string sFicRHSEnt
		{
			set {
				_sFicRHSEnt  = value;
			}
		}
		
		/// <summary>
		/// Gets: Fichier Rhs sortant
		/// </summary>
		public string sFicRHSSor
		{
			get {
				// All path properties read OConfCurr, so it must be set before any of them is
				// used.
				return(_OConfCurr.sDirWks + SEquipe.C_STR_FIC_RHA_AVEC_SEQ_SEJ);
			}
		}

		/// <summary>
		/// Sets: Fichier Journées de présences temporaire
		/// </summary>
		public string sFicCtlTmp
		{
			set {
				_sFicCtlTmp  = value;
			}
		}

		/// <summary>
		/// Sets: Fichier SSR HAB temporaire
		/// </summary>
		public string sFicSSRHATmp
		{
			set {
				_sFicSSRHATmp = value;
			}
		}
		
		/// <summary>
		/// Gets: Fichier controle RHA
		/// </summary>
		public string sFicCTL
		{
			get {
				return(_OConfCurr.sDirWks + SEquipe.C_STR_FIC_RHA_CTL + _sParametres + OL.CEX_FORMAT);
			}
		}

		/// <summary>
		/// Sets: Fichier log controle temporaire
		/// </summary>
		public string sFicLogCtlTmp
		{
			set {
				_sFicLogCtlTmp = value;
			}
		}
		
		/// <summary>
		/// Gets: Fichier log controle
		/// </summary>
		public string sFicLogCtl
		{
			get {
				return(_OConfCurr.sDirLog + SEquipe.C_STR_FIC_RHA_CTL_LOG + _sParametres + OL.CLG_FORMAT);
			}
		}

		/// <summary>
		/// Gets: Fichier log controle sans et avec numéros de séjours inconnus
		/// </summary>
		public string sFicLogCtlExp
		{
			get { return(_OConfCurr.sDirLog + SEquipe.C_STR_FIC_RHA_CTL_AVEC_NUM_SEJ_LOG + _sParametres + OL.CLG_FORMAT); }
		}

		/// <summary>
		/// Gets: Fichier log suite présence
		/// </summary>
		private string _sLogJourPresTmp
		{
			get{ return(_OConfCurr.sDirWks + SEquipe.C_STR_FIC_LOG_JOUR_PRES_TMP); }
		}

		/// <summary>
		/// Gets: Fichier log suite aide a l'exploitation
		/// </summary>
		private string _sLogSuiteExploitTmp
		{
			get{ return(_OConfCurr.sDirWks + SEquipe.C_STR_FIC_LOG_SUITE_EXPLOI_TMP); }
		}

		/// <summary>
		/// Gets: Fichier SSP des numéro de séjours et numéros de séquence de SSR HAB
		/// </summary>
		private string _sFicSsp
		{
			get{ return(_OConfCurr.sDirWks + SEquipe.C_STR_FIC_SSP); }
		}
		#endregion

		#region Méthodes

		/// <summary>
		/// VerifJourPres : Fonction de Vérification des journées de Présences
		/// </summary>
		/// <returns> Rien </returns>
		/// <exception>genrha2008.commun.OException</exception>
		public void VerifJourPres()
		{
			string l_sDonSej="";
			string l_sJourPres="";
			OFmtRHS  l_OFmt = new OFmtRHS();

			string l_sNumSejOld="";
			int l_iSeq=0;

			StreamReader l_stmFicRHSTmp = new StreamReader(_sFicRHSEnt,System.Text.Encoding.Default);  
			StreamWriter l_stmLogJourPres = new StreamWriter(_sLogJourPresTmp,false,System.Text.Encoding.Default);
			StreamWriter l_stmLogSuiteExploit = new StreamWriter(_sLogSuiteExploitTmp,false,System.Text.Encoding.Default);
			StreamWriter l_stmFicRHASortie  = new StreamWriter(sFicRHSSor,false,System.Text.Encoding.Default);
			
			try
			{
				while ( (l_sDonSej = l_stmFicRHSTmp.ReadLine()) != null)                                             
				{
					l_OFmt.Typage(l_sDonSej);

					// Records of one stay must be consecutive: the counter restarts at 1 whenever
					// the stay number differs from the previous line's, so the same stay split
					// across the file would be numbered from 1 again.
					if (l_sDonSej.Substring(OFmtRHS.POS_NUM_SEJ + l_OFmt.iOffGrp, OFmtRHS.LG_NUM_SEJ) != l_sNumSejOld)
						l_iSeq = 1;
					else
						l_iSeq++;

					OFmtRHS l_OFmtRHS = new OFmtRHS();
					l_OFmtRHS.Typage(l_sDonSej);

					string l_sActivite = l_sDonSej.Substring(OFmtRHS.POS_TYPE_ACTIVITE + l_OFmt.iOffGrp, OFmtRHS.LG_TYPE_ACTIVITE);
					l_sJourPres = l_sDonSej.Substring(OFmtRHS.POS_JOUR_PRES + l_OFmt.iOffGrp, OFmtRHS.LG_JOUR_PRES);
					// Updated before the switch, so the log lines below show the current record's
					// stay number, not the previous one.
					l_sNumSejOld = l_sDonSej.Substring(OFmtRHS.POS_NUM_SEJ + l_OFmt.iOffGrp, OFmtRHS.LG_NUM_SEJ);		
			
					// Only activity types 4000 and 8000 are checked; every other record is copied
					// to the output unchanged.
					if( ( l_sActivite == "4000" ) || ( l_sActivite == "8000" ) )
					{	
						// CtlJourPres may rewrite l_sJourPres; cases 2 and 3 splice that value
						// back into the record at the attendance-days position, leaving the rest
						// of the line untouched.
						switch (CtlJourPres(l_sDonSej,ref l_sJourPres))//Controle
						{
							case 1: //erreur de date à mentionné dans le log de supervision
								l_stmLogJourPres.WriteLine(SEquipe.C_STR_LOG_JOUR_PRES_ERR_DATE ,l_sNumSejOld.PadLeft(OFmtRHS.LG_NUM_SEJ,' '),l_iSeq);
								l_stmLogSuiteExploit.WriteLine(OL.C_STR_ERR_SUITE_SEJ,l_sNumSejOld.PadLeft(OFmtRHS.LG_NUM_SEJ,' '));
								break;
							case 2: //entrée inconnu
								l_stmLogJourPres.WriteLine(SEquipe.C_STR_LOG_JOUR_PRES_ERR_DATE_ENT ,l_sNumSejOld.PadLeft(OFmtRHS.LG_NUM_SEJ,' '),l_iSeq);
								//mettre en majuscule la date d'entrée
								l_sDonSej = l_sDonSej.Substring(0, (OFmtRHS.POS_JOUR_PRES + l_OFmt.iOffGrp)) + 
									l_sJourPres + 
									l_sDonSej.Substring((OFmtRHS.POS_JOUR_PRES + l_OFmt.iOffGrp + OFmtRHS.LG_JOUR_PRES), (l_sDonSej.Length - 
									(OFmtRHS.POS_JOUR_PRES + l_OFmt.iOffGrp + OFmtRHS.LG_JOUR_PRES)));
								l_stmLogSuiteExploit.WriteLine(OL.C_STR_ERR_SUITE_SEJ_DATE_ENT,l_sNumSejOld.PadLeft(OFmtRHS.LG_NUM_SEJ,' '));
								break;
							case 3:	//sortie inconnu
								l_stmLogJourPres.WriteLine(SEquipe.C_STR_LOG_JOUR_PRES_ERR_DATE_SOR ,l_sNumSejOld.PadLeft(OFmtRHS.LG_NUM_SEJ,' '),l_iSeq);
								//mettre en majuscule la date de sortie
								l_sDonSej = l_sDonSej.Substring(0, (OFmtRHS.POS_JOUR_PRES + l_OFmt.iOffGrp)) + 
									l_sJourPres + 
									l_sDonSej.Substring((OFmtRHS.POS_JOUR_PRES + l_OFmt.iOffGrp + OFmtRHS.LG_JOUR_PRES), (l_sDonSej.Length - 
									(OFmtRHS.POS_JOUR_PRES + l_OFmt.iOffGrp + OFmtRHS.LG_JOUR_PRES)));
								l_stmLogSuiteExploit.WriteLine(OL.C_STR_ERR_SUITE_SEJ_DATE_SOR,l_sNumSejOld.PadLeft(OFmtRHS.LG_NUM_SEJ,' '));
								break;
							case 4:	//date sortie ne corespond pas au jour pres
								l_stmLogJourPres.WriteLine(SEquipe.C_STR_LOG_ERR_DATE_SOR_JOUR_PRES ,l_sNumSejOld.PadLeft(OFmtRHS.LG_NUM_SEJ,' '),l_iSeq);
								l_stmLogSuiteExploit.WriteLine(OL.C_STR_ERR_SUITE_SEJ_DATE_SOR_JOURPRES,l_sNumSejOld.PadLeft(OFmtRHS.LG_NUM_SEJ,' '));
								break;
							case 5:	//date entree ne corespond pas au jour pres
								l_stmLogJourPres.WriteLine(SEquipe.C_STR_LOG_ERR_JOUR_PRES_EXCL_DEB ,l_sNumSejOld.PadLeft(OFmtRHS.LG_NUM_SEJ,' '),l_iSeq);
								l_stmLogSuiteExploit.WriteLine(OL.C_STR_ERR_SUITE_SEJ_DATE_SOR_JOURPRES,l_sNumSejOld.PadLeft(OFmtRHS.LG_NUM_SEJ,' '));
								break;
						}
					}
					// Every input line is written out, whether or not it was flagged or rewritten,
					// so the output keeps the input's line count and order.
					l_stmFicRHASortie.WriteLine(l_sDonSej);
				}
				#region catch
			} catch {
				// Any failure while reading, checking or writing is replaced by one generic
				// message; the finally block still closes all four files.
				throw (new Exception( SEquipe.C_STR_LOG_JOURNPRES_EX + Environment.NewLine));
			}
				#endregion
			finally
			{
				// Fermeture du fichier RHS temporaire entrant
				l_stmFicRHSTmp.Close();
				// Fermeture de fichier temporaire de log journées de présence
				l_stmLogJourPres.Close();
				// Fermeture de fichier temporaire de log suite
				l_stmLogSuiteExploit.Close();
				l_stmFicRHASortie.Close();

				l_sNumSejOld = null;
				l_OFmt = null;
				l_sDonSej = null;
			}
		}

		/// <summary>
		/// CreaCTL : Fonction de Création de fichier CTL
		/// </summary>
		/// <returns> Rien </returns>
		/// <exception>genrha2008.commun.OException</exception>
		public void CreaCTL()
		{
			try
			{ 
				// The stay and sequence lists must be loaded before the update steps, which look
				// stay numbers up in them.
				InitCTL();
				MiseAJourCTL();				
			}
			catch (Exception err)
			{
				throw (new Exception(SEquipe.C_STR_CREA_RHA_ERR + Environment.NewLine + err.Message, err.InnerException));
			}
		}

		/// <summary>
		/// Nettoyage : Fonction de Nettoyage des fichiers en entrées/sorties du module
		/// </summary>
		/// <returns> Rien </returns>
		public void Nettoyage()
		{
			// Only the rewritten RHS output is removed; control files and logs are kept.
			if (File.Exists(sFicRHSSor)) 
			{			
				File.Delete(sFicRHSSor);   
			}
		}

		/// <summary>
		/// Dispose : Fonction de Dispose	
		/// </summary>
		/// <returns> Rien </returns>
		public void Dispose()
		{
			_sTrimestre = null;
			_sParametres = null;
			_sFiness = null;
			_sFicRHSEnt	= null;
			_sFicLogCtlTmp = null;
			_sFicCtlTmp = null;
			_sAnnee= null;
			_arlSEJ = null;
			_arlSEQ = null;
		}
		#endregion

		#region outils

		///<summary>
		///InitCTL :	Fonction d'initialisation des numéros de séjours et numéros de séquence
		///</summary>
		//<returns>Rien</returns>
		//<exception>genrha2008.commun.OException</exception>
		private void InitCTL()
		{
			OFmtSSRHAB l_OFmtSSRHAB = new OFmtSSRHAB();
			StreamReader l_stmFicSSRHATmp = new StreamReader(_sFicSSRHATmp);
			_arlSEJ.Clear();
			_arlSEQ.Clear();

			string l_sSSRHAB = string.Empty;
			try
			{
				while ((l_sSSRHAB=l_stmFicSSRHATmp.ReadLine())!=null)
				{
					l_OFmtSSRHAB.Init(l_sSSRHAB);
					// _arlSEJ and _arlSEQ are filled in step, so index i of one matches index i of
					// the other; lookups elsewhere rely on this pairing.
					_arlSEJ.Add(l_OFmtSSRHAB.sNumSej);
					_arlSEQ.Add(l_OFmtSSRHAB.sNumSeq);
				}
			}
			catch (Exception ERR_GLB)
			{
				throw (new Exception(SEquipe.C_STR_INIT_LOG_CTL + Environment.NewLine + ERR_GLB.Message, ERR_GLB.InnerException));
			}
			finally
			{
				l_stmFicSSRHATmp.Close();
				l_stmFicSSRHATmp = null;
				l_sSSRHAB = null;
				l_OFmtSSRHAB = null;
			}
		}

		///<summary>
		///MiseAJourCTL : Fonction permettant l'ajout des nuémros de seqséj dans le fichier de sortie(sFicCTL)
		///à partir du fichier HAB
		///</summary>
		///<returns>Rien</returns>
		///<exception>genrha2008.commun.OException</exception>
		private void MiseAJourCTL()
		{
			try
			{
				// Order matters: CreaLogSuite reads the attendance log written by VerifJourPres,
				// CreaLogSuiteDetail builds the exploitation log, and CompleteCTL reads the suite
				// log and writes the control file.
				CreaLogSuite();
				CreaLogSuiteDetail();
				CompleteCTL();
			} 
			catch (Exception ERR_GLB)
			{
				throw (new Exception(SEquipe.C_STR_MAJ_LOG_CTL + Environment.NewLine + ERR_GLB.Message, ERR_GLB.InnerException));
			}			
		}

		/// <summary>
		///CtlJourPres : fonction de controle des journées de présences
		/// </summary>
		///	<returns> [integer] le type d'erreur 
		///					0 = OK
		///					1 = Erreur de date
		///					2 = Date d'entrée absente
		///					3 = Date de sortie absente
		///					4 = Date de sortie non cohérente avec la journée de présence
		///					5 = Date d'entrée non cohérente avec la journée de présence
		///	</returns>
		private int CtlJourPres(string sLignRHS, ref string sJourPres)
		{
			OFmtRHS l_OFmtRhs = new OFmtRHS();
			try
			{						
				// A full-presence pattern is reported as error 1 before any date is read.
				if (sJourPres == SEquipe.C_STR_SEJ_PRES_COMPLETE) 
				{
					return(1);
				}
				else
				{	
					l_OFmtRhs.Typage(sLignRHS);
					//extraire la date entree et sortie
					string l_sDateEnt =	sLignRHS.Substring(OFmtRHS.POS_DATE_ENT + l_OFmtRhs.iOffGrp, OFmtRHS.LG_DATE);
					string l_sDateSor = sLignRHS.Substring(OFmtRHS.POS_DATE_SOR + l_OFmtRhs.iOffGrp, OFmtRHS.LG_DATE);

					int l_iResultDate=0;

					// Entry is checked before exit and each finding returns at once, so a record
					// with an entry problem never has its exit date checked. The exit date is
					// examined only when the entry date has a valid format.
					if(VerifFormatDate(l_sDateEnt))
					{
						l_iResultDate = VerifDateDansSemaine(l_sDateEnt,sLignRHS.Substring(OFmtRHS.POS_NUM_SEM + l_OFmtRhs.iOffGrp, OFmtRHS.LG_NUM_SEM));

						if (l_iResultDate==0)//date dans la semaine
						{
							if (VerifJourneePresenceAnteDateEntree(l_sDateEnt,ref sJourPres))
							{
								return(2);
							}
							if (!VerifDateEntreeCochee(l_sDateEnt, sJourPres)) 
							{
								return(5);
							}
						}
						else if (l_iResultDate==-1) //date avant la semaine
						{
							// An entry date outside the record's week on this side replaces the
							// whole attendance pattern with the entry marker.
							sJourPres = SEquipe.C_STR_SEJ_DATE_ENT;
							return(2);
						}

						if(VerifFormatDate(l_sDateSor))
						{
							l_iResultDate = VerifDateDansSemaine(l_sDateSor,sLignRHS.Substring(OFmtRHS.POS_NUM_SEM + l_OFmtRhs.iOffGrp, OFmtRHS.LG_NUM_SEM));

							if (l_iResultDate==0)//date dans la semaine
							{
								if (VerifJourneePresencePostDateSortie(l_sDateSor,ref sJourPres))
								{
									return(3);
								}
								if (!VerifDateSortieCochee(l_sDateSor, sJourPres, 
									sLignRHS.Substring(OFmtRHS.POS_MODE_SORTIE + l_OFmtRhs.iOffGrp, OFmtRHS.LG_MODE_SORTIE),sLignRHS.Substring(OFmtRHS.POS_DESTINATION + l_OFmtRhs.iOffGrp, OFmtRHS.LG_DESTINATION))) 
								{
									return(4);
								}
							}
							else if (l_iResultDate==1) //date après la semaine
							{
								// Likewise an exit date on the other side of the week replaces the
								// pattern with the exit marker.
								sJourPres = SEquipe.C_STR_SEJ_DATE_SOR;
								return(3);
							}
							
						}
					}
				}
				#region catch
			} 
			catch
			{
				// Any exception during the checks, including non-numeric date text, ends up here
				// and is reported as error 1.
				l_OFmtRhs=null;
				return(1);
			}
			#endregion
			return(0);
		}

		/// <summary>
		///VerifFormatDate : fonction de vérification du format de saisie de la date
		/// </summary>
		/// <returns>[bool]
		///	false : le format de la date est incorrecte
		///	true : le format de la date est correcte</returns>
		/// <exception>genrha2008.commun.OException</exception>
		private bool VerifFormatDate(string Date)
		{
			bool bRetour = false;		
			try
			{
				if (Date.Trim() != "")
				{
					// Dates are JJMMAAAA; a seven-digit value gets a leading zero, e.g. "1052024"
					// becomes "01052024", read as 1 May 2024.
					Date = Date.Trim().PadLeft(8, '0');
					// The DateTime is built only to validate day, month and year. An impossible
					// date such as 31 February throws ArgumentOutOfRangeException and yields
					// false; non-numeric text throws FormatException, which is not caught here.
					new DateTime(Convert.ToInt32(Date.Substring(4, 4)), Convert.ToInt32(Date.Substring(2, 2)), Convert.ToInt32(Date.Substring(0, 2)));
					bRetour = true;
				}
				#region catch
			}
			catch (ArgumentOutOfRangeException)
			{
				bRetour = false;
			}
			#endregion
			return bRetour;
		}

		/// <summary>
		/// VerifJourneePresencePostDateSortie :fonction pour insérer une journée de présence après une date de sortie
		/// Recupération et vérification du jour de la semaine
		/// </summary>
		/// <param name="DateSortie">Date de sortie</param>
		/// <returns>[bool]
		///	false : le jour de présence n'a pas été modifier
		///	true : le jour de présence a été modifier</returns>
		/// <exception>genrha2008.commun.OException</exception>
		private bool VerifJourneePresencePostDateSortie(string DateSortie, ref string sJourPres)
		{
			bool bRetour = false;
			try
			{
				// Attendance strings index days from Monday (0) to Sunday (6). An exit on a given
				// day clears every marked day after it up to Sunday: exit on Monday clears
				// positions 1 to 6, e.g. "1110000" becomes "1000000" and returns true.
				DateTime DateT = new DateTime(Convert.ToInt32(DateSortie.Substring(4, 4)), Convert.ToInt32(DateSortie.Substring(2, 2)), Convert.ToInt32(DateSortie.Substring(0, 2)));
				DayOfWeek DateType = DateT.DayOfWeek;
				switch (DateType)
				{
					case DayOfWeek.Monday:
						if (RecherchePresence(1, 7, ref sJourPres)) 
						{
							bRetour = true;
						}
						else
						{
							bRetour = false;
						}										
						break;
					case DayOfWeek.Tuesday:
						if (RecherchePresence(2, 7, ref sJourPres))
						{
							bRetour = true;
						}
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Wednesday:
						if (RecherchePresence(3, 7, ref sJourPres))
						{
							bRetour = true;
						}
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Thursday:
						if (RecherchePresence(4, 7, ref sJourPres))
						{
							bRetour = true;
						}
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Friday:
						if (RecherchePresence(5, 7, ref sJourPres))
						{
							bRetour = true;
						}
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Saturday:
						if (RecherchePresence(6, 7, ref sJourPres))
						{
							bRetour = true;
						}
						else
						{
							bRetour = false;
						}
						break;
					// Sunday is the last position, so no day can follow it and nothing is cleared.
					case DayOfWeek.Sunday:
						bRetour = false;
						break;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return bRetour;
		}


		/// <summary>
		/// VerifDateSortieCochee : Fonction de verification que la date de sortie correspond à une journee de présence
		/// Recupération et vérification du jour dans la semaine 
		/// </summary>
		/// <param name="Date">Date de sortie dans le MCO</param>
		/// <param name="sJourPres">Journées de présence du séjour</param>
		/// <returns>[bool]
		/// false : le jour de presence n'a pas été coché
		/// true : le jour de présence a été coché</returns>
		/// <exception>genrha2008.commun.OException</exception>
		private bool VerifDateSortieCochee(string Date, string sJourPres, string ModeSortie, string Destination)
		{
			bool bRetour = false;
			try
			{
				DateTime DateT = new DateTime(Convert.ToInt32(Date.Substring(4, 4)), Convert.ToInt32(Date.Substring(2, 2)), Convert.ToInt32(Date.Substring(0, 2)));
				DayOfWeek DateType = DateT.DayOfWeek;
				switch (DateType)
				{
					case DayOfWeek.Monday:
						// Returns false when the exit day is marked present, except for mode of
						// exit plus destination "3619", for which a marked exit day is accepted.
						// An unmarked exit day always returns true.
						if ((sJourPres.Substring(0, 1) == "1") && ((ModeSortie + Destination) != "3619")) 
						{
							//journée présente
							bRetour = false;
						} 
						else
						{
							bRetour = true;
						}
						break;
					case DayOfWeek.Tuesday:
						if ((sJourPres.Substring(1, 1) == "1") && ((ModeSortie + Destination) != "3619")) 
						{
							//journée présente
							bRetour = false;
						} 
						else
						{
							bRetour = true;
						}
						break;
					case DayOfWeek.Wednesday:
						if ((sJourPres.Substring(2, 1) == "1") && ((ModeSortie + Destination) != "3619")) 
						{
							//journée présente
							bRetour = false;
						} 
						else
						{
							bRetour = true;
						}
						break;
					case DayOfWeek.Thursday:
						if ((sJourPres.Substring(3, 1) == "1") && ((ModeSortie + Destination) != "3619")) 
						{
							//journée présente
							bRetour = false;
						} 
						else
						{
							bRetour = true;
						}
						break;
					case DayOfWeek.Friday:
						if ((sJourPres.Substring(4, 1) == "1") && ((ModeSortie + Destination) != "3619")) 
						{
							//journée présente
							bRetour = false;
						}
						else
						{
							bRetour = true;
						}
						break;
					case DayOfWeek.Saturday:
						if ((sJourPres.Substring(5, 1) == "1") && ((ModeSortie + Destination) != "3619")) 
						{
							//journée présente
							bRetour = false;
						} 
						else
						{
							bRetour = true;
						}
						break;
					case DayOfWeek.Sunday:   
						if ((sJourPres.Substring(6, 1) == "1") && ((ModeSortie + Destination) != "3619")) 
						{
							//journée présente
							bRetour = false;
						} 
						else
						{
							bRetour = true;
						}
						break;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return bRetour;
		}

		/// <summary>
		/// VerifDateEntreeCochee : Fonction de verification que la date d'entrée correspond à une journee de présence
		/// Recupération et vérification du jour dans la semaine
		/// </summary>
		/// <param name="Date">Date du début de séjour dans le MCO</param>
		/// <param name="sJourPres">Journées de présence du séjour</param>
		/// <returns>[bool]
		/// false : la présence ce jour ci n'a pas été coché
		/// true : la présence ce jour ci a été coché</returns>
		/// <exception>genrha2008.commun.OException</exception>
		private bool VerifDateEntreeCochee(string Date, string sJourPres)
		{
			bool bRetour = false;
			try
			{
				// Returns true only when the entry day's position (Monday 0 … Sunday 6) holds "1".
				DateTime DateT = new DateTime(Convert.ToInt32(Date.Substring(4, 4)), Convert.ToInt32(Date.Substring(2, 2)), Convert.ToInt32(Date.Substring(0, 2)));
				DayOfWeek DateType = DateT.DayOfWeek;
				switch (DateType)
				{
					case DayOfWeek.Monday:
						if (sJourPres.Substring(0, 1) == "1") 
						{
							//présente
							bRetour = true;
						} 
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Tuesday:
						if (sJourPres.Substring(1, 1) == "1") 
						{
							//présente
							bRetour = true;
						} 
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Wednesday:
						if (sJourPres.Substring(2, 1) =="1") 
						{
							//présente
							bRetour = true;
						} 
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Thursday:
						if (sJourPres.Substring(3, 1) =="1") 
						{
							//présente
							bRetour = true;
						} else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Friday:
						if (sJourPres.Substring(4, 1) =="1") 
						{
							//présente
							bRetour = true;
						} 
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Saturday:
						if (sJourPres.Substring(5, 1) =="1") 
						{
							//présente
							bRetour = true;
						} else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Sunday:   
						if (sJourPres.Substring(6, 1) =="1") 
						{
							//présente
							bRetour = true;
						} else
						{
							bRetour = false;
						}
						break;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return bRetour;
		}

		/// <summary>
		/// VerifJourneePresenceAnteDateEntree : Fonction pour insérer une journée de présence à une date d'entrée inconnu
		/// Recupération et vérification du jour de la semaine
		/// </summary>
		/// <param name="DateEntree">Date du début de séjour</param>
		/// <param name="sJourPres">Journées de présence du séjour</param>
		/// <returns>[bool]
		/// false : le jour de présence n'a pas été modifier
		/// true : le jour de présence a été modifier
		/// </returns>
		/// <exception>genrha2008.commun.OException</exception>
		private bool VerifJourneePresenceAnteDateEntree(string DateEntree, ref string sJourPres)
		{
			bool bRetour = false;
			try
			{
				// An entry on a given day clears every marked day before it: entry on Thursday
				// clears positions 0 to 2, e.g. "1111100" becomes "0001100" and returns true.
				DateTime DateT = new DateTime(Convert.ToInt32(DateEntree.Substring(4, 4)), Convert.ToInt32(DateEntree.Substring(2, 2)), Convert.ToInt32(DateEntree.Substring(0, 2)));
				DayOfWeek DateType = DateT.DayOfWeek;
				switch (DateType)
				{
					// Monday is position 0, so no earlier day exists and nothing is cleared.
					case DayOfWeek.Monday:
						bRetour = false;
						break;
					case DayOfWeek.Tuesday:                        
						if (RecherchePresence(0, 1, ref sJourPres)) 
						{
							bRetour = true;
						}
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Wednesday:
						if (RecherchePresence(0, 2, ref sJourPres))
						{
							bRetour = true;
						}
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Thursday:
						if (RecherchePresence(0, 3, ref sJourPres))
						{
							bRetour = true;
						}
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Friday:
						if (RecherchePresence(0, 4, ref sJourPres))
						{
							bRetour = true;
						}
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Saturday:
						if (RecherchePresence(0, 5, ref sJourPres))
						{
							bRetour = true;
						}
						else
						{
							bRetour = false;
						}
						break;
					case DayOfWeek.Sunday:
						if (RecherchePresence(0, 6, ref sJourPres))
						{
							bRetour = true;
						}
						else
						{
							bRetour = false;
						}
						break;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return bRetour;
		}

		/// <summary>
		/// RecherchePresence : Fonction qui recherche la présence dans les journées et met à jour
		/// </summary>
		/// <param name="debut">Début de la boucle de vérification</param>
		/// <param name="boucle">Fin de la boucle de vérification</param>
		/// <param name="texte">texte à vérifier</param> 
		/// <returns>[bool]
		/// false : la journée de présence n'a pas été modifier
		/// true : la journée de présence a été modifier
		/// </returns>
		private bool RecherchePresence(int debut, int boucle, ref string texte)
		{
			bool bRetour = false;
			try
			{
				// Positions from debut up to but not including boucle are scanned; each "1" is
				// replaced by "0" in place, so the length never changes. Returns true if at least
				// one day was cleared, e.g. (0, 3) on "1101000" gives "0001000".
				for (int i = debut; i < boucle;i++)
				{
					if (texte.Substring(i, 1) == "1")
					{
						texte = texte.Remove(i,1);
						texte = texte.Insert(i, "0");
						bRetour = true;
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return bRetour;
		}

		/// <summary>
		/// VerifDateDansSemaine : Fonction pour vérifier si la date de début du séjour est dans la semaine
		/// </summary>
		/// <param name="Date">Date du début de séjour JJMMAAAA</param>
		/// <param name="numsemaine">numéro de semaine SSAAAA</param> 
		/// <returns>[int]
		/// 0 = date identique
		/// 1 = date après
		/// -1 = date avant
		/// </returns>
		/// <exception>genrha2008.commun.OException</exception>
		private int VerifDateDansSemaine(string Date, string numsemaine)
		{
			int iRetour = 0;
			try
			{
				// The returned number is read as AAAASS (year in the first four digits, week in
				// the next two), while numsemaine is SSAAAA. Year is compared first, then week.
				int iNumSem = AppelDllExternes.CalculNumSem(Date);
				int iNumSemMois, iNumSemAnnee;
				iNumSemMois = Convert.ToInt32(iNumSem.ToString().Substring(4, 2));//SS
				iNumSemAnnee = Convert.ToInt32(iNumSem.ToString().Substring(0, 4));//AAAA

				// Returns 1 when the record's week is later than the date's week, -1 when it is
				// earlier and 0 when equal; e.g. date in week 202415 and numsemaine "142024" gives
				// -1.
				if (Convert.ToInt32(numsemaine.Substring(2, 4)) > iNumSemAnnee) 
				{
					// date numero semaine > semaine source (AAAA)
					iRetour = 1;
				} 
				else if (Convert.ToInt32(numsemaine.Substring(2, 4)) < iNumSemAnnee) 
				{
					// date numero semaine < semaine source (AAAA)
					iRetour = -1;
				} 
				else if (Convert.ToInt32(numsemaine.Substring(2, 4)) == iNumSemAnnee) 
				{
					// date numero semaine = semaine source (AAAA)
					if (Convert.ToInt32(numsemaine.Substring(0, 2)) > iNumSemMois) 
					{
						// date numero semaine > semaine source (SS)
						iRetour = 1;
					} 
					else if (Convert.ToInt32(numsemaine.Substring(0, 2)) < iNumSemMois) 
					{
						// date numero semaine < semaine source (SS)
						iRetour = -1;
					} 
					else if (Convert.ToInt32(numsemaine.Substring(0, 2)) == iNumSemMois) 
					{
						// date = sem source
						iRetour = 0;
					}
				}
			} 
			catch (Exception ex)
			{
				throw ex;
			}

			return iRetour;
		}

		/// <summary>
		/// TriCTLTmp: Fonction de tri sur ficher ctl temporaire
		/// </summary>
		///<returns>Rien</returns>
		private void TriCTLTmp()
		{
			StreamReader l_stmLogCtlPres = new StreamReader(sFicLogCtlExp,System.Text.Encoding.Default);
			int l_iTailleFicTmp = 0;
			CTrier l_Tri  = new CTrier();
			try
			{
				ulong lNbrEnr, lLongEnr;
				string[] l_sParamFicLog= new string[4];
				
				l_sParamFicLog[0] = sFicLogCtlExp;
				l_sParamFicLog[1] = sFicLogCtlExp + "_TRIE";
				l_sParamFicLog[2] = OFmtRHS.LG_NUM_SEJ.ToString();
				l_sParamFicLog[3] = "A";
				// The SSP file is shared and overwritten by every WriteSSP call, so each sort must
				// run right after its own parameters are written. The sort key is the stay number
				// length, ascending.
				WriteSSP(Ssp_Ctl.LOG_CTL, l_sParamFicLog);

				// Lines are counted only to decide whether to call the sort; an empty file is
				// copied to the sorted name instead, so the next step always finds it.
				while (l_stmLogCtlPres.ReadLine() != null) 
				{
					l_iTailleFicTmp++;
				}
				l_stmLogCtlPres.Close();

				/* Tri du fichier de controle NumSej*/   
				if (l_iTailleFicTmp != 0) 
				{
					if (l_Tri.LanceTri(_sFicSsp, out lNbrEnr, out lLongEnr) != (int)Quatevia.Tri.ETriCodeRetour.ATHTriC_RetourOK) 
					{
						throw (new Exception(SEquipe.C_STR_ERR_CTM + Environment.NewLine));
					}
				} 
				else
				{
					File.Copy(sFicLogCtlExp, sFicLogCtlExp + "_TRIE", true);
				}
			}
			catch (Exception ERR_GLB)
			{
				throw ERR_GLB;
			}
			finally
			{
				// Destruction des objets
				l_Tri = null;
				l_stmLogCtlPres = null;
			}
		}

		/// <summary>
		///CompleteCTL
		/// </summary>
		///<returns>Rien</returns>
		///<exception>commun.OException</exception>
		private void CompleteCTL()
		{
			try
			{
				CreaFicCTLSDef();
				TriCTLDef();
				CreaFicCTLSDef2();
			}
			catch (Exception ERR_GLB)
			{
				throw (new OException(SEquipe.C_STR_MAJ_CTL_ERR + Environment.NewLine + ERR_GLB.Message, ERR_GLB.InnerException));
			}
		}
		
		/// <summary>
		/// CreaFicCTLSDef :	Fonction de création du fichier de controle
		/// </summary>
		/// <returns>Rien</returns> 
		/// <exception>commun.OException</exception>
		private void CreaFicCTLSDef()
		{
			StreamReader l_stmFicCtlTmp = new StreamReader(_sFicCtlTmp,System.Text.Encoding.Default);
			StreamReader l_stmFicSeq = new StreamReader(_sLogSuiteExploitTmp,System.Text.Encoding.Default);   
			StreamWriter l_stmFicCTL = new StreamWriter(sFicCTL,false,System.Text.Encoding.Default);

			string[] l_sParamLignCTLTmp;
			string l_sLignCtlPres = String.Empty;
			string l_sNumSejMem = OL.C_STR_RUPT_INIT;
			StringBuilder l_sbJPres = new StringBuilder();					
			StringBuilder l_sbUnexpression = new StringBuilder();		
			int l_iNbrOccurence = 1;
			try
			{   
				// Appending a null ReadLine gives an empty string, so this loop stops at end of
				// file or at the first empty line.
				while (l_sbUnexpression.Append(l_stmFicCtlTmp.ReadLine()).ToString() != string.Empty)
				{
					l_stmFicCTL.WriteLine(l_sbUnexpression.ToString());
					l_sbUnexpression.Remove(0,l_sbUnexpression.Length);
				}
				#region boucle de lecture du fichier ctl suite présence
				// Suite lines are grouped by consecutive stay number in field 0. Each group
				// becomes one control line with the count of lines and field 1 of each joined with
				// the separator; e.g. two lines for stay 12 with codes A and B give count 2 and
				// "A" sep "B" sep.
				while (l_sbUnexpression.Append(l_stmFicSeq.ReadLine()).ToString() != string.Empty)
				{					
					l_sParamLignCTLTmp  = l_sbUnexpression.ToString().Split(';');//tableau contenant chaque valeur de la ligne	
					l_sLignCtlPres = l_sParamLignCTLTmp[0];//num sej
					if (l_sLignCtlPres != l_sNumSejMem) //if 1
					{						 
						if (l_sNumSejMem != OL.C_STR_RUPT_INIT) 
						{
							// The stay number must be present in _arlSEJ, since its index selects
							// the matching sequence number.
							l_stmFicCTL.WriteLine(SEquipe.C_STR_CTL_SEJ_AVEC_ERR, _sFiness, _sTrimestre.PadLeft(2,' '), _sAnnee, _arlSEQ[_arlSEJ.IndexOf(l_sNumSejMem.Trim())].ToString(),l_iNbrOccurence.ToString(),l_sbJPres.ToString());
							l_sbJPres.Remove(0,l_sbJPres.Length);
						}						
						l_iNbrOccurence = 1;
						l_sNumSejMem = l_sLignCtlPres;
					} //fin if1
					else
					{
						l_iNbrOccurence++;
					}

					l_sbJPres.Append(l_sParamLignCTLTmp[1].Trim() + OL.C_SEP_OUT);//code DE racine

					l_sbUnexpression.Remove(0,l_sbUnexpression.Length);
				}
					
				// Flushes the last group; with no suite lines the marker is unchanged and nothing
				// is written.
				if (l_sNumSejMem != OL.C_STR_RUPT_INIT)
				{
					l_stmFicCTL.WriteLine(SEquipe.C_STR_CTL_SEJ_AVEC_ERR, _sFiness, _sTrimestre.PadLeft(2,' '), _sAnnee, _arlSEQ[_arlSEJ.IndexOf(l_sNumSejMem.Trim())].ToString(),l_iNbrOccurence.ToString(),l_sbJPres.ToString());
				}
				#endregion
			} 
			#region catch
			catch (Exception ERR_GLB)
			{
				throw new Exception(SEquipe.C_STR_ERR_ERR_SSD  + Environment.NewLine + ERR_GLB.Message, ERR_GLB.InnerException);
			} 
			#endregion
			finally
			{
				l_stmFicCtlTmp.Close();
				l_stmFicCtlTmp= null;

				l_stmFicSeq.Close();
				l_stmFicSeq = null;

				l_stmFicCTL.Close();
				l_stmFicCTL= null;

				l_sParamLignCTLTmp = null;						
				l_sLignCtlPres = null;		
				l_sNumSejMem = null;						
				l_sbJPres.Remove(0,l_sbJPres.Length);
				l_sbJPres = null;						
				l_sbUnexpression.Remove(0,l_sbUnexpression.Length);
				l_sbUnexpression = null;						
			}	
		}

		/// <summary>
		/// CreaFicCTLSDef2 :	Fonction de création du fichier de controle <seance>02
		/// </summary>
		/// <returns>Rien</returns> 
		/// <exception>commun.OException</exception>
		private void CreaFicCTLSDef2()
		{
			StreamReader l_stmFicCTLTri = new StreamReader(sFicCTL + "_TRIE",System.Text.Encoding.Default);
			StreamWriter l_stmFicCTL = new StreamWriter(sFicCTL,false,System.Text.Encoding.Default);

			StringBuilder l_sbUnexpression = new StringBuilder();	
			string[] l_sParamLignCTLTmp;
			string l_sSej = String.Empty;
			string l_sSejMem = OL.C_STR_RUPT_INIT;
			int l_iTotDurSej = 0;
			string l_sCode = String.Empty;
			string l_sCodeDE = String.Empty;

			try
			{   
				#region boucle de lecture du fichier ctl suite présence
				while (l_sbUnexpression.Append(l_stmFicCTLTri.ReadLine()).ToString() != string.Empty)
				{					
					l_sParamLignCTLTmp  = l_sbUnexpression.ToString().Split(';');//tableau contenant chaque valeur de la ligne
					l_sSej = l_sParamLignCTLTmp[3];
					// The code part starts at a fixed offset of 26 plus field 4 and its separator,
					// while its length is computed from the actual field lengths; both agree only
					// when the first four fields with their separators take 26 characters.
					l_sCode = l_sbUnexpression.ToString().Substring(26 + l_sParamLignCTLTmp[4].Length + 1, (l_sbUnexpression.Length - (l_sParamLignCTLTmp[0].Length + l_sParamLignCTLTmp[1].Length + l_sParamLignCTLTmp[2].Length + l_sParamLignCTLTmp[3].Length + l_sParamLignCTLTmp[4].Length + 5)));

					// Lines are grouped by consecutive field 3: durations in field 4 are summed
					// and code parts concatenated, e.g. durations 3 and 4 give 7.
					if (l_sSej != l_sSejMem) 
					{
						if (l_sSejMem != OL.C_STR_RUPT_INIT) 
						{
							l_stmFicCTL.WriteLine(SEquipe.C_STR_CTL_DEF_SEJ, _sFiness, _sTrimestre.PadLeft(2,' '), _sAnnee, l_sSejMem, l_iTotDurSej.ToString(), l_sCodeDE);
						}
						// Field 4 must be numeric; Convert.ToInt32 throws otherwise and the whole
						// step fails.
						l_iTotDurSej = System.Convert.ToInt32(l_sParamLignCTLTmp[4]);
						l_sSejMem = l_sSej;
						l_sCodeDE = l_sCode;								
					} 
					else
					{
						l_iTotDurSej = l_iTotDurSej + System.Convert.ToInt32(l_sParamLignCTLTmp[4]);
						l_sCodeDE = l_sCodeDE + l_sCode;
					}
				
					l_sbUnexpression.Remove(0,l_sbUnexpression.Length);
				}
					
				if (l_sSejMem != OL.C_STR_RUPT_INIT)
				{
					l_stmFicCTL.WriteLine(SEquipe.C_STR_CTL_DEF_SEJ, _sFiness, _sTrimestre.PadLeft(2,' '), _sAnnee, l_sSejMem, l_iTotDurSej.ToString(), l_sCodeDE);
				}

				#endregion
			} 
			#region catch
			catch (Exception ERR_GLB)
			{				
				throw new OException(SEquipe.C_STR_ERR_ERR2_SDD  + Environment.NewLine + ERR_GLB.Message, ERR_GLB.InnerException);
			} 
			#endregion
			finally
			{
				l_stmFicCTLTri.Close();
				l_stmFicCTLTri= null;

				l_stmFicCTL.Close();
				l_stmFicCTL= null;

				// The sorted intermediate file is removed even when the rewrite failed.
				if (File.Exists(sFicCTL + "_TRIE")) 
				{	
					File.Delete(sFicCTL + "_TRIE");
				}
				
				l_sParamLignCTLTmp = null;						
				l_sSej = null;
				l_sSejMem = null;		
				l_sCode = null;	
				l_sCodeDE = null;		
				l_sbUnexpression.Remove(0,l_sbUnexpression.Length);
				l_sbUnexpression = null;						
			}	
		}

		/// <summary>
		/// TriCTLDef: Fonction de tri sur ficher ctl temporaire
		/// </summary>
		///<returns>Rien</returns>
		///<exception>commun.OException</exception>
		private void TriCTLDef()
		{
			StreamReader l_stmLogCtlPres = new StreamReader(sFicCTL,System.Text.Encoding.Default);
			CTrier l_Tri = new CTrier();
			try
			{
				ulong lNbrEnr;
				ulong lLongEnr;
				string[] l_sParamFicLog = new string[3];
				int l_iTailleFicTmp = 0;

				l_sParamFicLog[0] = sFicCTL;
				l_sParamFicLog[1] = sFicCTL + "_TRIE";
				l_sParamFicLog[2] = OFmtRHS.LG_NUM_SEJ.ToString();
				

				WriteSSP(Ssp_Ctl.CTL, l_sParamFicLog);

				while (l_stmLogCtlPres.ReadLine() != null) 
				{
					l_iTailleFicTmp++;
				}
				l_stmLogCtlPres.Close();

				/* Tri du fichier de controle NumSej*/   
				if (l_iTailleFicTmp != 0) 
				{
					if (l_Tri.LanceTri(_sFicSsp, out lNbrEnr, out lLongEnr)  != (int)Quatevia.Tri.ETriCodeRetour.ATHTriC_RetourOK) 
					{
						throw (new OException(SEquipe.C_STR_ERR_CDT + Environment.NewLine));
					}
				} 
				else
				{
					File.Copy(sFicCTL, sFicCTL + "_TRIE", true);
				}
			}
			catch (Exception ERR_GLB)
			{
				throw ERR_GLB;
			}
			finally
			{		
				// Destruction des objets
				l_Tri = null;
				l_stmLogCtlPres = null;

			}
		}

		///<summary>
		///WriteSSP : Fonction d'écriture du fichier SSP temporaire du module SEquipe SSR HAD avant appel au tri
		///</summary>
		///<param name="sSsp">chaîne SSP d'entrée</param>
		///<param name="sParam">tableau de paramètre SSP d'entrée</param>
		///<returns>Rien</returns>
		private void WriteSSP(string sSsp, string[] sParam)
		{
			StreamWriter l_stmFicSsp = new StreamWriter(_sFicSsp,false,System.Text.Encoding.Default);
			try
			{
				// Writes the SSP template formatted with the parameters, replacing any earlier
				// content.
				l_stmFicSsp.Write(sSsp,sParam);
			}
				#region catch
			catch(Exception err)
			{
				throw err;
			}
			#endregion
			finally
			{
				l_stmFicSsp.Close();
			}
		}

		/// <summary>
		/// CreaLogSuiteDetail
		/// </summary>
		/// <returns>Rien</returns>
		/// <exception>commun.OException</exception>
		private void CreaLogSuiteDetail()
		{
			try
			{
				// CreaLogDefSeqExploit appends to the file that CreaLogPrimaireSeqExploit creates,
				// so they must run in this order before sorting and header insertion.
				CreaLogPrimaireSeqExploit();
				CreaLogDefSeqExploit();
				TriCTLTmp();
				AjoutEnTeteLog();
			} 
			catch (Exception ERR_GLB)
			{
				throw (new OException(SEquipe.C_STR_TRAITCHAINAGE_LOG_ERR + Environment.NewLine + ERR_GLB.Message, ERR_GLB.InnerException));
			}
		}

		///<summary>
		///CreaLogSuite
		///</summary>
		private void CreaLogSuite()
		{
			StreamReader l_stmFicLogCtlTmp = new StreamReader(_sFicLogCtlTmp,System.Text.Encoding.Default);
			StreamReader l_stmLogJourPres  = new StreamReader(_sLogJourPresTmp,System.Text.Encoding.Default);
			StreamWriter l_stmFicLogCtl    = new StreamWriter(sFicLogCtl,false,System.Text.Encoding.Default);
			string l_sLogCtlTmp			   = string.Empty;

			try
			{
				// Header lines are written first, then the control log, then the attendance log,
				// in that order.
				l_stmFicLogCtl.WriteLine(SEquipe.C_STR_LOG_HEAD_ANO_JPRAH);
				l_stmFicLogCtl.WriteLine(SEquipe.C_STR_CTL_RHA);
				l_stmFicLogCtl.WriteLine();

				l_stmFicLogCtl.WriteLine(SEquipe.C_STR_CTL_RHA_VALID, System.DateTime.Now.ToString());
				l_stmFicLogCtl.WriteLine(SEquipe.C_STR_CTL_RHA_PREC);
				l_stmFicLogCtl.WriteLine();

				while ((l_sLogCtlTmp = l_stmFicLogCtlTmp.ReadLine()) != null)
				{
					l_stmFicLogCtl.WriteLine(l_sLogCtlTmp);	
				}
					
				while ((l_sLogCtlTmp = l_stmLogJourPres.ReadLine()) != null)
				{
					l_stmFicLogCtl.WriteLine(l_sLogCtlTmp);					
				}
				#region catch
			}
			catch
			{	
				throw (new OException(SEquipe.C_STR_MAJLOG_CTL_ERR + Environment.NewLine));
			}
			#endregion
			finally
			{
				l_stmFicLogCtlTmp.Close();

				l_stmLogJourPres.Close();

				l_stmFicLogCtl.Close();
				l_sLogCtlTmp  = null;
			}
		}

		/// <summary>
		///CreaLogPrimaireSeqExploit : fonction de creation de fichier log temporaire contenant les numero de sejour avec seq et ER
		/// </summary>
		///	<returns> Rien </returns>
		///	<exception>OException</exception>
		private void CreaLogPrimaireSeqExploit()
		{
			StreamReader l_stmFicCtlTmp		= new StreamReader(_sFicCtlTmp,System.Text.Encoding.Default);
			StreamWriter l_stmFicLogCtl	= new StreamWriter(sFicLogCtlExp,false,System.Text.Encoding.Default);
			string[] l_sParamLignSSP;
			string l_sDonSSP = String.Empty;
			
			try
			{   
				while ((l_sDonSSP = l_stmFicCtlTmp.ReadLine()) != null)                                             
				{   
					l_sParamLignSSP = l_sDonSSP.Split(';');//tableau contenant chaque valeur de la ligne
					// Field 4 gives the number of error codes, which follow from field 5 onward;
					// e.g. "2" reads fields 5 and 6.
					int nbErreurTrouve = System.Convert.ToInt32(l_sParamLignSSP[4]);

					for (int j = 0; j < nbErreurTrouve; j++ )
					{
						// The sequence number in field 3 is mapped back to its stay number through
						// the paired lists, so it must be present in _arlSEQ.
						l_stmFicLogCtl.WriteLine(SEquipe.C_STR_CTL_HAB_ERR, (_arlSEJ[_arlSEQ.IndexOf(l_sParamLignSSP[3])].ToString()).PadLeft(OFmtRHS.LG_NUM_SEJ,' '), (l_sParamLignSSP[5 + j]).PadLeft(2,' '));
					}
				}			
				#region catch
			} 
			catch (Exception ERR_GLB)
			{
				throw new OException(SEquipe.C_STR_LOG_ERR_ERR +  Environment.NewLine + ERR_GLB.Message, ERR_GLB.InnerException);
			} 
			#endregion
			finally
			{				
				l_stmFicCtlTmp.Close();			
				l_stmFicCtlTmp = null;

				l_stmFicLogCtl.Close();			
				l_stmFicLogCtl = null;

				l_sParamLignSSP = null;
				l_sDonSSP = null;
			}
		}

		/// <summary>
		///CreaLogDefSeqExploit : fonction de creation de fichier log temporaire contenant les numero de sejour avec seq et ER
		/// </summary>
		///	<returns> Rien </returns>
		///	<exception>OException</exception>
		private void CreaLogDefSeqExploit()
		{
			StreamReader l_stmLogSuiteExploitTmp   = new StreamReader(_sLogSuiteExploitTmp,System.Text.Encoding.Default);
			// Opened in append mode to keep the lines just written by CreaLogPrimaireSeqExploit.
			StreamWriter l_stmFicLogCtlExp = new StreamWriter(sFicLogCtlExp,true,System.Text.Encoding.Default); //mode Ajout
			string l_sDonSequenceExploit = String.Empty;
			
			try
			{   
				while ((l_sDonSequenceExploit = l_stmLogSuiteExploitTmp.ReadLine()) != null)                                             
				{   
					l_stmFicLogCtlExp.WriteLine(l_sDonSequenceExploit);
				}			
				#region catch
			} 
			catch (Exception ERR_GLB)
			{
				throw new OException(SEquipe.C_STR_LOG_ERR_ERR +  Environment.NewLine + ERR_GLB.Message, ERR_GLB.InnerException);
			} 
			#endregion
			finally
			{				
				l_stmFicLogCtlExp.Close();			
				l_stmFicLogCtlExp = null;
				
				l_stmLogSuiteExploitTmp.Close();			
				l_stmLogSuiteExploitTmp = null;

				l_sDonSequenceExploit = null;
			}
		}

		/// <summary>
		/// AjoutEnTeteLog
		/// </summary>
		/// <returns>Rien</returns>
		private void AjoutEnTeteLog()
		{
			StreamReader l_stmFicLogCtlExp   = new StreamReader(sFicLogCtlExp + "_TRIE",System.Text.Encoding.Default);
			// The exploitation log is rewritten from its sorted copy with the header placed first,
			// and the sorted copy is deleted afterwards.
			StreamWriter l_stmFicLogCtlOut = new StreamWriter(sFicLogCtlExp,false,System.Text.Encoding.Default);
			string l_sCtlLigneLogCTLTmp = String.Empty;
			try
			{
				l_stmFicLogCtlOut.WriteLine(SEquipe.C_STR_LOG_HEAD_AVEC_NUM_SEJ_JPRAH);

				while ((l_sCtlLigneLogCTLTmp = l_stmFicLogCtlExp.ReadLine()) != null)
				{
					l_stmFicLogCtlOut.WriteLine(l_sCtlLigneLogCTLTmp);
				}
				l_stmFicLogCtlExp.Close();
				l_stmFicLogCtlOut.Close();
			}
				#region catch
			catch (Exception err)
			{
				throw err;
			}
			#endregion
			finally
			{
				l_stmFicLogCtlExp = null;
				if (File.Exists(sFicLogCtlExp + "_TRIE")) 
				{	
					File.Delete(sFicLogCtlExp + "_TRIE");   
				}
				l_stmFicLogCtlOut = null;
				l_sCtlLigneLogCTLTmp = null;
			}
		}
		#endregion
	}
}
