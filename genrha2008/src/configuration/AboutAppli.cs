/*
 * Displays an about dialog for the running assembly. The constructor fills the title, name,
 * version and info labels from assembly attributes, and callers can append signature lines through
 * the write-only Signature properties. On Load the form copies its owner's icon and back colour,
 * and loads two logos from embedded resources. It also attaches settings-based targets to the
 * three link labels and enlarges the info row and the form when the appended text no longer fits.
 * Each link label opens its target with Process.Start and marks it visited.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using MGlobal = genrha2008.Properties.Settings;
using System.Diagnostics;
using System.Drawing;
using commun;

namespace configuration
{
    internal class AboutAppli : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button okButton;
        private Label lbVersion;
        private Label lbName;
        private TableLayoutPanel tableLayoutPanel;
        private LinkLabel lkMAJ;
        private LinkLabel lkCompany;
        private PictureBox pbLogoQUATEVIA;
        private Label lbInfos;
        private LinkLabel lkAGORA;
        private PictureBox pblogoLOGICIEL;
        private OGestionInterface OGestCurr;

        public AboutAppli()
        {

            OGestCurr = new OGestionInterface();
            InitializeComponent();
            // This must run after InitializeComponent, because the labels only exist once it has
            // created them; the placeholder texts set there are overwritten here.
            this.Text = String.Format("A propos de {0}", AssemblyTitle);
            this.lbName.Text = AssemblyTitle;
            this.lbVersion.Text = String.Format("Version {0}", AssemblyVersion);
            this.lbInfos.Text = "Logiciel de convertion des fichiers BHN du contrat à une facturation par le GENRHA."
                                + Environment.NewLine
                                + "Cette application a pour vocation de fournir une aide à la finalisation des fichiers RHS."
                                + Environment.NewLine
                                + "Licence attribuée à IXRATIX"
                                + Environment.NewLine
                                + "ID.LOGICIEL:G3372@MACHINE:poste-01.example";
        }

        /// <summary>
        /// Only the designer container is disposed here; the controls are released by the base Form
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-column, seven-row table. Logos sit in column 0 at rows 0 and 4, while texts
        /// fill column 1 from row 0 to 5 with OK in row 6. The percentage style of row 4 can be
        /// replaced with an absolute height in AboutAppli_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new Button();
            this.lbVersion = new Label();
            this.lbName = new Label();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.lkMAJ = new LinkLabel();
            this.lkCompany = new LinkLabel();
            this.lbInfos = new Label();
            this.lkAGORA = new LinkLabel();
            this.pblogoLOGICIEL = new PictureBox();
            this.pbLogoQUATEVIA = new PictureBox();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pblogoLOGICIEL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogoQUATEVIA)).BeginInit();
            this.SuspendLayout();
            // okButton
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(339, 239);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 24;
            this.okButton.Text = "&OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // lbVersion
            this.lbVersion.BackColor = Color.Transparent;
            this.lbVersion.Dock = DockStyle.Fill;
            this.lbVersion.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbVersion.Location = new Point(99, 72);
            this.lbVersion.Margin = new Padding(6, 0, 3, 0);
            this.lbVersion.MaximumSize = new Size(0, 17);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new Size(315, 17);
            this.lbVersion.TabIndex = 0;
            this.lbVersion.Text = "Version";
            this.lbVersion.TextAlign = ContentAlignment.MiddleLeft;
            // lbName
            this.lbName.BackColor = Color.Transparent;
            this.lbName.Dock = DockStyle.Fill;
            this.lbName.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbName.ImageAlign = ContentAlignment.MiddleLeft;
            this.lbName.Location = new Point(93, 0);
            this.lbName.Margin = new Padding(0);
            this.lbName.MaximumSize = new Size(0, 50);
            this.lbName.Name = "lbName";
            this.lbName.Size = new Size(324, 50);
            this.lbName.TabIndex = 19;
            this.lbName.Text = "Nom du produit";
            this.lbName.TextAlign = ContentAlignment.MiddleLeft;
            // tableLayoutPanel
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 22.30216F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 77.69784F));
            this.tableLayoutPanel.Controls.Add(this.lbName, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.lbVersion, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.okButton, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.lkMAJ, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.lkCompany, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.lbInfos, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.lkAGORA, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.pblogoLOGICIEL, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.pbLogoQUATEVIA, 0, 0);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point(9, 9);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 7;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 27.22988F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 6.982021F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 8.029324F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 8.029324F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 28.58879F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 7.974768F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 13.16589F));
            this.tableLayoutPanel.Size = new Size(417, 265);
            this.tableLayoutPanel.TabIndex = 0;
            // lkMAJ
            this.lkMAJ.AutoSize = true;
            this.lkMAJ.BackColor = Color.Transparent;
            this.lkMAJ.Dock = DockStyle.Fill;
            this.lkMAJ.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lkMAJ.Location = new Point(96, 90);
            this.lkMAJ.Name = "lkMAJ";
            this.lkMAJ.Size = new Size(318, 21);
            this.lkMAJ.TabIndex = 25;
            this.lkMAJ.TabStop = true;
            this.lkMAJ.Text = "Serveur de mise à jour";
            this.lkMAJ.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lkMAJ_LinkClicked);
            // lkCompany
            this.lkCompany.AutoSize = true;
            this.lkCompany.BackColor = Color.Transparent;
            this.lkCompany.Dock = DockStyle.Fill;
            this.lkCompany.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lkCompany.Location = new Point(96, 111);
            this.lkCompany.Name = "lkCompany";
            this.lkCompany.Size = new Size(318, 21);
            this.lkCompany.TabIndex = 26;
            this.lkCompany.TabStop = true;
            this.lkCompany.Text = "Site de l'QUATEVIA";
            this.lkCompany.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lkCompany_LinkClicked);
            // lbInfos
            this.lbInfos.AutoSize = true;
            this.lbInfos.BackColor = Color.Transparent;
            this.lbInfos.Dock = DockStyle.Fill;
            this.lbInfos.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbInfos.Location = new Point(96, 132);
            this.lbInfos.Name = "lbInfos";
            this.lbInfos.Size = new Size(318, 75);
            this.lbInfos.TabIndex = 28;
            this.lbInfos.Text = "Informations";
            // lkAGORA
            this.lkAGORA.AutoSize = true;
            this.lkAGORA.BackColor = Color.Transparent;
            this.lkAGORA.Dock = DockStyle.Fill;
            this.lkAGORA.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lkAGORA.Location = new Point(96, 207);
            this.lkAGORA.Name = "lkAGORA";
            this.lkAGORA.Size = new Size(318, 21);
            this.lkAGORA.TabIndex = 29;
            this.lkAGORA.TabStop = true;
            this.lkAGORA.Text = "Forum AGORA";
            this.lkAGORA.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lkAGORA_LinkClicked);
            // pblogoLOGICIEL
            this.pblogoLOGICIEL.Dock = DockStyle.Fill;
            this.pblogoLOGICIEL.Location = new Point(3, 135);
            this.pblogoLOGICIEL.Name = "pblogoLOGICIEL";
            this.pblogoLOGICIEL.Size = new Size(87, 69);
            this.pblogoLOGICIEL.TabIndex = 30;
            this.pblogoLOGICIEL.TabStop = false;
            // pbLogoQUATEVIA
            this.pbLogoQUATEVIA.Dock = DockStyle.Fill;
            this.pbLogoQUATEVIA.Location = new Point(3, 3);
            this.pbLogoQUATEVIA.Name = "pbLogoQUATEVIA";
            this.pbLogoQUATEVIA.Size = new Size(87, 66);
            this.pbLogoQUATEVIA.TabIndex = 27;
            this.pbLogoQUATEVIA.TabStop = false;
            // AboutAppli
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(435, 283);
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutAppli";
            this.Padding = new Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "A propos de";
            this.Load += new EventHandler(this.AboutAppli_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pblogoLOGICIEL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogoQUATEVIA)).EndInit();
            this.ResumeLayout(false);
        }

        #region Fonctions permettant de recuperer les versions et titres
		#region Accesseurs de chaines
		#region Accesseur de chaine
        #region Signatures affichées
        /// <summary>
        /// Each set appends one more line to lbInfos instead of replacing it, so setting the same
        /// property twice adds two lines. Values set after Load are not counted in the row resize.
        /// </summary>
        public string SignatureApplication { set { lbInfos.Text += Environment.NewLine + "Signature application : " + value; } }
        public string SignatureEPop { set { lbInfos.Text += Environment.NewLine + "Signature ePOP : " + value; } }
        public string SignatureFINESS_ref { set { lbInfos.Text += Environment.NewLine + "Signature référentiel FINESS : " + value; } }
        #endregion
        #region Accesseur de chaine pour le titre de l'assemblage
        /// <summary>
        /// Falls back to the assembly file name without extension when the title attribute is
        /// missing or empty.
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                // Récupérer tous les attributs de titre d'assemblage personnalisés
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // Si au moins un attribut de titre existe
                if (attributes.Length > 0)
                {
                    // Sélectionner le premier (il ne peut y en avoir qu'un seul) de l'assemblage
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // Si il n'est pas vide
                    if (titleAttribute.Title != "")
                        // écrire le titre
                        return titleAttribute.Title;
                }
                // Si le titre est vide, écrire le nom sans extension de l'assemblage
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }
        #endregion
        #region Accesseur de chaine pour la version
        public string AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
            }
        }
        #endregion
        #region Accesseur de chaine pour la compagnie
        /// <summary>
        /// Returns an empty string when the assembly carries no company attribute.
        /// </summary>
        public string AssemblyCompany
        {
            get
            {
                // Récupérer tous les attributs de compagnie d'assemblage personnalisés
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                // S'il n'y a pas d'attribut
                if (attributes.Length == 0) return "";
                // sinon, écrire la valeur de l'attribut
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
		#endregion 
		#endregion 
		#endregion 
		#endregion
		private void okButton_Click(object sender, EventArgs e)
        {
            // Closing from the button also returns DialogResult.OK to a ShowDialog caller, since
            // the button sets that result.
            Close();
        }

        /// <summary>
        /// The form must be shown with an owner, for example ShowDialog(owner), because the owner's
        /// icon and back colour are read here.
        /// </summary>
        private void AboutAppli_Load(object sender, EventArgs e)
        {
            //On recupere l'icone du formulaire precedent
            this.Icon = this.Owner.Icon;
            //On recupere la couleur du formulaire precedent
            this.BackColor = this.Owner.BackColor;
            // Resource names are the default namespace plus the file name, so a renamed image or
            // namespace changes the lookup key.
            Assembly MonAssembly = Assembly.GetExecutingAssembly();
            //On recupere le logo du logiciel
            pblogoLOGICIEL.Image = new Bitmap(MonAssembly.GetManifestResourceStream("configuration.Logo_GENRHA.png"));
            pblogoLOGICIEL.SizeMode = PictureBoxSizeMode.StretchImage;

            pbLogoQUATEVIA.Image = new Bitmap(MonAssembly.GetManifestResourceStream("configuration.LOGO_QUATEVIA.png"));
            pbLogoQUATEVIA.SizeMode = PictureBoxSizeMode.StretchImage;

            // Links are added here because each link spans the label's current Text length.
            InitializeMyLinkLabel();
            // La ligne des informations prend la hauteur de son texte, signatures comprises
            int iLigne = lbInfos.GetPreferredSize(new Size(lbInfos.Width, 0)).Height + lbInfos.Margin.Vertical;
            // If, say, iLigne is 116 and row 4 is 75 pixels high, iManque is 41.
            int iManque = iLigne - tableLayoutPanel.GetRowHeights()[4];
            // Row 4 becomes a fixed 116 pixels and the form grows by 41. The percentage rows then
            // keep roughly the space they had instead of shrinking. Nothing changes when the text
            // already fits.
            if (iManque > 0) { tableLayoutPanel.RowStyles[4] = new RowStyle(SizeType.Absolute, iLigne); Height += iManque; }

        }

        private void lkMAJ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Marking the link visited switches it to the visited link colour.
            lkMAJ.Links[lkMAJ.Links.IndexOf(e.Link)].Visited = true;
            // LinkData holds the address stored from settings in InitializeMyLinkLabel.
            Process.Start(e.Link.LinkData.ToString());
        }

        private void lkCompany_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lkCompany.Links[lkCompany.Links.IndexOf(e.Link)].Visited = true;
            Process.Start(e.Link.LinkData.ToString());
        }

        private void lkAGORA_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lkAGORA.Links[lkAGORA.Links.IndexOf(e.Link)].Visited = true;
            Process.Start(e.Link.LinkData.ToString());
        }

        /// <summary>
        /// Each link covers the label text from index 0 to its full length, so a click anywhere on
        /// the text raises LinkClicked with that address.
        /// </summary>
        private void InitializeMyLinkLabel()
        {
            //Parametres issus du fichier de conf
            string strAddresseMAJ = string.Empty;
            string strAddresseQUATEVIA = string.Empty;
            string strAddresseAGORA = string.Empty;
            //LINKLABEL
            try
            {
                //parametres de construction de l'adresse du serveur de mise a jour
                strAddresseMAJ = MGlobal.Default.adresse_info.ToString();
                strAddresseQUATEVIA = MGlobal.Default.adresse_quatevia_PMSI.ToString();
                strAddresseAGORA = MGlobal.Default.adresse_AGORA.ToString();

                // On rend actif le lien vers le site QUATEVIA
                lkCompany.Links.Add(0, lkCompany.Text.Length, strAddresseQUATEVIA);

                //On rend actif le lien vers le serveur de mise a jour
                lkMAJ.Links.Add(0, lkMAJ.Text.Length, strAddresseMAJ);

                lkAGORA.Links.Add(0, lkAGORA.Text.Length, strAddresseAGORA);
            }
            catch (Exception except)
            {
                // Any failure while reading the settings or adding the links is rethrown as
                // OException. It carries the message text and the original exception.
                throw new OException("Erreur lors de la lecture du fichier de conf !" + Environment.NewLine + except.Message, except);
            }
            
        }
    }
}
