/*
 * Runs one RHS submission through an ordered pipeline: format control and sorting, unit (UM)
 * control, anonymisation, chaining, sequence control, checks on the complementary MED files,
 * export, backup and the XML report. The instance holds the run's file paths and ten sub-objects,
 * and each module method reads the output paths that earlier modules left on those sub-objects.
 * The method order therefore matters. OConfCurr and sParametres must be set before any path
 * property is read or any input file is set, because the stored paths are built from the
 * configured directories and the parameter string. Authorisation and FINESS reference lists are
 * static, so every instance in the process shares them. Module failures are rethrown as
 * OTraitementException or commun.OException, carrying the caught exception's message and inner
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using genrha2008.traitement_donnees;

using QUATEVIA.API.PP.SSR;
using UtilPOP;

using ControlFiness;


using eYO1TM7iGlKLL86lCw;

namespace traitement_donnees {
public class OTtRHS {
	
	/// <summary>
	/// The constructor creates these sub-objects once, and every module call reuses them. Later
	/// modules read paths such as sFicRHSTt, sFicTRA or sFicANO from them, which only hold values
	/// once the earlier module has run.
	/// </summary>
	traitement.sejour.OAnoSej		OAnoSejCurr;
	OChainage						OChainCurr;
	CtrlCompSSR						OCtlSeqCurr;
	CtlFichComp.CtlFichComp			OCtlFicCompMEDCurr;
	CtlFichComp.CtlFichComp			OCtlFicCompMEDATUCurr;
	exportation.OExportation		OExportCurr;
	sauvegarde.OSauvegarde			OSauvCurr;
	OTtPrelimSej					OTtPrlCurr;
	traitement.rapport.OLog			OLogCurr;
	GestionUM.OCtrlUM				OCtrlUMCurr;
	
	/// <summary>
	/// Passed to CreaFicSignDatim in Sauvegarde. It stays 0 unless a caller sets nbNumerosAnonymes
	/// before that call.
	/// </summary>
	int								_nbNumerosAnonymes;
	
	configuration.OConfig	_OConfCurr;
	
	string				_sTypTt;
	string				_sParametres;
	string				_sFiness;
	string				_sTrimestre;
	string				_sAnnee;
	string				_sFicRHSOri;
	string				_sFicRHSOriSvg;
	string				_sFicANOHOri;
	string				_sFicHPPOri;
	string				_sFicMEDATUOri;
	string				_sFicMEDRtt;
	string				_sFicMEDATURtt;
	string				_sFicImportUMRtt;
	string				_sFicImportUMOri;
	string				_sFicMEDOri;
	string				_sSgnAppli;
	string				_sSgnDATIM;
	string				_sSgnCNAM;
	string				_sFichierReference;
	string				_sFichierReferenceFINESS;
	
	/// <summary>
	/// Static, so it is shared by every instance in the process. InitialiseReference fills it once,
	/// and later calls hand the loaded list on without reading the file again.
	/// </summary>
	static List<traitement.format.AutorMed> _lstAutorisationRef;

    /// <summary>
    /// Also static, but InitialiseFINESSReference replaces it on every call with the rows for the
    /// current FINESS, so the last caller's FINESS applies to all instances.
    /// </summary>
    static List<CtrlFiness> _lstFinessRef;

	/// <summary>
	/// Path fields start as string.Empty rather than null because several setters, getters and
	/// CtlFichComp test for string.Empty to mean that no file was given.
	/// </summary>
	public OTtRHS()
	{
		
		this._sTypTt = string.Empty;
		this._sParametres = string.Empty;
		this._sFiness = string.Empty;
		this._sTrimestre = string.Empty;
		this._sAnnee = string.Empty;
		this._sFicRHSOri = string.Empty;
		this._sFicRHSOriSvg = string.Empty;
		this._sFicANOHOri = string.Empty;
		this._sFicHPPOri = string.Empty;
		this._sFicMEDATUOri = string.Empty;
		this._sFicMEDRtt = string.Empty;
		this._sFicMEDATURtt = string.Empty;
		this._sFicImportUMRtt = string.Empty;
		this._sFicImportUMOri = string.Empty;
		this._sFicMEDOri = string.Empty;
		this._sSgnAppli = string.Empty;
		this._sSgnDATIM = string.Empty;
		this._sSgnCNAM = string.Empty;
		this._sFichierReference = string.Empty;
		this._sFichierReferenceFINESS = string.Empty;

		this.OAnoSejCurr = new traitement.sejour.OAnoSej();
		this.OChainCurr = new OChainage();
		this.OCtlSeqCurr = new CtrlCompSSR();
		this.OCtlFicCompMEDCurr = new CtlFichComp.CtlFichComp();
		this.OCtlFicCompMEDATUCurr = new CtlFichComp.CtlFichComp();
		this.OExportCurr = new exportation.OExportation();
		this.OSauvCurr = new sauvegarde.OSauvegarde();
		this.OTtPrlCurr = new OTtPrelimSej();
		this.OLogCurr = new traitement.rapport.OLog();
		this.OCtrlUMCurr = new GestionUM.OCtrlUM();
		
		this._nbNumerosAnonymes = 0;
	}
	
	
	#region "Propriétés"
	
	public configuration.OConfig OConfCurr
	{
		get
		{
			return this._OConfCurr;
		}set{
			// The field is cleared before the null check. A null value therefore throws and leaves
			// no configuration, instead of keeping the previous one.
			this._OConfCurr = null;
			if (value != null){
				{
					this._OConfCurr = value;
					// The same configuration object goes to six sub-objects. The UM controller,
					// the sequence controller and both MED controllers are configured later
					// through individual properties instead.
					this.OAnoSejCurr.OConfCurr = this._OConfCurr;
					this.OChainCurr.OConfCurr = this._OConfCurr;
					this.OExportCurr.OConfCurr = this._OConfCurr;
					this.OSauvCurr.OConfCurr = this._OConfCurr;
					this.OTtPrlCurr.OConfCurr = this._OConfCurr; //en simple utilisation
					this.OLogCurr.OCnfCurr = this._OConfCurr;
					// These are static manager paths, so the last instance given a configuration
					// sets them for the whole process.
					commun.GenrhaManager.RepTrav = this._OConfCurr.sDirWks;
					commun.GenrhaManager.RepLog = this._OConfCurr.sDirLog;
				}
			}else{
				throw new commun.OException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(20172));
			}
		}
	}
	
	public string sTypTt
	{
		set
		{
			// Only forwarded to OAnoSejCurr. sFicSHA also compares it with a fixed text to choose
			// which sub-object supplies the SHA file.
			this._sTypTt = value;
			this.OAnoSejCurr.sTypTt = this._sTypTt;
		}
	}
	
	public string sParametres
	{
		set
		{
			// A null or empty value is ignored, so the previous parameters and the FINESS, year
			// and trimester derived from them are kept.
			if (value != null && value !=string.Empty ){
				this._sParametres = value;
				this.OAnoSejCurr.sParametres = this._sParametres;
				this.OChainCurr.sParametres = this._sParametres;
				this.OExportCurr.sParametres = this._sParametres;
				this.OSauvCurr.sParametres = this._sParametres;
				this.OTtPrlCurr.sParametres = this._sParametres;
				
				// The value is split on dots: part 0 is the FINESS, part 1 the year and part 2 the
				// trimester. For example, "123456789.2008.3" gives _sFiness "123456789", _sAnnee
				// "2008" and _sTrimestre "3". With fewer than three parts this throws
				// IndexOutOfRangeException after the sub-objects above were already updated. Extra
				// parts are ignored.
				string[] sTbParametres = this._sParametres.Split('.');
				this._sFiness = sTbParametres[0];
				this._sTrimestre = sTbParametres[2];
				this._sAnnee = sTbParametres[1];
			}
		}
	}
	
	public string sFicRHSEnt
	{
		get
		{
			return this._sFicRHSOri;
		}
		
		set
		{
			// File.Exists returns false for null, so a null, empty or missing path all throw. On
			// success the path is also given to the preliminary processor, which reads it in
			// CtlFmtRHS.
			if (value != string.Empty && File.Exists(value)) {
				this._sFicRHSOri = value;
				this.OTtPrlCurr.sFicRHSOri = this._sFicRHSOri;
			}else{
				throw new commun.OException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(20242));
			}
		}
	}
	
	public string sFicANOHOri
	{
		set
		{
			// Unlike sFicRHSEnt, a missing file is ignored without error, and the previous path
			// stays in place.
			if (value != string.Empty && File.Exists(value)){
				this._sFicANOHOri = value;
				this.OChainCurr.sFicAnoH = this._sFicANOHOri;
			}
		}
	}

	public string sFicHPPOri
	{
		set
		{
			// No existence check: the value is handed as it is to the chaining object.
			this._sFicHPPOri = value;
			this.OChainCurr.sFicHospP = this._sFicHPPOri;
		}
	}
	
	public string sFicMEDATUOri
	{
		set
		{
			// An existing file is copied, overwriting any earlier copy, into sDirSauvIn under a
			// name built from _sParametres, so the backup holds it. A missing or null path empties
			// the field. This needs OConfCurr and sParametres set first.
			if (File.Exists(value)){
				File.Copy(value, this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20354) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20360), true);
				// The field keeps a path in sDirSauvIn built from _sParametres, not the caller's
				// path.
				this._sFicMEDATUOri = this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20394) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20400);
			}else{
				this._sFicMEDATUOri = string.Empty;
			}
		}
	}

	public string sFicMEDRtt
	{
		get
		{
			// Lazy default: when no file was set, the getter builds an sDirSauvIn path from
			// _sParametres and keeps it. SeparationMEDATU writes to whatever path this returns.
			if (this._sFicMEDRtt == string.Empty){
				this._sFicMEDRtt = this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20486) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20492);
			}
			return this._sFicMEDRtt;
		}
		set
		{
			// Setting a missing path empties the field, so the next read falls back to the default
			// path above.
			if (File.Exists(value)){
				File.Copy(value, this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20434) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20440), true);
				this._sFicMEDRtt = this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20460) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20466);
			}else{
				this._sFicMEDRtt = string.Empty;
			}
		}
	}

	public string sFicMEDATURtt
	{
		get
		{
			// Same lazy default. CtlFichComp and GestionLog test File.Exists on this value, so a
			// file already present at the default path counts as an ATU file.
			if (this._sFicMEDATURtt == string.Empty){
				this._sFicMEDATURtt = this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20576) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20582);
			}
			return this._sFicMEDATURtt;
		}
		set
		{
			if (File.Exists(value)){
				File.Copy(value, this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20512) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20518), true);
				this._sFicMEDATURtt = this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20544) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20550);
			}else{
				this._sFicMEDATURtt = string.Empty;
			}
		}
	}

	public string sFicImportUMRtt
	{
		get
		{
			// The getter rebuilds the path on every read and overwrites the field, so the value
			// stored by the setter is never returned.
			this._sFicImportUMRtt = this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20660) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20666);
			return this._sFicImportUMRtt;
		}
		set
		{
			if (File.Exists(value)){
				File.Copy(value, this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20608) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20614), true);
				this._sFicImportUMRtt = this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20634) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20640);
			}else{
				this._sFicImportUMRtt = string.Empty;
			}
		}
	}

	public string sFicImportUMOri
	{
		get
		{
			return this._sFicImportUMOri;
		}
		set
		{
			// Left empty when the file is missing. GestionUM and VerifDonneesMod treat empty as
			// meaning no user import file.
			if (File.Exists(value)){
				File.Copy(value, this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20686) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20692), true);
				this._sFicImportUMOri = this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20720) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20726);
			}else{
				this._sFicImportUMOri = string.Empty;
			}
		}
	}
	
	public string sFicMEDOri
	{
		set
		{
			if (File.Exists(value)){
				File.Copy(value, this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20754) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20760), true);
				this._sFicMEDOri = this._OConfCurr.sDirSauvIn + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20788) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(20794);
			}else{
				this._sFicMEDOri = string.Empty;
			}
		}
	}
	
	public string sSgnAppli
	{
		set
		{
			this._sSgnAppli = value;
		}
	}

	public string sSgnCNAM
	{
		set
		{
			this._sSgnCNAM = value;
		}
	}
	
	public int nbNumerosAnonymes
	{
		get
		{
			return this._nbNumerosAnonymes;
		}
		set
		{
			this._nbNumerosAnonymes = value;
		}
	}

	public string sFichierReference
	{
		get
		{
			// The setter stores the value without checks. Validation happens here on read: an
			// unset value or a missing file throws a plain Exception, which InitialiseReference
			// then wraps.
			if (this._sFichierReference == null || this._sFichierReference == string.Empty)
				throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(20822));
			else {
				if (File.Exists(this._sFichierReference))
					return this._sFichierReference;
				else
					throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(20954));
			}
		}
		set
		{
			this._sFichierReference = value;
		}
	}

	public string sFichierReferenceFINESS
	{
		get
		{
			// The same deferred check for the FINESS reference file, which
			// InitialiseFINESSReference reads.
			if (this._sFichierReferenceFINESS == null || this._sFichierReferenceFINESS == string.Empty)
				throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(21080));
			else {
				if (File.Exists(this._sFichierReferenceFINESS))
					return this._sFichierReferenceFINESS;
				else
					throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(21158));
			}
		}
		set
		{
			this._sFichierReferenceFINESS = value;
		}
	}

	public List<traitement.format.AutorMed> lstAutorisationRef
	{
		get
		{
			// Returns the shared static list itself, which is null until InitialiseReference has
			// loaded it.
			return _lstAutorisationRef;
		}
	}
	
	public List<CtrlFiness> lstFinessRef
	{
		get
		{
			// Filters on the Ssr column against a fixed text and returns a new list on each read.
			// If InitialiseFINESSReference has not run, the list is null and Where throws
			// ArgumentNullException.
			return _lstFinessRef.Where(x => x.Ssr == empvh6dZSo5pSUG8BZ.eF0YZf0gO(26762)).ToList<CtrlFiness>();
		}
	}
	
	
	public List<traitement.format.UM> lstUM
	{
		get
		{
			// Passes straight through to the UM controller, which GestionUM fills and AnoRHS later
			// reads.
			return this.OCtrlUMCurr.lstUM;
		}
		set
		{
			this.OCtrlUMCurr.lstUM = value;
		}
	}
	
	public string sFicEXPORT
	{
		get{
			return this.OExportCurr.sNomExp;
		}
	}
	
	public string sFicRHA
	{
		get{
			return this.OAnoSejCurr.sFicRHA;
		}
	}
	
	public string sFicCTL
	{
		get{
			return "";
		}
	}
	
	public string sFicLEG
	{
		get{
			return this.OAnoSejCurr.sFicLEG;
		}
	}
	
	public string sFicANO
	{
		get{
			return this.OChainCurr.sFicANO;
		}
	}
	
	public string sFicSHA
	{
		get{
			// When sTypTt equals the fixed text, the anonymisation SHA file is returned. Any other
			// value, including the unset empty string, returns the chaining one.
			if (this._sTypTt == empvh6dZSo5pSUG8BZ.eF0YZf0gO(21230)){
				return this.OAnoSejCurr.sFicSHA;
			}else{
				return this.OChainCurr.sFicSHA;
			}
		}
	}
	
	public string sFicMED
	{
		get{
			// These work-file paths are rebuilt from sDirWks and _sParametres on every read, so
			// they change if either value changes during a run.
			return this._OConfCurr.sDirWks + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21236) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21242);
		}
	}
	
	private string sFicMEDRFD
	{
		get{
			// Output of SeparationRFD: the MED lines whose stay number appears in the RFD
			// reference list.
			return this._OConfCurr.sDirWks + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21254) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21260);
		}
	}
	
	public string sFicMEDATU
	{
		get{
			return this._OConfCurr.sDirWks + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21286) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21292);
		}
	}

	public string sFicIUM
	{
		get
		{
			// Written by CreationFichierIUM, then added to both the export and the backup.
			return this._OConfCurr.sDirWks + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21310) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21316);
		}
	}

	public string sLogCORR
	{
		get{
			return this.OAnoSejCurr.sFicCORR;
		}
	}
	
	private string sLogTraitFMT
	{
		get{
			return this.OTtPrlCurr.sLogFMT;
		}
	}

	private string sLogErrFMT
	{
		get{
			return this.OTtPrlCurr.sErrFMT;
		}
	}
	
	private string sLogAnoDIFF
	{
		get{
			return this.OAnoSejCurr.sLogDIFF;
		}
	}
	
	private string sLogAnoADM
	{
		get{
			return this.OAnoSejCurr.sLogANO;
		}
	}
	
	private string sLogANO
	{
		get{
			return this.OChainCurr.sLogANO;
		}
	}
	
	private string sLogANOErr
	{
		get{
			return this.OChainCurr.sLogANOErr;
		}
	}
	
	private string sLogCTLSEQ
	{
		get{
			return this.OCtlSeqCurr.sNomLogG;
		}
	}
	
	private string sLogCTLSEQ_EXPLOIT
	{
		get{
			return this.OCtlSeqCurr.sNomLogD;
		}
	}

	private string sLogCTLMED
	{
		get{
			// Written by EcritLogSeparation only when SeparationMEDATU moves at least one line.
			return this._OConfCurr.sDirLog + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21328) + _sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21334);
		}
	}

	private string sLogCTLMED_RFD
	{
		get{
			// Written only when SeparationRFD moves at least one line.
			return this._OConfCurr.sDirLog + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21362) + _sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21368);
		}
	}
	
	private string sLogCTLMED_MED
	{
		get{
			return this.OCtlFicCompMEDCurr.sNomLogG;
		}
	}
	private string sLogCTLMED_MED_EXPLOIT
	{
		get{
			return this.OCtlFicCompMEDCurr.sNomLogD;
		}
	}

	private string sLogCTLMED_MEDATU
	{
		get{
			return this.OCtlFicCompMEDATUCurr.sNomLogG;
		}
	}
	private string sLogCTLMED_MEDATU_EXPLOIT
	{
		get{
			return this.OCtlFicCompMEDATUCurr.sNomLogD;
		}
	}
	
	public string sLogXML
	{
		get{
			return this.OLogCurr.sLogTraitXML;
		}
	}
	
	private string sLogCTLUM
	{
		get{
			// Handed to the UM controller in GestionUM. GestionLog adds the UM section only when
			// this file exists.
			return this._OConfCurr.sDirLog + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21404) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21410);
		}
	}
	
	private string sLogCTLUM_EXPLOIT
	{
		get{
			return this._OConfCurr.sDirLog + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21438) + this._sParametres + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21444);
		}
	}
	
	public long lNbErr
	{
		get{
			// The preliminary processor's error count, which is meaningful only after CtlFmtRHS.
			return this.OTtPrlCurr.lNbErr;
		}
	}
	#endregion
	
	#region "Méthodes"
	
	
	#region "Module 1 : Contrôles de mise en forme --> RHS ORI --> RHS TT"
	
	public void CtlFmtRHS()
	{
		try
		{
			
			// ControlFmt checks the input RHS into a temporary work file. The error and
			// out-of-period counters are copied to the backup object straight afterwards, so the
			// backup signature carries them.
			this.OTtPrlCurr.ControlFmt(this.sFicRHSEnt, this.OConfCurr.sDirWks + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21472));
			this.OSauvCurr.NB_RHS_ERRFORMAT = this.OTtPrlCurr.NB_RHS_ERRFORMAT;
			this.OSauvCurr.NB_RHS_HORSPERIODE = this.OTtPrlCurr.NB_RHS_HORSPERIODE;
			// Normalisation uses a second work file and produces sFicRHSTt. The sort and the
			// reference UM list then use sFicRHSTt, and every later module reads that file.
			this.OTtPrlCurr.MisEnNormalisation(this.OConfCurr.sDirWks + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21508), this.OTtPrlCurr.sFicRHSTt);
			this.OTtPrlCurr.TriRHS(this.OTtPrlCurr.sFicRHSTt);
			// The reference UM list built from the sorted RHS is what GestionUM falls back on when
			// there is no usable saved or imported UM file.
			this.OCtrlUMCurr.InitialiseLstUMRef(this.OTtPrlCurr.sFicRHSTt);
		}catch(Exception ex)
		{
			// Rethrown as a module exception, keeping the message and inner exception of the
			// caught one.
			throw new OTraitementException(ex.Message, ex.InnerException);
		}
		finally
		{
			//on supprime le fichier temporaire même en cas d'erreur
			if (File.Exists(this.OConfCurr.sDirWks + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21544)))
				File.Delete(this.OConfCurr.sDirWks + empvh6dZSo5pSUG8BZ.eF0YZf0gO(21580));
		}
		
	}
	
	#endregion
	
	#region "Module 2 : Controle des codes UM"
	
	/// <summary>
	/// Module de gestion des UM : calcul, contrôle, ajout
	/// </summary>
	public void GestionUM()
	{
		try
		{
			// The UM log is displayed only when the user supplied an import file.
			bool bAfficheLog = false;
			
			// Cleared first, because ImportDonneesUM adds to the list it is given.
			this.OCtrlUMCurr.lstUM.Clear();
			
			if (this.sFicImportUMOri == string.Empty)
			{
				string sVersion = this.LitVersionSvgUM(this.OConfCurr.sFicUMSvgMnf);
				
				// The saved UM file is reused only if it exists and its computed version equals
				// the version read from the manifest. Otherwise the reference list built from the
				// RHS is used.
				if (File.Exists(this.OConfCurr.sFicUMSvg) && this.CalculVersionFichier(this.OConfCurr.sFicUMSvg) == sVersion){
					this.OCtrlUMCurr.ImportDonneesUM(this.OCtrlUMCurr.lstUM, this.OConfCurr.sFicUMSvg);
					this.OCtrlUMCurr.ExhaustiviteUM();
					this.OCtrlUMCurr.CtrlDonneesUM();
				}else{
					// The reference list is assigned directly and, unlike the other branches, is
					// not run through the exhaustiveness and data checks.
					this.OCtrlUMCurr.lstUM = this.OCtrlUMCurr.lstUMRef;
				}
			}else{
				// A user import file takes precedence over the saved UM file.
				this.OCtrlUMCurr.ImportDonneesUM(this.OCtrlUMCurr.lstUM, this.sFicImportUMOri);
				this.OCtrlUMCurr.ExhaustiviteUM();
				this.OCtrlUMCurr.CtrlDonneesUM();
				bAfficheLog = true;
			}
			// The log paths are set in every branch before CreationLog writes the logs.
			this.OCtrlUMCurr.sLogCtrlUM = this.sLogCTLUM;
			this.OCtrlUMCurr.sLogCtrlUMEXPLOIT = this.sLogCTLUM_EXPLOIT;
			this.OCtrlUMCurr.CreationLog();
			
			if (bAfficheLog)
				this.OCtrlUMCurr.AfficheLog();
				
		}
		catch (Exception ex)
		{
			throw new OTraitementException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(21616) + Environment.NewLine + ex.Message, ex.InnerException);
		}
	}
	
	/// <summary>
	/// Module pour créer le fichier des codes UM utilisés pour intégrer dans EXPORT
	/// </summary>
	public void CreationFichierIUM()
	{
		List<string> lstUMUse = null;
		StreamWriter swFic = null;
		
		try
		{
			// Deleted and then opened with append set to false, so each call writes the file from
			// scratch.
			if (File.Exists(this.sFicIUM))
				File.Delete(this.sFicIUM);
			
			swFic = new StreamWriter(this.sFicIUM, false, Encoding.Default);
			
			lstUMUse  = new List<string>();
			foreach (traitement.format.UM UMCurr in this.OCtrlUMCurr.lstUM)
			{
				// Entries are deduplicated on UM.ToString(): two entries with the same text give
				// one line, and the first one is kept.
				if (lstUMUse.Contains(UMCurr.ToString()))
					continue;
				
				// Fixed layout: the FINESS is right-aligned with spaces to LG_NO_FINESS, the year
				// to 4 characters with spaces, and the trimester zero-padded to 2, so "3" becomes
				// "03". The UM's export form follows.
				swFic.WriteLine(string.Format(empvh6dZSo5pSUG8BZ.eF0YZf0gO(21648), this._sFiness.PadLeft(traitement.format.OFmtRHS.LG_NO_FINESS, ' '), this._sAnnee.PadLeft(4, ' '), this._sTrimestre.PadLeft(2, '0'), UMCurr.ToStringExport() ));
				lstUMUse.Add(UMCurr.ToString());
			}
		}catch(Exception ex)
		{
			throw new OTraitementException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(21680) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			// Closed in finally, so whatever was written is flushed even when a later write fails.
			if (swFic != null)
				swFic.Close();
			
			swFic = null;
			
			if (lstUMUse != null)
				lstUMUse.Clear();
			lstUMUse = null;
		}
	}
	
	
	/// <summary>
	/// Module pour créer la liste des UM pour pouvoir ecrire un fichier d'import valable
	/// </summary>
	/// <param name="lstUMCurr"></param>
	public void CreationFichierUMFmtImport(string sNomFichier, List<traitement.format.UM> lstUMCurr)
	{
		StreamWriter swFic = null;
		
		try
		{
			// Overwrites the target and writes one UM.ToString() per line. Unlike the IUM file,
			// there is no deduplication. The second Close in finally does nothing on an already
			// closed writer.
			if (File.Exists(sNomFichier))
				File.Delete(sNomFichier);
			
			swFic = new StreamWriter(sNomFichier, false, Encoding.Default);
			
			foreach (traitement.format.UM umCurr in lstUMCurr)
			{
				swFic.WriteLine(umCurr.ToString());
			}
			
			swFic.Close();
		}catch(Exception ex)
		{
			// A plain Exception is thrown here, not the OTraitementException that the module
			// methods throw.
			throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(21750) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			if (swFic != null)
				swFic.Close();
			swFic = null;
		}	
	}
	#endregion
	
	#region "Module 3 : Anonymisation --> RHS TT, RHS HP, RHS LEG --> RHS ANO, SEJOUR ANO, SEJOUR HP ANO, STA, TRA"

	public void AnoRHS()
	{
		try{
			// Anonymisation reads the normalised, sorted RHS from CtlFmtRHS and the UM list from
			// GestionUM, so it must run after both. The original RHS path is passed separately.
			this.OAnoSejCurr.sFicRHSEnt = this.OTtPrlCurr.sFicRHSTt;
			OAnoSejCurr.lstUM = this.lstUM;
			this.OAnoSejCurr.AnoRHS(this._sFicRHSOri);
			string sLogAno = this.sLogAnoADM;
		}catch(Exception ex)
		{
			throw new OTraitementException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(21810) + Environment.NewLine + ex.Message, ex.InnerException);
		}
	}
	
	#endregion
	
	#region "Module 4 : Chainage --> SEJOUR ANO, SEJOUR HP ANO, RHS ANO hosp--> SEJOUR SHA"
	
	public void ChainageRHS()
	{
		try
		{
			// Chaining takes the stay information gathered by the UM controller and the HP file
			// produced by anonymisation.
			this.OChainCurr.LstInfoRHS = this.OCtrlUMCurr.LstInfoSEJOUR;
			this.OChainCurr._sFicHospP_tmp = this.OAnoSejCurr.sFicHP;
			this.OChainCurr.Chain_Etape1();
			// Must be set between the two steps, because Chain_Etape2 reads the temporary SSRHA
			// file produced by anonymisation.
			this.OChainCurr.sFicSrhaTemp = this.OAnoSejCurr.sFicSSRHATmp;
			this.OChainCurr.Chain_Etape2();
		}catch(Exception ex)
		{
			throw new OTraitementException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(21856) + Environment.NewLine + ex.Message, ex.InnerException);
		}
	}
	
	#endregion
	
	#region "Module 5 : Contrôle de séquence --> FICHIERS ANO"
	
	public void CtlSeqRHS()
	{
		try
		{
			// Sequence control cross-checks the outputs of format control, anonymisation and
			// chaining for one FINESS and period. Convert.ToInt32 throws FormatException on a
			// non-numeric trimester, and that is wrapped below.
			this.OCtlSeqCurr.Finess =this. _sFiness;
			this.OCtlSeqCurr.Year = this._sAnnee;
			this.OCtlSeqCurr.Period = Convert.ToInt32(this._sTrimestre);
			this.OCtlSeqCurr.RHSFile = this.OTtPrlCurr.sFicRHSTt; 
			this.OCtlSeqCurr.LegFile = this.OAnoSejCurr.sFicLEG;
			this.OCtlSeqCurr.AnoFile = this.OChainCurr.sFicANO;
			// The LEG file is given as both LegFile and LegDefFile. Exportation and Sauvegarde
			// later read LegDefFile and RHAFile back from this object.
			this.OCtlSeqCurr.LegDefFile = this.OAnoSejCurr.sFicLEG;
			this.OCtlSeqCurr.RHAFile = this.OAnoSejCurr.sFicRHA;
			this.OCtlSeqCurr.TraFile = this.OAnoSejCurr.sFicTRA;
			this.OCtlSeqCurr.SHAFile = this.OChainCurr.sFicSHA;
			this.OCtlSeqCurr.LstExclusAdmin = this.OChainCurr.AlLstAdminExclus;
			this.OCtlSeqCurr.LstExclusSej = this.OChainCurr.AlLstNumSejExclus;
			// Both log names receive the log directory.
			this.OCtlSeqCurr.sNomLogD = this.OConfCurr.sDirLog;
			this.OCtlSeqCurr.sNomLogG = this.OConfCurr.sDirLog;
			this.OCtlSeqCurr.Traitement();
		}
		catch (Exception ex)
		{
			throw new OTraitementException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(21892) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			// Disposed whether or not Traitement succeeds.
			this.OCtlSeqCurr.Dispose();
		}
	}
	
	#endregion
	
	#region "Module 6 : Controle FICMED"
	
	public void CtlFichComp(string OptionMED)
	{
		try
		{
			// Three modes, chosen by fixed texts. The first splits a single MED file into two. The
			// second takes two files supplied separately. Any other value uses the MED file alone.
			if (OptionMED == empvh6dZSo5pSUG8BZ.eF0YZf0gO(21976))
			{
				// Setting sFicMEDRtt copies the original file into sDirSauvIn. An empty original
				// empties the field, so the getter falls back to its default path.
				this.sFicMEDRtt = this._sFicMEDOri;
				if (this._sFicMEDOri != string.Empty){
					this.SeparationMEDATU();
				}
			}
			else if (OptionMED == empvh6dZSo5pSUG8BZ.eF0YZf0gO(21982))
			{
				this.sFicMEDRtt = this._sFicMEDOri;
				this.sFicMEDATURtt = this._sFicMEDATUOri;
			}
			else
			{
				this.sFicMEDRtt = this._sFicMEDOri;
			}
			
			// contrôle du fichier des MED
			if (this._sFicMEDOri != string.Empty){
				this.CtlFicMED();
			}
			
			// contrôle du fichier des MED ATU pour vérifier les codespécifiques à ce type de prises en charge
			if (File.Exists(this.sFicMEDATURtt)){
				this.CtlFicMEDATU();
			}
			
		}catch (Exception ex)
		{
			throw new OTraitementException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(21994) + Environment.NewLine + ex.Message , ex.InnerException);
		}
	}
	
	
	
	private void SeparationMEDATU()
	{
		StreamReader srFicMEDOri = null;
		StreamWriter swFicMEDRtt = null;
		StreamWriter swFicMEDNonATU = null;
		
		List<string> lstCodesATU = null;
		
		int nNbTotal = 0, nNbMEDOri = 0, nNbMEDATU = 0;
		String sLigne = string.Empty;
		
		string sFichierRef = null;
		
		try{
			
			//charge les codses ATU dans la liste
			sFichierRef=  this.OConfCurr.sDirRef + empvh6dZSo5pSUG8BZ.eF0YZf0gO(22034);
			// Each reference line is parsed into a code, and a parse failure aborts before any
			// data file is opened.
			string[] arrCodesATU = File.ReadAllLines(sFichierRef, Encoding.Default);
			lstCodesATU = (from code in arrCodesATU select QUATEVIA.API.PP.SSR.FICHCOMP.InfosCodesMED.Parse(code)).ToList<string>();
			
			
			srFicMEDOri = new StreamReader(this._sFicMEDOri, Encoding.Default);
			// Both output files are opened with append set to false, so a rerun overwrites them.
			swFicMEDRtt = new StreamWriter(this.sFicMEDRtt, false, Encoding.Default);
			swFicMEDNonATU = new StreamWriter(this.sFicMEDATURtt, false, Encoding.Default);
			
			while ( (sLigne = srFicMEDOri.ReadLine()) != null)
			{
				// Blank lines are skipped and not counted.
				if (sLigne.Trim() != string.Empty)
				{
					nNbTotal += 1;
					// The code sits at zero-based columns 39 to 53 (15 characters) and is trimmed.
					// Lines shorter than 54 characters go unchanged to the first output and are
					// counted with it.
					if (sLigne.Length >= 54){
						string sCodeMED = sLigne.Substring(39,15).Trim();
						// Lines whose code is in the reference list are copied unchanged. The
						// others are rebuilt as the first 9 characters, a fixed text, then the
						// line from character 11 on, so characters 9 and 10 are replaced.
						if (lstCodesATU.Contains(sCodeMED))
						{
							swFicMEDRtt.WriteLine(sLigne);
							nNbMEDOri += 1;
						}
						else
						{
							swFicMEDNonATU.WriteLine(empvh6dZSo5pSUG8BZ.eF0YZf0gO(22062), sLigne.Substring(0,9), empvh6dZSo5pSUG8BZ.eF0YZf0gO(22084), sLigne.Substring(11));
							nNbMEDATU += 1;
						}
					}else{
						swFicMEDRtt.WriteLine(sLigne);
						nNbMEDOri += 1;
					}

				}
			}
			
			
			// Closed explicitly so the files can be deleted or logged below. The Close calls in
			// finally do nothing on streams that are already closed.
			srFicMEDOri.Close();
			swFicMEDNonATU.Close();
			swFicMEDRtt.Close();
			
			// If the second output received no lines, it is deleted, so File.Exists(sFicMEDATURtt)
			// in CtlFichComp is false and the ATU control is skipped.
			if (nNbMEDATU != 0){
				this.EcritLogSeparation(nNbTotal, nNbMEDOri, nNbMEDATU, empvh6dZSo5pSUG8BZ.eF0YZf0gO(22092), this.sLogCTLMED);
			}else{
				File.Delete(this.sFicMEDATURtt);
			}
		}catch(Exception ex)
		{
			throw new OTraitementException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(22102) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			if (srFicMEDOri != null)
				srFicMEDOri.Close();
			if (swFicMEDRtt != null)
				swFicMEDRtt.Close();
			if (swFicMEDNonATU != null)
				swFicMEDNonATU.Close();
			
			srFicMEDOri = null;
			swFicMEDRtt = null;
			swFicMEDNonATU = null;
			
			if (lstCodesATU != null)
				lstCodesATU = null;
		}
	}
	
	
	
	private void EcritLogSeparation(int nNbLigneInit, int nNbLigneErr, int nNbLigneTrt, string sFicTrait, string sLog_Trait)
	{
		StreamWriter swLog = null;
		
		try{
			
			// Opened with append set to false, so each call replaces the log. The counts passed in
			// are, in order: non-blank lines, lines kept and lines moved.
			swLog = new StreamWriter(sLog_Trait, false, Encoding.Default);
			swLog.WriteLine(empvh6dZSo5pSUG8BZ.eF0YZf0gO(22140));
			swLog.WriteLine(empvh6dZSo5pSUG8BZ.eF0YZf0gO(22288), sFicTrait);
			swLog.WriteLine();
			swLog.WriteLine(empvh6dZSo5pSUG8BZ.eF0YZf0gO(22406), DateTime.Now.ToString());
			swLog.WriteLine(empvh6dZSo5pSUG8BZ.eF0YZf0gO(22460), _OConfCurr.sVersion);
			swLog.WriteLine(empvh6dZSo5pSUG8BZ.eF0YZf0gO(22514));
			swLog.WriteLine();
			swLog.WriteLine(empvh6dZSo5pSUG8BZ.eF0YZf0gO(22662), nNbLigneInit);
			swLog.WriteLine(empvh6dZSo5pSUG8BZ.eF0YZf0gO(22828));
			swLog.WriteLine(empvh6dZSo5pSUG8BZ.eF0YZf0gO(22844), nNbLigneErr);
			swLog.WriteLine(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23010), nNbLigneTrt, sFicTrait);
		}
		catch(Exception ex)
		{
			throw new OTraitementException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23176) + sFicTrait + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			if (swLog != null)
				swLog.Close();
		}
	}
	
	private void CtlFicMED()
	{
		try{
			// The TRA file and the admin exclusion list come from anonymisation and chaining, so
			// this needs both modules to have run first.
			this.OCtlFicCompMEDCurr.Finess = this._sFiness;
			this.OCtlFicCompMEDCurr.Year = this._sAnnee;
			this.OCtlFicCompMEDCurr.Period = Convert.ToInt32(this._sTrimestre);
			this.OCtlFicCompMEDCurr.RHSFile = this.OTtPrlCurr.sFicRHSTt;
			this.OCtlFicCompMEDCurr.TraFile = this.OAnoSejCurr.sFicTRA;
			this.OCtlFicCompMEDCurr.sDossWks = this.OConfCurr.sDirWks + @"\";
			this.OCtlFicCompMEDCurr.LstExclusAdmin = this.OChainCurr.AlLstAdminExclus;
			this.OCtlFicCompMEDCurr.sNomLogD = this.OConfCurr.sDirLog + @"\";
			this.OCtlFicCompMEDCurr.sNomLogG = this.OConfCurr.sDirLog + @"\";
			this.OCtlFicCompMEDCurr.sTYPfichier = empvh6dZSo5pSUG8BZ.eF0YZf0gO(23220);
			this.OCtlFicCompMEDCurr.sNomTYPfichier = empvh6dZSo5pSUG8BZ.eF0YZf0gO(23228);
			// The controller reads sFicMEDRtt and writes the checked MED file to sFicMED in the
			// work directory.
			this.OCtlFicCompMEDCurr.MEDFile = this.sFicMED;
			this.OCtlFicCompMEDCurr.sMedFileEnt = this.sFicMEDRtt;
			this.OCtlFicCompMEDCurr.sMEDRef = this.OConfCurr.sDirRef + empvh6dZSo5pSUG8BZ.eF0YZf0gO(23238);
			this.OCtlFicCompMEDCurr.Traitement();
			// That output is then split in place, so sFicMED keeps only the lines not listed for
			// RFD.
			this.SeparationRFD(this.sFicMED, this.sFicMEDRFD);
		}catch(Exception ex)
		{
			throw new OTraitementException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23266) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			this.OCtlFicCompMEDCurr.Dispose();
		}
	}
	
	private void SeparationRFD(string sFicATrt, string sFicRFD)
	{
		StreamReader srFicATrt = null;
		StreamWriter swFicSansRFD = null;
		StreamWriter swFicAvecRFD = null;
		
		List<string> lstNoSejRFD = null;
		
		int nNbTotal = 0, nNbSansRFD = 0, nNbAvecRFD = 0;
		String sLigne = string.Empty;

		string sFicATrtCopie = string.Empty;
		string sFichierRef = null;
		
		try{
			
			// Works on a copy so the original path can be rewritten. File.Copy does not overwrite,
			// so a leftover copy would throw. Once the copy exists, finally deletes it on every
			// exit.
			sFicATrtCopie = sFicATrt + empvh6dZSo5pSUG8BZ.eF0YZf0gO(23302);
			File.Copy(sFicATrt, sFicATrtCopie);

			//charge les séjours concernés par le RFD dans la liste
			sFichierRef=  this.OConfCurr.sDirRef + empvh6dZSo5pSUG8BZ.eF0YZf0gO(23322);
			string[] arrNoSejRFD = File.ReadAllLines(sFichierRef, Encoding.Default);
			lstNoSejRFD = (from code in arrNoSejRFD select QUATEVIA.API.PP.SSR.FICHCOMP.InfosCodesMED.Parse(code)).ToList<string>();
			
			
			srFicATrt = new StreamReader(sFicATrtCopie, Encoding.Default);
			// The writer truncates the original file, and the lines without RFD are written back
			// into it.
			swFicSansRFD = new StreamWriter(sFicATrt, false, Encoding.Default);
			swFicAvecRFD = new StreamWriter(sFicRFD, false, Encoding.Default);
			
			while ( (sLigne = srFicATrt.ReadLine()) != null)
			{
				if (sLigne.Trim() != string.Empty)
				{
					nNbTotal += 1;
					// The stay number sits at zero-based columns 27 to 35 (9 characters) and is
					// trimmed. Lines shorter than 36 characters stay in the main file.
					if (sLigne.Length >= 36){
						string sNoSej = sLigne.Substring(27,9).Trim();
						if (lstNoSejRFD.Contains(sNoSej))
						{
							swFicAvecRFD.WriteLine(sLigne);
							nNbAvecRFD += 1;
						}
						else
						{
							swFicSansRFD.WriteLine(sLigne);
							nNbSansRFD += 1;
						}
					}else{
						swFicSansRFD.WriteLine(sLigne);
						nNbSansRFD += 1;
					}

				}
			}
			
			srFicATrt.Close();
			swFicAvecRFD.Close();
			swFicSansRFD.Close();
			
			// Unlike SeparationMEDATU, an empty RFD output file is kept; only the log depends on
			// the count.
			if (nNbAvecRFD != 0){
				this.EcritLogSeparation(nNbTotal, nNbSansRFD, nNbAvecRFD, empvh6dZSo5pSUG8BZ.eF0YZf0gO(23364), this.sLogCTLMED_RFD);
			}
		}catch(Exception ex)
		{
			throw new OTraitementException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23382) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			if (srFicATrt != null)
				srFicATrt.Close();
			if (swFicSansRFD != null)
				swFicSansRFD.Close();
			if (swFicAvecRFD != null)
				swFicAvecRFD.Close();
			
			srFicATrt = null;
			swFicSansRFD = null;
			swFicAvecRFD = null;
			
			if (lstNoSejRFD != null)
				lstNoSejRFD = null;
			
			if (File.Exists(sFicATrtCopie))
				File.Delete(sFicATrtCopie);
		}
	}
	
	
	private void CtlFicMEDATU()
	{
		try{
			// Same setup as CtlFicMED, but for the ATU file, its own reference file, and with no
			// RFD split afterwards.
			this.OCtlFicCompMEDATUCurr.Finess = this._sFiness;
			this.OCtlFicCompMEDATUCurr.Year = this._sAnnee;
			this.OCtlFicCompMEDATUCurr.Period = Convert.ToInt32(this._sTrimestre);
			this.OCtlFicCompMEDATUCurr.RHSFile = this.OTtPrlCurr.sFicRHSTt;
			this.OCtlFicCompMEDATUCurr.TraFile = this.OAnoSejCurr.sFicTRA;
			this.OCtlFicCompMEDATUCurr.sDossWks = this.OConfCurr.sDirWks + @"\";
			this.OCtlFicCompMEDATUCurr.LstExclusAdmin = this.OChainCurr.AlLstAdminExclus;
			this.OCtlFicCompMEDATUCurr.sNomLogD = this.OConfCurr.sDirLog + @"\";
			this.OCtlFicCompMEDATUCurr.sNomLogG = this.OConfCurr.sDirLog + @"\";
			this.OCtlFicCompMEDATUCurr.sTYPfichier = empvh6dZSo5pSUG8BZ.eF0YZf0gO(23434);
			this.OCtlFicCompMEDATUCurr.sNomTYPfichier = empvh6dZSo5pSUG8BZ.eF0YZf0gO(23442);
			this.OCtlFicCompMEDATUCurr.MEDFile = this.sFicMEDATU;
			this.OCtlFicCompMEDATUCurr.sMedFileEnt = this.sFicMEDATURtt;
			this.OCtlFicCompMEDATUCurr.sMEDRef = this.OConfCurr.sDirRef + empvh6dZSo5pSUG8BZ.eF0YZf0gO(23458);
			this.OCtlFicCompMEDATUCurr.Traitement();
		}catch(Exception ex)
		{
			throw new OTraitementException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23492) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			this.OCtlFicCompMEDATUCurr.Dispose();
		}
	}
	
	#endregion
	
	#region "Module 7 : Exportation --> FICHIERS EXPORT (au format sous dossier racine)"
	
	public void Exportation()
	{
		try{
			// The archive is reset so only the files added below are exported. _sSgnDATIM is set
			// only by Sauvegarde, so unless Sauvegarde has run it is still the empty string from
			// the constructor.
			this.OExportCurr.razArchive();
			this.OExportCurr.sSgnAppli = this._sSgnAppli;
			this.OExportCurr.sSgnDATIM = this._sSgnDATIM;
			// The RHA and LEG paths are read back from the sequence controller, as set in
			// CtlSeqRHS.
			this.OExportCurr.AjoutExport(this.OCtlSeqCurr.RHAFile);
			this.OExportCurr.AjoutExport(this.OCtlSeqCurr.LegDefFile);
			this.OExportCurr.AjoutExport(this.OAnoSejCurr.sFicSTA); // STA
			this.OExportCurr.AjoutExport(this.OChainCurr.sFicSHA); // SHA
			this.OExportCurr.AjoutExport(this.OChainCurr.sFicANO); // TAA
			this.OExportCurr.AjoutExport(this.OSauvCurr.sFicSIGDATIM); //FIC
			this.OExportCurr.AjoutExport(this.sFicIUM); // IUM
			
			// Missing MED, ATU and RFD files are created empty, so the export always contains all
			// three.
			if (!File.Exists(this.sFicMED)){
				FileStream fsFic = File.Create(this.sFicMED);
				fsFic.Close();
			}
			this.OExportCurr.AjoutExport(this.sFicMED); // MED
			
			if (!File.Exists(this.sFicMEDATU)){
				FileStream fsFic = File.Create(this.sFicMEDATU);
				fsFic.Close();
			}
			this.OExportCurr.AjoutExport(this.sFicMEDATU); // MED
			
			if (!File.Exists(this.sFicMEDRFD)){
				FileStream fsFic = File.Create(this.sFicMEDRFD);
				fsFic.Close();
			}
			this.OExportCurr.AjoutExport(this.sFicMEDRFD);
			
			this.OExportCurr.GenereExport();
		}catch(Exception ex)
		{
			throw new OTraitementException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23528) + Environment.NewLine + ex.Message, ex.InnerException);
		}
	}
	#endregion
	
	#region "Module 8 : Sauvegarde des fichiers IN & OUT"
	public void Sauvegarde()
	{
		string[] sTabLogSvgIn;
		try
		{
			// The backup adds the TRA file and the log files, which the export omits.
			this.OSauvCurr.sSngCNAM = this._sSgnCNAM;
			// CreateDirectory does nothing if the directory already exists.
			Directory.CreateDirectory(this._OConfCurr.sDirSauvOut);
			this.OSauvCurr.AjoutSauvegarde(this._OConfCurr.sDirSauvOut, this.OChainCurr.sFicANO);
			this.OSauvCurr.AjoutSauvegarde(this._OConfCurr.sDirSauvOut, this.OChainCurr.sFicSHA);
			this.OSauvCurr.AjoutSauvegarde(this._OConfCurr.sDirSauvOut, this.OCtlSeqCurr.RHAFile);
			this.OSauvCurr.AjoutSauvegarde(this._OConfCurr.sDirSauvOut, this.OAnoSejCurr.sFicSTA);
			this.OSauvCurr.AjoutSauvegarde(this._OConfCurr.sDirSauvOut, this.OCtlSeqCurr.LegDefFile);
			this.OSauvCurr.AjoutSauvegarde(this._OConfCurr.sDirSauvOut, this.OAnoSejCurr.sFicTRA);
			this.OSauvCurr.AjoutSauvegarde(this._OConfCurr.sDirSauvOut, this.sFicIUM);
			if (!File.Exists(this.sFicMED)){
				FileStream fsFic = File.Create(this.sFicMED);
				fsFic.Close();
			}
			this.OSauvCurr.AjoutSauvegarde(this._OConfCurr.sDirSauvOut, this.sFicMED); // MED
			
			if (!File.Exists(this.sFicMEDATU)){
				FileStream fsFic = File.Create(this.sFicMEDATU);
				fsFic.Close();
			}
			this.OSauvCurr.AjoutSauvegarde(this._OConfCurr.sDirSauvOut, this.sFicMEDATU); // MED
			
			if (!File.Exists(this.sFicMEDRFD)){
				FileStream fsFic = File.Create(this.sFicMEDRFD);
				fsFic.Close();
			}
			this.OSauvCurr.AjoutSauvegarde(this._OConfCurr.sDirSauvOut, this.sFicMEDRFD);

			// Every file in the log directory that matches a fixed pattern is added to the backup.
			sTabLogSvgIn = Directory.GetFiles(this._OConfCurr.sDirLog, empvh6dZSo5pSUG8BZ.eF0YZf0gO(23588));
			foreach (string sLOGCurr in sTabLogSvgIn)
			{
				this.OSauvCurr.AjoutSauvegarde(this._OConfCurr.sDirSauvOut, sLOGCurr);
			}
			
			// The signature is built over every file in both backup directories plus the
			// anonymous-number count. It is then copied into _sSgnDATIM for Exportation.
			this.OSauvCurr.CreaSauvegarde(this._OConfCurr.sDirSauvIn, this._OConfCurr.sDirSauvOut);
			this.OSauvCurr.CreaFicSignDatim(
				Directory.GetFiles(this._OConfCurr.sDirSauvIn),
				Directory.GetFiles(this._OConfCurr.sDirSauvOut),
				this._nbNumerosAnonymes
			);
			this._sSgnDATIM = this.OSauvCurr.sSngDATIM;
		}catch(Exception ex)
		{
			// Failures here are rethrown as commun.OException, not OTraitementException.
			throw new commun.OException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23602) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			sTabLogSvgIn = null;
		}
	}
	#endregion
	
	#region "Module 9 : Edition du rapport"
	
	public void GestionLog()
	{
		try
		{
			//ajout des logs en xml
			this.OLogCurr.Clear();
			
			//log du traitement en xml
			traitement.rapport.OLogDetail OLogNormalisationCurr = new traitement.rapport.OLogDetail();
			if (File.Exists(this.sLogTraitFMT))
			{
				OLogNormalisationCurr = new traitement.rapport.OLogDetail(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23672), this.sLogTraitFMT);
				traitement.rapport.OLogLien OLogLienErrFMT = new traitement.rapport.OLogLien(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23732), this.sLogErrFMT);
				//si il y a une erreur dans la normalisation
				if (File.Exists(this.sLogErrFMT))
				{
					OLogNormalisationCurr.Add(OLogLienErrFMT);
				}
			}
			
			//liens du controle UM
			traitement.rapport.OLogDetail OLogCtrlUMCurr = new traitement.rapport.OLogDetail();
			if (File.Exists(this.sLogCTLUM))
			{
				OLogCtrlUMCurr = new traitement.rapport.OLogDetail(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23760), this.sLogCTLUM);
				traitement.rapport.OLogLien OLogLienCtlUMExploit = new traitement.rapport.OLogLien(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23834), this.sLogCTLUM_EXPLOIT);
				//si il y a une erreur dans le controle UM
				if (File.Exists(this.sLogCTLUM_EXPLOIT))
				{
					OLogCtrlUMCurr.Add(OLogLienCtlUMExploit);
				}
				
				traitement.rapport.OLogLien OLogLienUMExcel = new traitement.rapport.OLogLien(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23862), this.OConfCurr.sFicUMSvg);
				if (File.Exists(this.OConfCurr.sFicUMSvg))
				{
					OLogCtrlUMCurr.Add(OLogLienUMExcel);
				}
			}
			
			//liens anonymisation
			traitement.rapport.OLogDetail OLogAnoCurr = new traitement.rapport.OLogDetail();
			if (File.Exists(this.sLogAnoADM))
			{
				OLogAnoCurr = new traitement.rapport.OLogDetail(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23910), this.sLogAnoADM);
				traitement.rapport.OLogLien OLogLienAnoCrsDiff = new traitement.rapport.OLogLien(empvh6dZSo5pSUG8BZ.eF0YZf0gO(23958), this.sLogAnoDIFF);
				//si il y a des cas en différence entre les FICHRHS et les FICHCOMP
				if (File.Exists(this.sLogAnoDIFF))
				{
					OLogAnoCurr.Add(OLogLienAnoCrsDiff);
				}
				
				traitement.rapport.OLogLien OLogLienAnoExploit = new traitement.rapport.OLogLien(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24006), this.sLogCTLSEQ_EXPLOIT);
				if (File.Exists(this.sLogCTLSEQ_EXPLOIT))
				{
					OLogAnoCurr.Add(OLogLienAnoExploit);
				}
			}
			
			//liens chainage anonymisé
			traitement.rapport.OLogDetail OLogChainCurr = new traitement.rapport.OLogDetail();
			if (File.Exists(this.sLogANO))
			{
				OLogChainCurr = new traitement.rapport.OLogDetail(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24034), this.sLogANO);
				traitement.rapport.OLogLien OLogLienChainErr = new traitement.rapport.OLogLien(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24086), this.sLogANOErr);
				if (File.Exists(this.sLogANOErr))
				{
					OLogChainCurr.Add(OLogLienChainErr);
				}
			}
			
			//liens controle sequence
			traitement.rapport.OLogDetail OLogCtlSqCurr = new traitement.rapport.OLogDetail();
			if (File.Exists(this.sLogCTLSEQ))
			{
				OLogCtlSqCurr = new traitement.rapport.OLogDetail(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24114), this.sLogCTLSEQ);
				traitement.rapport.OLogLien OLogLienAnoExploit = new traitement.rapport.OLogLien(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24184), this.sLogCTLSEQ_EXPLOIT);
				//si il y a des anomalies de sequence
				if (File.Exists(this.sLogCTLSEQ_EXPLOIT))
				{
					OLogCtlSqCurr.Add(OLogLienAnoExploit);
				}
			}
			
			// The normalisation, anonymisation, chaining and sequence sections are always added,
			// even when empty. The UM section is added only when its log exists, MED only when an
			// original MED file was given, and ATU only when a file exists at sFicMEDATURtt.
			this.OLogCurr.Add(OLogNormalisationCurr);
			if (File.Exists(this.sLogCTLUM)){
				this.OLogCurr.Add(OLogCtrlUMCurr);
			}
			this.OLogCurr.Add(OLogAnoCurr);
			this.OLogCurr.Add(OLogChainCurr);
			this.OLogCurr.Add(OLogCtlSqCurr);
			if (this._sFicMEDOri != string.Empty){
				if (File.Exists(this.sLogCTLMED))
				{
					traitement.rapport.OLogDetail OLogCtlMEDExploitCurr = new traitement.rapport.OLogDetail(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24212), this.sLogCTLMED);
					this.OLogCurr.Add(OLogCtlMEDExploitCurr);
				}
				traitement.rapport.OLogDetail OLogCtlMEDCurr = new traitement.rapport.OLogDetail(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24316), this.sLogCTLMED_MED);
				traitement.rapport.OLogLien OLogLienCtlMEDExploit = new traitement.rapport.OLogLien(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24364), this.sLogCTLMED_MED_EXPLOIT);
				if (File.Exists(this.sLogCTLMED_MED_EXPLOIT))
				{
					OLogCtlMEDCurr.Add(OLogLienCtlMEDExploit);
				}
				this.OLogCurr.Add(OLogCtlMEDCurr);
			}
			
			if (File.Exists(this.sFicMEDATURtt))
			{
				traitement.rapport.OLogDetail OLogCtlMEDATUCurr = new traitement.rapport.OLogDetail(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24392), this.sLogCTLMED_MEDATU);
				traitement.rapport.OLogLien OLogLienCtlMEDATUExploit = new traitement.rapport.OLogLien(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24446), this.sLogCTLMED_MEDATU_EXPLOIT);
				if (File.Exists(this.sLogCTLMED_MEDATU_EXPLOIT))
				{
					OLogCtlMEDATUCurr.Add(OLogLienCtlMEDATUExploit);
				}
				this.OLogCurr.Add(OLogCtlMEDATUCurr);
			}
			
			this.OLogCurr.GenereLog();
		}catch(Exception ex)
		{
			throw new commun.OException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24474) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			// copie du répertoire LOG vers le répertoire copie s'il est spécifié et différent
			if (!this.OConfCurr.sDirLog.Equals(this.OConfCurr.sDirLogCopy))
			{
				foreach (string sLOGCurr in Directory.GetFiles(this.OConfCurr.sDirLog)){
					FileInfo fInfLOGCurr = new FileInfo(sLOGCurr);
					File.Copy(sLOGCurr, this.OConfCurr.sDirLogCopy + empvh6dZSo5pSUG8BZ.eF0YZf0gO(24524) + fInfLOGCurr.Name, true);
				}
			}
		}
	}
	
	#endregion
		
	#region "Initialisation des tables de références"
	
	/// <summary>
	/// Initialise la référence des autorisations
	/// </summary>
	public void InitialiseReference()
	{
		StreamReader srFichierRef = null;
		string sLigne = string.Empty;
		
		try{
			
			// The list is static, so the reference file is read once per process. Any later call,
			// from any instance, hands the loaded list to its own unit controller and returns.
			if (_lstAutorisationRef == null)
				_lstAutorisationRef = new List<traitement.format.AutorMed>();
			else
			{
				this.OCtrlUMCurr.lstAutorRef = _lstAutorisationRef;
				return;
			}
			
			if (_lstAutorisationRef == null)
				throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24530));
			
			srFichierRef = new StreamReader(this.sFichierReference, Encoding.Default);
			
			// Each line of the reference file becomes one entry, and a parse error stops the load
			// part-way. The list is then reset, so the next call reads the file again.
			while ( (sLigne = srFichierRef.ReadLine()) != null)
			{
				_lstAutorisationRef.Add(traitement.format.AutorMed.Parse(sLigne));
			}
			
			
			// The list is handed to the UM controller only after the whole file has loaded.
			this.OCtrlUMCurr.lstAutorRef = _lstAutorisationRef;
		}catch(Exception ex)
		{
			_lstAutorisationRef = null;
			throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24554) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			if (srFichierRef != null)
				srFichierRef.Close();
			srFichierRef = null;
			sLigne = null;
		}
	}

	/// <summary>
	/// Initialise la table de référence des FINESS
	/// </summary>
	public void InitialiseFINESSReference()
	{
		try
		{
			// Unlike the authorisation list, this one is rebuilt on every call.
			if (_lstFinessRef == null)
				_lstFinessRef = new List<CtrlFiness>();
			else
				_lstFinessRef.Clear();
			
			if (_lstFinessRef == null)
				throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24600));

			CtrlFinessSrv ctrlFiness = new CtrlFinessSrv(this.sFichierReferenceFINESS);
			// Keeps the rows whose finessgeo column equals the current _sFiness, so sParametres
			// must be set first. The result replaces the static list and also goes to the UM
			// controller.
			_lstFinessRef = ctrlFiness.RechListFinessParCol(NomColonne.finessgeo, _sFiness).ToList<CtrlFiness>();
			this.OCtrlUMCurr.lstFinessRef = _lstFinessRef;
		}
		catch (Exception ex)
		{
			throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24624) + Environment.NewLine + ex.Message, ex.InnerException);
		}
	}
	
	#endregion
	
	#region "Méthodes utiles"
	
	private string LitVersionSvgUM(string sFicUMSvgMnf)
	{
		StreamReader srFmfSvgUM = null;
		
		try
		{
			if (File.Exists(sFicUMSvgMnf))
			{
				srFmfSvgUM = new StreamReader(sFicUMSvgMnf, Encoding.Default);
				// Only the first line, trimmed, is read. For an empty file ReadLine returns null
				// and Trim throws NullReferenceException, which is wrapped below.
				return srFmfSvgUM.ReadLine().Trim();
			}
			//si pas de fichier on considère que le coeff de version est vide
			return string.Empty;
		}catch(Exception ex)
		{
			throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24682) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			if (srFmfSvgUM != null)
				srFmfSvgUM.Close();
			srFmfSvgUM = null;
		}
	}
	
	/// <summary>
	/// Module pour vérifier si les UM de l'ocntrôle précédant sont bonnes
	/// de la modification utilisateur sont valides
	/// </summary>
	/// <returns>true si une différence est détectée</returns>
	public bool VerifDonneesMod()
	{
		// true means a difference was found.
		bool bErr = true;
		
		List<traitement.format.UM> lstSvgUMCours = null;
		List<traitement.format.UM> lstSvgUMImport = null;
		
		try
		{
			lstSvgUMCours = new List<traitement.format.UM>();
			lstSvgUMImport = new List<traitement.format.UM>();
			string sVersion = this.LitVersionSvgUM(this.OConfCurr.sFicUMSvgMnf);
			
			// Without a saved UM file whose version matches, no comparison is made and the method
			// returns false.
			if (File.Exists(this.OConfCurr.sFicUMSvg) && (this.CalculVersionFichier(this.OConfCurr.sFicUMSvg) == sVersion)){
				this.OCtrlUMCurr.ImportDonneesUM(lstSvgUMCours, this.OConfCurr.sFicUMSvg);
				//si on a pas d'import
				if (this.sFicImportUMOri == string.Empty)
				{
					//on vérifie les codes Um du fichier de sauvegarde (en cours d'utilisation) à partir du fichier de référence 
					
					bErr = this.VerifCodesUM(lstSvgUMCours,this.OCtrlUMCurr.lstUMRef);
				}else{
					this.OCtrlUMCurr.ImportDonneesUM(lstSvgUMImport, this.sFicImportUMOri);
					//on vérifie les codes Um du fichier d'import à partir du fichier de référence 
					if (this.VerifCodesUM(lstSvgUMImport,this.OCtrlUMCurr.lstUMRef)){
						bErr = true;
					}else{
						bErr = this.VerifDonneesUM(lstSvgUMImport, lstSvgUMCours);
					}
					
				}
			}else{
				bErr = false;
			}
			
		}catch(Exception ex)
		{
			throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24726) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			lstSvgUMCours = null;
			lstSvgUMImport = null;
		}
		return bErr;
	}
	
	/// <summary>
	/// Module pour vérifier si les UM sont identiques
	/// </summary>
	/// <param name="lstAVerifier">liste à vérifier</param>
	/// <param name="lstRef">liste référence</param>
	/// <returns>true si il y a une différence </returns>
	private bool VerifCodesUM(List<traitement.format.UM> lstAVerifier, List<traitement.format.UM> lstRef)
	{
		bool bErrUM = false;
		
		try
		{
			// Two passes: every reference code must appear in the checked list, then every checked
			// code in the reference. Only CodeUM is compared and duplicates are not flagged: with
			// reference {A,B}, checking {A,B,B} gives false and checking {A} gives true.
			foreach (traitement.format.UM UMRef in lstRef)
			{
				traitement.format.UM UMCurr = lstAVerifier.Find(h => h.CodeUM ==	UMRef.CodeUM);

				if (UMCurr == null)
					bErrUM = true;
				
			}
			foreach (traitement.format.UM UMtmp in lstAVerifier)
			{
				traitement.format.UM UMCurr = lstRef.Find(h => h.CodeUM ==	UMtmp.CodeUM);

				if (UMCurr == null)
					bErrUM = true;
				
			}
		}catch(Exception ex)
		{
			throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24770) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		
		return bErrUM;
	}
	
	/// <summary>
	/// Module pour vérifier si les UM sont identiques
	/// </summary>
	/// <param name="lstAVerifier">liste à vérifier</param>
	/// <param name="lstSvg"></param>
	/// <returns>true si il y a une différence </returns>
	private bool VerifDonneesUM(List<traitement.format.UM> lstAVerifier, List<traitement.format.UM> lstSvg)
	{
		bool bErrUM = false;
		
		try
		{
			//on regarde si il y a des codes manquants, 1 ordre près (couple code-finess)
			foreach (traitement.format.UM UMtmp in lstAVerifier)
			{
				traitement.format.UM UMCurr = lstSvg.Find(h => h.CodeUM ==	UMtmp.CodeUM && 
					h.FinessGeographique == UMtmp.FinessGeographique && 
					h.Autorisation == UMtmp.Autorisation &&
					h.TypeHosp == UMtmp.TypeHosp
				);

				if (UMCurr == null)
					bErrUM = true;
				
			}
		}catch(Exception ex)
		{
			throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24802) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		
		return bErrUM;
	}
	
	private string CalculVersionFichier (string sFicVerif)
	{
		try
		{
			// The single file is wrapped in an array because CalculVersion takes a list of paths.
			List<string> lstFicAVerif = new List<string>();
			lstFicAVerif.Add(sFicVerif);
			return UtilPOP.ControlIntegrite.CalculVersion(lstFicAVerif.ToArray());
		}catch(Exception ex)
		{
			throw new Exception(empvh6dZSo5pSUG8BZ.eF0YZf0gO(24850) + Environment.NewLine + ex.Message, ex.InnerException);
		}
	}
	
	/// <summary>
	/// Calcul le coeff de versionning de l'exécutable
	/// </summary>
	public string CalcCtlVersion()
	{
		// 36 slots are filled by exactly 36 assignments below: 6 table files, 4 reference files
		// and 26 application files. Adding a path means enlarging the array, or an
		// IndexOutOfRangeException follows.
		string[] arrFicAVerif = new string[36];
		int nCompt = 0;
		try
		{
			arrFicAVerif[nCompt++] = this._OConfCurr.sDirTab + empvh6dZSo5pSUG8BZ.eF0YZf0gO(24896);
			arrFicAVerif[nCompt++] = this._OConfCurr.sDirTab + empvh6dZSo5pSUG8BZ.eF0YZf0gO(24926);
			arrFicAVerif[nCompt++] = this._OConfCurr.sDirTab + empvh6dZSo5pSUG8BZ.eF0YZf0gO(24956);
			arrFicAVerif[nCompt++] = this._OConfCurr.sDirTab + empvh6dZSo5pSUG8BZ.eF0YZf0gO(24986);
			arrFicAVerif[nCompt++] = this._OConfCurr.sDirTab + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25016);
			arrFicAVerif[nCompt++] = this._OConfCurr.sDirTab + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25046);
			
			arrFicAVerif[nCompt++] = this._OConfCurr.sDirRef + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25076);
			arrFicAVerif[nCompt++] = this._OConfCurr.sDirRef + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25114);
			arrFicAVerif[nCompt++] = this._OConfCurr.sDirRef + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25142);
			arrFicAVerif[nCompt++] = this._OConfCurr.sDirRef + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25176);
			
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25218);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25274);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25318);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25398);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25432);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25500);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25538);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25572);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25622);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25694);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25726);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25766);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25812);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25842);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25878);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25914);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25944);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(25974);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26000);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26048);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26080);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26114);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26138);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26166);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26192);
			arrFicAVerif[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26220);
			
			
			return UtilPOP.ControlIntegrite.CalculVersion(arrFicAVerif);
		}catch(Exception ex)
		{
			throw new commun.OException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(26262) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			arrFicAVerif = null;
		}
	}
	
	/// <summary>
	/// Module pour calculer le coeff de versionning pour le CNAM
	/// </summary>
	public string CalcCtlCNAM()
	{
		// 7 slots for 7 paths. The paths are built outside the try, so an error while building
		// them, such as a null configuration, is not wrapped.
		string[] sTabCtlVersion = new string[7];
		int nCompt = 0;
			
		sTabCtlVersion[nCompt++] = this._OConfCurr.sDirTab + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26334);
		sTabCtlVersion[nCompt++] = this._OConfCurr.sDirTab + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26364);
		sTabCtlVersion[nCompt++] = this._OConfCurr.sDirTab + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26394);
		sTabCtlVersion[nCompt++] = this._OConfCurr.sDirTab + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26424);
		sTabCtlVersion[nCompt++] = this._OConfCurr.sDirTab + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26454);
		sTabCtlVersion[nCompt++] = this._OConfCurr.sDirTab + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26484);
		sTabCtlVersion[nCompt++] = this._OConfCurr.sPathApp + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26514);
		
		
		try
		{
			return UtilPOP.ControlIntegrite.CalculVersion(sTabCtlVersion);
		}catch(Exception ex)
		{
			throw new commun.OException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(26540) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			sTabCtlVersion = null;
		}
	}
	
	/// <summary>
	/// Module pour calculer le coeff de versionning du FINESS
	/// </summary>
	public string CalcCtlFINESS_ref()
	{
		// A one-element array holding only the FINESS reference file.
		string[] sTabCtlVersion = new string[1];
		int nCompt = 0;
			
		sTabCtlVersion[nCompt++] = this._OConfCurr.sDirRef + empvh6dZSo5pSUG8BZ.eF0YZf0gO(26588);

		try
		{
			return UtilPOP.ControlIntegrite.CalculVersion(sTabCtlVersion);
		}catch(Exception ex)
		{
			throw new commun.OException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(26614) + Environment.NewLine + ex.Message, ex.InnerException);
		}
		finally
		{
			sTabCtlVersion = null;
		}
	}
	
	#endregion
	
	public void Nettoyage()
	{
		try
		{
			// Cleans up four sub-objects; the UM controller, the sequence controller and the MED
			// controllers are not included.
			this.OAnoSejCurr.Nettoyage();
			this.OChainCurr.Nettoyage();
			this.OSauvCurr.Nettoyage();
			this.OTtPrlCurr.Nettoyage();
		}catch(Exception ex)
		{
			throw new commun.OException(empvh6dZSo5pSUG8BZ.eF0YZf0gO(26690) + Environment.NewLine + ex.Message, ex.InnerException);
		}
	}
	
	public void Dispose()
	{
		// After this, path properties built from _OConfCurr throw NullReferenceException, and
		// OCtlSeqCurr is null, so Exportation and Sauvegarde cannot run until the instance is
		// configured again.
		this._OConfCurr = null;
		this._sParametres = null;
		this._sTrimestre = null;
		this._sFiness= null;
		this._sFicRHSOriSvg= null;
		this._sFicRHSOri= null;
		this._sAnnee= null;
		this._sFicANOHOri= null;
		this._sFicHPPOri = null;
		this.OAnoSejCurr.Dispose();
		this.OChainCurr.Dispose();
		this.OSauvCurr.Dispose();
		this.OCtrlUMCurr.Dispose();
		OCtlSeqCurr = null;
	}
	
	#endregion
	
	}
}
