/*
 * Lets a user review and edit a list of medical units (UM) in a grid, then saves them to disk.
 * Before the form is shown, the caller must set lstUMCurr, lstAutorRef, lstFinessRef and the two
 * output paths, and must give the form an owner. On load, the grid is filled from those lists, and
 * stored codes are turned into the labels the cells show. Valider rebuilds one UM per row and
 * stops at the first row that is incomplete. If every row passes, it replaces the contents of
 * lstUMCurr, writes the UM file and then the MNF file holding its computed version, and can copy
 * the UM file elsewhere. It then sets bValidation and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

using traitement.format;
using UtilPOP;

namespace traitement_donnees.GestionUM
{
    public partial class OGestionUM : Form
    {
        /// <summary>
        /// Holds the UM list shared with the caller. Valider empties and refills this same list
        /// object, so a caller still holding the reference sees the edited units.
        /// </summary>
        private List<UM> _lstUMCurr;
        public List<UM> lstUMCurr
        {
            get 
            {
                // Reading the list before it has been assigned throws, so the caller must set it
                // before the form loads.
                if(_lstUMCurr == null)
                {
                    throw new Exception("L'entrée des UM n'est pas initialiser");
                }
                return _lstUMCurr; 
            }
            set { _lstUMCurr = value; }
        }

        /// <summary>
        /// The authorization reference list. Each entry pairs a CodeAutorMed with a Libelle; the
        /// cells display the Libelle and the UM stores the code.
        /// </summary>
        private List<AutorMed> _lstAutorRef = null;
        public List<AutorMed> lstAutorRef { get { return _lstAutorRef; } set { _lstAutorRef = value; } }

        /// <summary>
        /// The FINESS reference entries, each tagged with an Annee. They feed both the
        /// establishment combo and the per-row FINESS choices.
        /// </summary>
        private List<ControlFiness.CtrlFiness> _lstFinessRef = null;
        public List<ControlFiness.CtrlFiness> lstFinessRef { get { return _lstFinessRef; } set { _lstFinessRef = value; } }

        /// <summary>
        /// The path of the UM file that Valider writes. The constructor sets it to empty, so
        /// reading the property before the caller assigns a path throws.
        /// </summary>
        private string _sFichierSauvegarde;
        public string sFichierSauvegarde
	    {
		    get
            { 
                if( _sFichierSauvegarde == null || _sFichierSauvegarde == string.Empty )
                {
                    throw new Exception("Le répertoire des fichiers de sortie n'est pas initialisé");
                }
                return _sFichierSauvegarde;
            }
            set {_sFichierSauvegarde = value;}
	    }

        /// <summary>
        /// The path of the MNF file, which receives the version line computed from the UM file.
        /// </summary>
        private string _sFichierSauvegardeMnf;
        public string sFichierSauvegardeMnf
	    {
		    get
            { 
                if( _sFichierSauvegardeMnf == null || _sFichierSauvegardeMnf == string.Empty )
                {
                    throw new Exception("Le répertoire des fichiers de sortie n'est pas initialisé");
                }
                return _sFichierSauvegardeMnf;
            }
            set {_sFichierSauvegardeMnf = value;}
	    }

        /// <summary>
        /// Maps the short hospitalisation codes "TC", "TP" and " " to upper-case labels.
        /// initialiser_affichage fills it.
        /// </summary>
        private Hashtable _lstTypeHospitRef = null;
        public Hashtable lstTypeHospitRef { get { return _lstTypeHospitRef; } set { _lstTypeHospitRef = value; } }

        public OGestionUM()
        {
            InitializeComponent();
            _sFichierSauvegarde = string.Empty;
            _sFichierSauvegardeMnf = string.Empty;
        }

        /// <summary>
        /// The result the caller reads after the form closes. It is true only once Valider has got
        /// through the checks and the file writing; Annuler sets it to false.
        /// </summary>
        private bool _bValidation = false;
        public bool bValidation { get { return _bValidation; } set { _bValidation = value; } }

        private void OGestionUM_Load(object sender, EventArgs e)
        {
            try
            {
                initialiser_affichage();
                // Copies the owner's colour. The form must therefore be shown with an owner, or
                // this line throws and the catch rewraps the error.
                BackColor = Owner.BackColor;
            }
            catch( Exception x)
            {
                throw new Exception("Erreur dans l'affichage de Gestion des UM" + Environment.NewLine + x.Message, x.InnerException);
            }
        }

        private void initialiser_affichage()
        {
            try
            {
                // Column 0 holds the UM code. It is the key for selecting rows from cbUM, so it
                // cannot be edited.
                dgvGestionUM.Columns[0].ReadOnly = true;

                if(lstTypeHospitRef == null)
                {
                    this.lstTypeHospitRef = new Hashtable();
                }
				
                // Add throws if a key is already present. A table supplied by the caller must
                // therefore not already contain these three keys.
                lstTypeHospitRef.Add( "TC", "TEMPS COMPLET" );
                lstTypeHospitRef.Add( "TP", "TEMPS PARTIEL" );
                lstTypeHospitRef.Add( " ", "NON SPECIFIE" );
                
                // Adds one combo entry per distinct NoFinessEta, shown as "number - RaiSocEt",
                // keeping the first entry seen for each number. With an empty reference list,
                // setting SelectedIndex to 0 throws.
                lstFinessRef.GroupBy( x => x.NoFinessEta ).Select( x => x.FirstOrDefault() ).ToList().ForEach( x => cbLstFinessAutor.Items.Add( x.NoFinessEta + " - " + x.RaiSocEt ) );
                cbLstFinessAutor.SelectedIndex = 0;

                // If any reference entry carries Annee "PMSI_MCO", the grid switches to a mode
                // that ignores years.
                List<ControlFiness.CtrlFiness> lstFinessCtrlCurr = this.lstFinessRef.FindAll( x => x.Annee == "PMSI_MCO" ).ToList();

                bool bAnneeUM = lstFinessCtrlCurr.Count != 0;
                List<UM> lstUMEntree = null;
                if( bAnneeUM )
                {
                    dgvGestionUM.Columns["Annee"].Visible = false;
                    // In that mode, one row is kept per CodeUM. For example, UMs 1001/2011,
                    // 1001/2012 and 1002/2012 give two rows, 1001 and 1002, and the Année column
                    // is hidden.
                    lstUMEntree = this.lstUMCurr.GroupBy( x => x.CodeUM ).Select( x => x.FirstOrDefault() ).ToList();
                }
                else
                {
                    dgvGestionUM.Columns["Annee"].Visible = true;
                    // Otherwise every UM gets its own row. The same three UMs give three rows,
                    // sorted by Annee and then CodeUM, while cbUM lists 1001 and 1002 once each.
                    lstUMEntree = this.lstUMCurr;
                }

                foreach( UM UMCurr in lstUMEntree.OrderBy( e => e.Annee ).ThenBy( e => e.CodeUM ) )
                {
                    if(!cbUM.Items.Contains(UMCurr.CodeUM))
                        cbUM.Items.Add(UMCurr.CodeUM);

					if(bAnneeUM)
					{
						// This overwrites Annee on the UM object itself. GroupBy and
						// FirstOrDefault return the same objects that lstUMCurr holds, so the
						// caller's list is changed even if the user cancels.
						UMCurr.Annee = "PMSI_MCO" ;
					}
                    
                    // The cells are filled in the grid's column order: code, year, hospitalisation
                    // type, FINESS and authorization. The empty strings are placeholders that the
                    // lines below replace.
                    int iLigneAjoutee = dgvGestionUM.Rows.Add( UMCurr.CodeUM, UMCurr.Annee, string.Empty, UMCurr.FinessGeographique, string.Empty );

                    ((DataGridViewComboBoxCell) dgvGestionUM.Rows[iLigneAjoutee].Cells["Autorisations"]).DataSource = this.lstAutorRef;
                    ((DataGridViewComboBoxCell) dgvGestionUM.Rows[iLigneAjoutee].Cells["Autorisations"]).DisplayMember = "Libelle";
                    // The stored authorization code is shown as its Libelle. A blank code falls
                    // back to the Libelle of a new AutorMed.
                    dgvGestionUM.Rows[iLigneAjoutee].Cells["Autorisations"].Value = libelle_autorisation( UMCurr.Autorisation );

                    if(bAnneeUM)
                    {
                        ((DataGridViewComboBoxCell) dgvGestionUM.Rows[iLigneAjoutee].Cells["FinessGeo" ]).DataSource = lstFinessCtrlCurr;
                        ((DataGridViewComboBoxCell) dgvGestionUM.Rows[iLigneAjoutee].Cells["FinessGeo"]).DisplayMember = "NoFinessEta";
                        // In PMSI_MCO mode the choices are the PMSI_MCO reference numbers, and the
                        // UM's stored FINESS is kept as it is.
                        dgvGestionUM.Rows[iLigneAjoutee].Cells["FinessGeo"].Value = UMCurr.FinessGeographique;
                    }
                    else
                    {
                        ((DataGridViewComboBoxCell) dgvGestionUM.Rows[iLigneAjoutee].Cells["FinessGeo"]).DataSource = this.lstFinessRef.FindAll( x => x.Annee == UMCurr.Annee ).ToList();
                        ((DataGridViewComboBoxCell) dgvGestionUM.Rows[iLigneAjoutee].Cells["FinessGeo"]).DisplayMember = "NoFinessEta";
                        // Otherwise the choices are the reference numbers for the UM's own year. A
                        // stored FINESS not found among them is blanked, and Valider will then
                        // refuse that row until a number is picked.
                        dgvGestionUM.Rows[iLigneAjoutee].Cells["FinessGeo"].Value = this.lstFinessRef.FindAll( x => x.Annee == UMCurr.Annee ).Select( x => x.NoFinessEta ).Contains( UMCurr.FinessGeographique ) ? UMCurr.FinessGeographique : string.Empty;
                    }
                    ((DataGridViewComboBoxCell) dgvGestionUM.Rows[iLigneAjoutee].Cells["TypHospit"]).Value = libelle_TypeHostpi( UMCurr.TypeHosp );
                }
            }
            catch(Exception x)
            {
                throw new Exception("Erreur dans l'affichage de Gestion des UM" + Environment.NewLine + x.Message, x.InnerException);
            }
        }
        
        /// <summary>
        /// Highlights, in column 0, every row whose code equals the text chosen in cbUM, after
        /// clearing any earlier highlight. When years are shown, one code can match several rows.
        /// </summary>
        private void cbUM_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                foreach( DataGridViewRow L in this.dgvGestionUM.Rows )
                {
                    L.Cells[0].Selected = false;
                }
                foreach( DataGridViewRow L in this.dgvGestionUM.Rows )
                {
                    // Compares the codes as strings against the combo text, so the match is exact
                    // and case-sensitive.
                    if(L.Cells[0].Value.ToString() == this.cbUM.Text)
                    {
                        L.Cells[0].Selected = true;
                    }
                }
            }
            catch(Exception x)
            {
                MessageBox.Show( "Erreur dans la sélection d'une UM" + Environment.NewLine + x.Message, "Gestion des UM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btAnnuler_Click(object sender, EventArgs e)
        {
            try
            {
                bValidation = false;
                Close();
            }
            catch(Exception x)
            {
                MessageBox.Show( "Erreur dans le paramétrage des UM" + Environment.NewLine + x.Message, "Gestion des UM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Deselecting every row first means the only highlight left after a failed check is the
        /// cell that the failing check selects.
        /// </summary>
        private void btValider_Click(object sender, EventArgs e)
        {
            StreamWriter strmFichierUM = null;
            StreamWriter strmFichierUMMnf = null;
            try
            {
                foreach( DataGridViewRow L in this.dgvGestionUM.Rows )
                {
                    L.Selected = false;
                }
                // The rows are checked into a list of their own. If a row fails the checks, the
                // method returns with lstUMCurr as it was, and no file is written.
                List<UM> lstUMValides = new List<UM>();

                foreach( DataGridViewRow L in this.dgvGestionUM.Rows )
                {
                    UM UMCurr = new UM();
                    // Cells 0 and 1 are always filled by initialiser_affichage, so the code and
                    // the year can be read without a null check.
                    UMCurr.CodeUM = L.Cells[0].Value.ToString();
                    UMCurr.Annee = L.Cells[1].Value.ToString();
                    if(L.Cells[3].Value != null)
                    {
                        UMCurr.FinessGeographique = L.Cells[3].Value.ToString();
                    }
                    else
                    {
                        UMCurr.FinessGeographique = string.Empty;
                    }
                    // Each of the three checks shows a message, selects the faulty cell and
                    // returns. The form stays open and bValidation is left unchanged.
                    if(string.IsNullOrEmpty(UMCurr.FinessGeographique))
                    {
                        MessageBox.Show("L'UM doit obligatoirement être associée à un finess" + Environment.NewLine + "Informations vides" , "Gestion des UM" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                        L.Cells[3].Selected = true;
                        return;
                    }
                    
                    if( L.Cells["Autorisations"].Value != null && L.Cells["Autorisations"].Value.ToString().Trim() != string.Empty )
                    {
                        UMCurr.Autorisation = avoir_code_autorisation(L.Cells["Autorisations"].Value.ToString());
                    }
                    else
                    {
                        MessageBox.Show("L'UM doit obligatoirement avoir une type d'autorisation" + Environment.NewLine + "Informations vides" , "Gestion des UM" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                        L.Cells["Autorisations"].Selected = true;
                        return;
                    }
                    if( L.Cells["TypHospit"].Value.ToString().Trim() != string.Empty )
                    {
                        // The cell value is used as a key into lstTypeHospitRef, and UM.TypeHosp
                        // receives the upper-case label. For example, "TC" becomes "TEMPS
                        // COMPLET". A key that is not in the table gives null here, and ToString
                        // then throws into the catch.
                        UMCurr.TypeHosp = lstTypeHospitRef[L.Cells["TypHospit"].Value.ToString()].ToString();
                    }
                    else
                    {
                        UMCurr.TypeHosp = string.Empty;
                    }
                    // The " " key trims to empty, so "non spécifié" is refused in the same way as
                    // a missing value.
                    if(UMCurr.TypeHosp.Trim() == string.Empty)
                    {  
                        MessageBox.Show("l'UM doit obligatoirement avoir un type d'hospitalisation ( TC / TP )" + Environment.NewLine + "Informations vides" , "Gestion des UM" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                        L.Cells["TypHospit"].Selected = true;
                        return;
                    }
                    lstUMValides.Add(UMCurr);
                }
                // The list is replaced only after every row has passed. Clear and AddRange keep
                // the caller's list object.
                lstUMCurr.Clear();
                lstUMCurr.AddRange(lstUMValides);
                // The files are written from the list as just replaced. If writing fails, the
                // catch shows the error and the form stays open, but lstUMCurr already holds the
                // new units.
                ecrire_fichier_mnf();
                if(cbCopieUM.Checked)
                {
                    FileInfo fiInfo = new FileInfo(_sFichierSauvegarde);
                    sfdUMCopie.Title = "Copie des unités médicales";
                    sfdUMCopie.Filter = "Fichier (*.csv)|*.csv*";
                    DialogResult resultat = sfdUMCopie.ShowDialog(this);
                    // A copy overwrites any existing file at the chosen path. If the source file
                    // is missing, FileNotFoundException reaches the catch, and the form does not
                    // close.
                    if(resultat == DialogResult.OK)
                    {
                        if(File.Exists(fiInfo.FullName))
                        {
                            File.Copy(fiInfo.FullName, sfdUMCopie.FileName, true);
                        }
                        else
                        {
                            throw new FileNotFoundException("Le fichier des UM à copier est introuvable", fiInfo.FullName);
                        }
                    }
                    else if(resultat == DialogResult.Cancel)
                    {
                        // Cancelling the dialog only shows this message. The method still goes on
                        // to set bValidation and close the form.
                        MessageBox.Show("La copie du fichier ne s'est pas bien déroulée\ncontactez le support QUATEVIA ePMSI.", "Gestion des UM" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                    }
                }
                    bValidation = true;
                    Close();

            }
            catch(Exception x)
            {
                MessageBox.Show( "Erreur dans l'enregistrement des UM" + Environment.NewLine + x.Message, "Gestion des UM", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                if ( strmFichierUM != null )
                    strmFichierUM.Close();
                strmFichierUM = null;

                if ( strmFichierUMMnf != null )
                    strmFichierUMMnf.Close();
                strmFichierUMMnf = null;
            }
        }
        
        /// <summary>
        /// The UM file must be written and closed before calcul_version_fichier reads it, so that
        /// the version line matches the new content.
        /// </summary>
        private void ecrire_fichier_mnf()
        {
            StreamWriter strmFichierUMMnf = null;
            try
            {
				// Creates the folder of the UM file, which ecrire_fichier_autorisations needs
				// before it can open its stream.
				Directory.CreateDirectory(Path.GetDirectoryName(_sFichierSauvegarde));
				if(File.Exists( _sFichierSauvegardeMnf ))
                {
					File.Delete(_sFichierSauvegardeMnf);
                }
                ecrire_fichier_autorisations(_sFichierSauvegarde);
                strmFichierUMMnf = new StreamWriter(_sFichierSauvegardeMnf, false, Encoding.Default);
                // The MNF file holds a single line: the version computed over the UM file.
                strmFichierUMMnf.WriteLine(calcul_version_fichier(_sFichierSauvegarde));
                strmFichierUMMnf.Close();
            }
            catch(Exception e)
            {
                throw new Exception("Erreur dans l'écriture du fichier MNF (soft-controle)" + Environment.NewLine + e.Message, e.InnerException);
            }
            finally
            {
                if(strmFichierUMMnf != null)
                    strmFichierUMMnf.Close();
                strmFichierUMMnf = null;
            }
        }



        /// <summary>
        /// Writes one line per UM in lstUMCurr, using UM.ToString, in the system's default ANSI
        /// encoding. Any earlier file is deleted first.
        /// </summary>
        private void ecrire_fichier_autorisations(string sfichier)
        {
            StreamWriter strmFichierUM = null;
            try
            {
				if( File.Exists( sfichier ) )
                {
					File.Delete( sfichier );
                }
                strmFichierUM = new StreamWriter( sfichier, false, Encoding.Default);
                foreach( UM UMCurr in lstUMCurr )
                {
                    strmFichierUM.WriteLine( UMCurr.ToString() );
                }
                strmFichierUM.Close();
            }
            catch(Exception x)
            {
                throw new Exception("Erreur dans l'écriture du fichier des UM (soft-controle)" + Environment.NewLine + x.Message, x.InnerException);
            }
            finally
            {
                if(strmFichierUM != null)
                    strmFichierUM.Close();
                strmFichierUM = null;
            }
        }

        /// <summary>
        /// Returns the trimmed first line of the file, or an empty string if the file does not
        /// exist. An empty file makes ReadLine return null, and Trim then throws into the catch.
        /// </summary>
        private string lire_finess_QUATEVIA(string sfichier)
        {
            StreamReader StmReader = null;
            try
            {
				if( File.Exists( sfichier ) )
                {
                    StmReader = new StreamReader( sfichier, Encoding.Default);
                    return StmReader.ReadLine().Trim();
                }
                else
                {
                    return string.Empty;
                }
            }
            catch( Exception e )
            {
                throw new Exception( "Erreur dans la lecture de fichier FINESS QUATEVIA" + Environment.NewLine + e.Message, e.InnerException );
            }
            finally
            {
                if ( StmReader != null )
                    StmReader.Close();
                StmReader = null;
            }
        }

        private string calcul_version_fichier(string sFichierUM)
        {
            try
            {
                // The version is computed over a one-element array that holds only the UM file.
                return UtilPOP.ControlIntegrite.CalculVersion(new string[] { sFichierUM });
            }
            catch(Exception e )
            {
                throw new Exception("Erreur dans le calcul de la version du fichier des UM (soft-controle)" + Environment.NewLine + e.Message, e.InnerException);
            }
        }

        private string avoir_code_autorisation(string _sLibelle)
        {
            string sCode = string.Empty;
            try
            {
                // Find returns null when no entry has this Libelle, and reading CodeAutorMed then
                // throws. The finally runs before the rethrow, so its fallback only applies when
                // the code is found but empty.
                sCode = lstAutorRef.Find(delegate(AutorMed g)  { return g.Libelle == _sLibelle; }).CodeAutorMed;
            }
            catch(Exception e)
            {
                throw new Exception( "Erreur dans l'obtention du libelle d'une autorisation" + Environment.NewLine + e.Message, e.InnerException );
            }
            finally
            {
                // An empty code is replaced by the default CodeAutorMed of a new AutorMed.
                if(sCode == string.Empty)
                    sCode = new AutorMed().CodeAutorMed;
            }
            return sCode;
        }

        private string libelle_autorisation(string _sCode)
        {
            string sLibelle = string.Empty;
            try
            { 
                // A blank code skips the lookup entirely and ends up with the default Libelle from
                // the finally.
                if(_sCode.Trim() != string.Empty)
                    sLibelle = lstAutorRef.Find(delegate(AutorMed g)  { return g.CodeAutorMed == _sCode; }).Libelle;
            }
            catch(Exception e)
            {
                throw new Exception("Erreur dans l'obtention du code d'une autorisation" + Environment.NewLine + e.Message, e.InnerException);
            }
            finally
            {
                if(sLibelle == string.Empty)
                    sLibelle = new AutorMed().Libelle;
            }
            
            return sLibelle;
        }

        /// <summary>
        /// This is a reverse lookup: it finds the key whose label equals the stored TypeHosp. For
        /// example, "TEMPS PARTIEL" gives "TP". If several keys match, the last one enumerated
        /// wins; if none match, it returns the TypeHosp of a new UM.
        /// </summary>
        private string libelle_TypeHostpi(string _sCode)
        {
            string sLibelle = string.Empty;
            try
            {
                foreach( string s in lstTypeHospitRef.Keys )
                {
                    if(lstTypeHospitRef[s].ToString() == _sCode)
                    {
                        sLibelle = s;
                    }
                }
            }
            catch(Exception e)
            {
                throw new Exception("Erreur dans l'obtention du libelle du type d'hospitalisation" + Environment.NewLine + e.Message, e.InnerException);
            }
            finally
            {
                if(sLibelle == string.Empty)
                    sLibelle = new UM().TypeHosp;
            }
            
            return sLibelle;
        }

        private void dgvGestionUM_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                // Column 3 is FinessGeo. A non-blank value must be exactly nine digits; for
                // example, "12345678" is refused. A blank value passes here and is caught by
                // Valider instead.
                if(e.ColumnIndex == 3)
                {
                    string sFiness = e.FormattedValue.ToString();
                    if(sFiness.Trim() != string.Empty)
                    {
                        if(!Regex.IsMatch(sFiness, @"^(\d{9})$"))
                        {
                            // Setting Cancel keeps the user in the cell. The exception is thrown
                            // only so that the catch below shows the message.
                            e.Cancel = true;
                            throw new Exception("Le code Finess doit comporter 9 chiffres"); 
                        }
                    }
                }
            }
            catch(Exception x)
            {
                MessageBox.Show("Erreur dans la modification de l'UM" + Environment.NewLine + x.Message, "Gestion des UM" , MessageBoxButtons.OK , MessageBoxIcon.Warning);
            }
        }

        private void lAide_MouseEnter(object sender, EventArgs e)
        {
            // The tooltip text is set again on every hover over the help label. It explains which
            // FINESS numbers the user may change.
            ttGestionUM.SetToolTip(lAide, "Les Numéros Finess modifiables sont les numéros géographiques avant septembre 2012" + Environment.NewLine + "Les Numéros Finess géographiques après septembre 2012 sont par défaut et non modifiables");
        }
    }
}
