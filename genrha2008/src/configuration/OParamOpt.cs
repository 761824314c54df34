/*
 * Options dialog that lets the user pick the working, backup and log-copy folders and edit the
 * e-pmsi client settings. The caller supplies an OConfig through OCnf, and optionally
 * AfficheParamEPop, before the form is shown, because the Load handler reads them to fill the
 * folder boxes and to snapshot their starting values. Each folder, whether browsed or confirmed by
 * Valider, goes through ControlVerificationRepertoire (existence and access rights) and then
 * ChgWarningRep (redirects paths under the application path to AppData). Valider writes the
 * folders back into the shared OConfig and saves the e-pmsi configuration. If any folder differs
 * from the snapshot, it then exits the whole application.
 */
namespace configuration
{
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Quatevia.Commun.ParametrageRepertoire;
using System.Runtime.CompilerServices;

/// <summary>
/// Fenêtre de paramétrage des options : dossiers de travail, de sauvegarde, de copie des logs
/// et configuration e-pmsi.
/// </summary>
public class OParamOpt : System.Windows.Forms.Form
{
    #region Composants
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// One folder dialog shared by the three browse buttons; each handler reads SelectedPath only
    /// after ShowDialog returns OK.
    /// </summary>
    private System.Windows.Forms.FolderBrowserDialog fbdDirCurr;
    private System.Windows.Forms.ToolTip tpDossier;
    private System.Windows.Forms.TabControl tbParamOpt;
    private System.Windows.Forms.TabPage tbParamWKS;
    private System.Windows.Forms.CheckBox cbRepeat;
    private System.Windows.Forms.Button btAnnul;
    private System.Windows.Forms.Button btValid;
    private System.Windows.Forms.Button btDossSauv;
    private System.Windows.Forms.Button btDossTrav;
    private System.Windows.Forms.Label lbDossSauv;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label lbDossTrav;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.TextBox tbDossSauv;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.TextBox textBox8;
    private System.Windows.Forms.TextBox tbDossTrav;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.TextBox textBox10;
    private System.Windows.Forms.TextBox textBox11;
    private System.Windows.Forms.TextBox textBox12;
    private System.Windows.Forms.TextBox textBox13;
    private System.Windows.Forms.TextBox textBox14;
    private System.Windows.Forms.TabPage tbParamePMSI;
    /// <summary>
    /// Embedded e-pmsi configuration control; Load fills it from file and then onto the screen, and
    /// Valider reads it back from the screen and then to file.
    /// </summary>
    private Quatevia.ePOP3.Interface.Client.ConfigurationInterface OCnfEpmsi;
    private System.Windows.Forms.Button btDossLog;
    private System.Windows.Forms.Label lbRapports;
    private System.Windows.Forms.TextBox tbDossLog;
    private System.Windows.Forms.CheckBox cbSaisieDossier;
    #endregion

    #region Champs
    /// <summary>
    /// Value of the AffichParam setting, read once at construction and applied to cbRepeat on Load.
    /// </summary>
    private bool bAffParDemarrage;
    /// <summary>
    /// Folder values captured on Load before any edit; btValid_Click compares the boxes against
    /// them to decide whether to exit the application.
    /// </summary>
    private string _DirApp;
    private string _DirSauv;
    private string _DirLogCopy;
    /// <summary>
    /// Shared configuration supplied through OCnf; Load reads its folders and Valider writes them
    /// back, so it must be set before the form is shown.
    /// </summary>
    private OConfig _OCnf;
    /// <summary>
    /// When true, Load opens the dialog on the e-pmsi tab instead of the folders tab.
    /// </summary>
    private bool _afficheParamEPop;
    #endregion

    #region Constructeur
    public OParamOpt() 
    {
        // Controls must exist before the handlers can run; the setting is read only here, so a
        // later change is seen only by a new instance.
        this.InitializeComponent();
        this.bAffParDemarrage = genrha2008.Properties.Settings.Default.AffichParam;
    }
    #endregion

    #region Composants graphiques
    /// <summary>
    /// Releases the container that owns the tooltip; child controls are disposed by the base form
    /// through its Controls collection.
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
    /// Builds two tabs, with the folder boxes disabled until cbSaisieDossier is checked. Annuler
    /// carries DialogResult.Cancel and has no click handler. The e-pmsi control starts with a null
    /// Configuration.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OParamOpt));
        this.fbdDirCurr = new System.Windows.Forms.FolderBrowserDialog();
        this.tpDossier = new System.Windows.Forms.ToolTip(this.components);
        this.tbParamOpt = new System.Windows.Forms.TabControl();
        this.tbParamWKS = new System.Windows.Forms.TabPage();
        this.btDossLog = new System.Windows.Forms.Button();
        this.lbRapports = new System.Windows.Forms.Label();
        this.tbDossLog = new System.Windows.Forms.TextBox();
        this.btDossSauv = new System.Windows.Forms.Button();
        this.btDossTrav = new System.Windows.Forms.Button();
        this.lbDossSauv = new System.Windows.Forms.Label();
        this.label8 = new System.Windows.Forms.Label();
        this.lbDossTrav = new System.Windows.Forms.Label();
        this.label10 = new System.Windows.Forms.Label();
        this.label11 = new System.Windows.Forms.Label();
        this.tbDossSauv = new System.Windows.Forms.TextBox();
        this.label12 = new System.Windows.Forms.Label();
        this.label13 = new System.Windows.Forms.Label();
        this.textBox8 = new System.Windows.Forms.TextBox();
        this.tbDossTrav = new System.Windows.Forms.TextBox();
        this.label14 = new System.Windows.Forms.Label();
        this.textBox10 = new System.Windows.Forms.TextBox();
        this.textBox11 = new System.Windows.Forms.TextBox();
        this.textBox12 = new System.Windows.Forms.TextBox();
        this.textBox13 = new System.Windows.Forms.TextBox();
        this.textBox14 = new System.Windows.Forms.TextBox();
        this.tbParamePMSI = new System.Windows.Forms.TabPage();
        this.OCnfEpmsi = new Quatevia.ePOP3.Interface.Client.ConfigurationInterface();
        this.cbRepeat = new System.Windows.Forms.CheckBox();
        this.btAnnul = new System.Windows.Forms.Button();
        this.btValid = new System.Windows.Forms.Button();
        this.cbSaisieDossier = new System.Windows.Forms.CheckBox();
        this.tbParamOpt.SuspendLayout();
        this.tbParamWKS.SuspendLayout();
        this.tbParamePMSI.SuspendLayout();
        this.SuspendLayout();
        // 
        // tbParamOpt
        // 
        this.tbParamOpt.Controls.Add(this.tbParamWKS);
        this.tbParamOpt.Controls.Add(this.tbParamePMSI);
        this.tbParamOpt.Location = new System.Drawing.Point(10, 8);
        this.tbParamOpt.Name = "tbParamOpt";
        this.tbParamOpt.SelectedIndex = 0;
        this.tbParamOpt.Size = new System.Drawing.Size(513, 287);
        this.tbParamOpt.TabIndex = 9;
        this.tbParamOpt.Tag = "";
        this.tpDossier.SetToolTip(this.tbParamOpt, "");
        // 
        // tbParamWKS
        // 
        this.tbParamWKS.Controls.Add(this.cbSaisieDossier);
        this.tbParamWKS.Controls.Add(this.btDossLog);
        this.tbParamWKS.Controls.Add(this.lbRapports);
        this.tbParamWKS.Controls.Add(this.tbDossLog);
        this.tbParamWKS.Controls.Add(this.btDossSauv);
        this.tbParamWKS.Controls.Add(this.btDossTrav);
        this.tbParamWKS.Controls.Add(this.lbDossSauv);
        this.tbParamWKS.Controls.Add(this.label8);
        this.tbParamWKS.Controls.Add(this.lbDossTrav);
        this.tbParamWKS.Controls.Add(this.label10);
        this.tbParamWKS.Controls.Add(this.label11);
        this.tbParamWKS.Controls.Add(this.tbDossSauv);
        this.tbParamWKS.Controls.Add(this.label12);
        this.tbParamWKS.Controls.Add(this.label13);
        this.tbParamWKS.Controls.Add(this.textBox8);
        this.tbParamWKS.Controls.Add(this.tbDossTrav);
        this.tbParamWKS.Controls.Add(this.label14);
        this.tbParamWKS.Controls.Add(this.textBox10);
        this.tbParamWKS.Controls.Add(this.textBox11);
        this.tbParamWKS.Controls.Add(this.textBox12);
        this.tbParamWKS.Controls.Add(this.textBox13);
        this.tbParamWKS.Controls.Add(this.textBox14);
        this.tbParamWKS.Location = new System.Drawing.Point(4, 22);
        this.tbParamWKS.Name = "tbParamWKS";
        this.tbParamWKS.Padding = new System.Windows.Forms.Padding(3);
        this.tbParamWKS.Size = new System.Drawing.Size(505, 261);
        this.tbParamWKS.TabIndex = 0;
        this.tbParamWKS.Text = "";
        this.tbParamWKS.UseVisualStyleBackColor = true;
        // 
        // btDossLog
        // 
        this.btDossLog.Image = ((System.Drawing.Image)(resources.GetObject("btDossLog.Image")));
        this.btDossLog.Location = new System.Drawing.Point(469, 194);
        this.btDossLog.Name = "btDossLog";
        this.btDossLog.Size = new System.Drawing.Size(27, 23);
        this.btDossLog.TabIndex = 33;
        this.btDossLog.UseVisualStyleBackColor = true;
        this.btDossLog.Click += new System.EventHandler(this.btDossLog_Click);
        // 
        // lbRapports
        // 
        this.lbRapports.AutoSize = true;
        this.lbRapports.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
        this.lbRapports.Location = new System.Drawing.Point(9, 172);
        this.lbRapports.Name = "lbRapports";
        this.lbRapports.Size = new System.Drawing.Size(210, 20);
        this.lbRapports.TabIndex = 32;
        this.lbRapports.Text = "";
        // 
        // tbDossLog
        // 
        this.tbDossLog.Enabled = false;
        this.tbDossLog.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tbDossLog.Location = new System.Drawing.Point(12, 197);
        this.tbDossLog.Name = "tbDossLog";
        this.tbDossLog.Size = new System.Drawing.Size(447, 22);
        this.tbDossLog.TabIndex = 31;
        // 
        // btDossSauv
        // 
        this.btDossSauv.Image = ((System.Drawing.Image)(resources.GetObject("btDossSauv.Image")));
        this.btDossSauv.Location = new System.Drawing.Point(469, 138);
        this.btDossSauv.Name = "btDossSauv";
        this.btDossSauv.Size = new System.Drawing.Size(27, 23);
        this.btDossSauv.TabIndex = 30;
        this.btDossSauv.UseVisualStyleBackColor = true;
        this.btDossSauv.Click += new System.EventHandler(this.btDossSauv_Click);
        // 
        // btDossTrav
        // 
        this.btDossTrav.Image = ((System.Drawing.Image)(resources.GetObject("btDossTrav.Image")));
        this.btDossTrav.Location = new System.Drawing.Point(470, 85);
        this.btDossTrav.Name = "btDossTrav";
        this.btDossTrav.Size = new System.Drawing.Size(27, 23);
        this.btDossTrav.TabIndex = 26;
        this.btDossTrav.UseVisualStyleBackColor = true;
        this.btDossTrav.Click += new System.EventHandler(this.btDossTrav_Click);
        // 
        // lbDossSauv
        // 
        this.lbDossSauv.AutoSize = true;
        this.lbDossSauv.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
        this.lbDossSauv.Location = new System.Drawing.Point(9, 116);
        this.lbDossSauv.Name = "lbDossSauv";
        this.lbDossSauv.Size = new System.Drawing.Size(227, 20);
        this.lbDossSauv.TabIndex = 22;
        this.lbDossSauv.Text = "";
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
        this.label8.Location = new System.Drawing.Point(9, 116);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(227, 20);
        this.label8.TabIndex = 21;
        this.label8.Text = "";
        // 
        // lbDossTrav
        // 
        this.lbDossTrav.AutoSize = true;
        this.lbDossTrav.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
        this.lbDossTrav.Location = new System.Drawing.Point(9, 65);
        this.lbDossTrav.Name = "lbDossTrav";
        this.lbDossTrav.Size = new System.Drawing.Size(187, 20);
        this.lbDossTrav.TabIndex = 18;
        this.lbDossTrav.Text = "";
        // 
        // label10
        // 
        this.label10.AutoSize = true;
        this.label10.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
        this.label10.Location = new System.Drawing.Point(9, 116);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(227, 20);
        this.label10.TabIndex = 23;
        this.label10.Text = "";
        // 
        // label11
        // 
        this.label11.AutoSize = true;
        this.label11.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
        this.label11.Location = new System.Drawing.Point(9, 65);
        this.label11.Name = "label11";
        this.label11.Size = new System.Drawing.Size(187, 20);
        this.label11.TabIndex = 17;
        this.label11.Text = "";
        // 
        // tbDossSauv
        // 
        this.tbDossSauv.Enabled = false;
        this.tbDossSauv.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tbDossSauv.Location = new System.Drawing.Point(12, 141);
        this.tbDossSauv.Name = "tbDossSauv";
        this.tbDossSauv.Size = new System.Drawing.Size(447, 22);
        this.tbDossSauv.TabIndex = 13;
        // 
        // label12
        // 
        this.label12.AutoSize = true;
        this.label12.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
        this.label12.Location = new System.Drawing.Point(9, 116);
        this.label12.Name = "label12";
        this.label12.Size = new System.Drawing.Size(227, 20);
        this.label12.TabIndex = 24;
        this.label12.Text = "";
        // 
        // label13
        // 
        this.label13.AutoSize = true;
        this.label13.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
        this.label13.Location = new System.Drawing.Point(9, 65);
        this.label13.Name = "label13";
        this.label13.Size = new System.Drawing.Size(187, 20);
        this.label13.TabIndex = 20;
        this.label13.Text = "";
        // 
        // textBox8
        // 
        this.textBox8.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBox8.Location = new System.Drawing.Point(12, 141);
        this.textBox8.Name = "textBox8";
        this.textBox8.Size = new System.Drawing.Size(447, 22);
        this.textBox8.TabIndex = 14;
        // 
        // tbDossTrav
        // 
        this.tbDossTrav.Enabled = false;
        this.tbDossTrav.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tbDossTrav.Location = new System.Drawing.Point(12, 88);
        this.tbDossTrav.Name = "tbDossTrav";
        this.tbDossTrav.Size = new System.Drawing.Size(447, 22);
        this.tbDossTrav.TabIndex = 10;
        // 
        // label14
        // 
        this.label14.AutoSize = true;
        this.label14.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
        this.label14.Location = new System.Drawing.Point(9, 65);
        this.label14.Name = "label14";
        this.label14.Size = new System.Drawing.Size(187, 20);
        this.label14.TabIndex = 19;
        this.label14.Text = "";
        // 
        // textBox10
        // 
        this.textBox10.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBox10.Location = new System.Drawing.Point(12, 141);
        this.textBox10.Name = "textBox10";
        this.textBox10.Size = new System.Drawing.Size(447, 22);
        this.textBox10.TabIndex = 15;
        // 
        // textBox11
        // 
        this.textBox11.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBox11.Location = new System.Drawing.Point(12, 88);
        this.textBox11.Name = "textBox11";
        this.textBox11.Size = new System.Drawing.Size(447, 22);
        this.textBox11.TabIndex = 9;
        // 
        // textBox12
        // 
        this.textBox12.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBox12.Location = new System.Drawing.Point(12, 88);
        this.textBox12.Name = "textBox12";
        this.textBox12.Size = new System.Drawing.Size(447, 22);
        this.textBox12.TabIndex = 11;
        // 
        // textBox13
        // 
        this.textBox13.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBox13.Location = new System.Drawing.Point(12, 141);
        this.textBox13.Name = "textBox13";
        this.textBox13.Size = new System.Drawing.Size(447, 22);
        this.textBox13.TabIndex = 16;
        // 
        // textBox14
        // 
        this.textBox14.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBox14.Location = new System.Drawing.Point(12, 88);
        this.textBox14.Name = "textBox14";
        this.textBox14.Size = new System.Drawing.Size(447, 22);
        this.textBox14.TabIndex = 12;
        // 
        // tbParamePMSI
        // 
        this.tbParamePMSI.Controls.Add(this.OCnfEpmsi);
        this.tbParamePMSI.Location = new System.Drawing.Point(4, 22);
        this.tbParamePMSI.Name = "tbParamePMSI";
        this.tbParamePMSI.Padding = new System.Windows.Forms.Padding(3);
        this.tbParamePMSI.Size = new System.Drawing.Size(505, 261);
        this.tbParamePMSI.TabIndex = 1;
        this.tbParamePMSI.Text = "";
        this.tbParamePMSI.UseVisualStyleBackColor = true;
        // 
        // OCnfEpmsi
        // 
        this.OCnfEpmsi.BackColor = System.Drawing.Color.Transparent;
        this.OCnfEpmsi.Configuration = null;
        this.OCnfEpmsi.Location = new System.Drawing.Point(71, 12);
        this.OCnfEpmsi.Name = "OCnfEpmsi";
        this.OCnfEpmsi.Size = new System.Drawing.Size(401, 237);
        this.OCnfEpmsi.TabIndex = 0;
        // 
        // cbRepeat
        // 
        this.cbRepeat.AutoSize = true;
        this.cbRepeat.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
        this.cbRepeat.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbRepeat.Location = new System.Drawing.Point(26, 309);
        this.cbRepeat.Name = "cbRepeat";
        this.cbRepeat.Size = new System.Drawing.Size(207, 20);
        this.cbRepeat.TabIndex = 41;
        this.cbRepeat.Text = "";
        this.cbRepeat.UseVisualStyleBackColor = true;
        this.cbRepeat.CheckedChanged += new System.EventHandler(this.cbRepeat_CheckedChanged);
        // 
        // btAnnul
        // 
        this.btAnnul.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btAnnul.Font = new System.Drawing.Font(this.Font.FontFamily, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btAnnul.Location = new System.Drawing.Point(331, 305);
        this.btAnnul.Name = "btAnnul";
        this.btAnnul.Size = new System.Drawing.Size(75, 31);
        this.btAnnul.TabIndex = 37;
        this.btAnnul.Text = "";
        this.btAnnul.UseVisualStyleBackColor = true;
        // 
        // btValid
        // 
        this.btValid.Font = new System.Drawing.Font(this.Font.FontFamily, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btValid.Location = new System.Drawing.Point(446, 305);
        this.btValid.Name = "btValid";
        this.btValid.Size = new System.Drawing.Size(75, 31);
        this.btValid.TabIndex = 33;
        this.btValid.Text = "";
        this.btValid.UseVisualStyleBackColor = true;
        this.btValid.Click += new System.EventHandler(this.btValid_Click);
        // 
        // cbSaisieDossier
        // 
        this.cbSaisieDossier.AutoSize = true;
        this.cbSaisieDossier.Location = new System.Drawing.Point(12, 238);
        this.cbSaisieDossier.Name = "cbSaisieDossier";
        this.cbSaisieDossier.Size = new System.Drawing.Size(176, 17);
        this.cbSaisieDossier.TabIndex = 34;
        this.cbSaisieDossier.Text = "";
        this.cbSaisieDossier.UseVisualStyleBackColor = true;
        this.cbSaisieDossier.CheckedChanged += new System.EventHandler(this.cbSaisieDossier_CheckedChanged);
        // 
        // OParamOpt
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(535, 348);
        this.Controls.Add(this.cbRepeat);
        this.Controls.Add(this.tbParamOpt);
        this.Controls.Add(this.btAnnul);
        this.Controls.Add(this.btValid);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "OParamOpt";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "";
        this.Load += new System.EventHandler(this.OParamOpt_Load);
        this.tbParamOpt.ResumeLayout(false);
        this.tbParamWKS.ResumeLayout(false);
        this.tbParamWKS.PerformLayout();
        this.tbParamePMSI.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    #region Ecouteurs

    private void OParamOpt_Load(object sender, System.EventArgs e)
    {
        // Any failure here, including a missing Owner or OConfig, is rethrown as OException
        // carrying the original message and the original's inner exception.
        try 
        {
            // j'affiche l'icône identique à son propriétaire et aussi la couleur
            this.Icon = this.Owner.Icon;
            // récupération de la couleur du OWNER et application de la même couleur au formulaire
            this.BackColor = this.Owner.BackColor;


            //Dossier de travail
            tbDossTrav.Text = this._OCnf.sDirApp;
            tbDossSauv.Text = this._OCnf.sDirSauv;
            tbDossLog.Text = this._OCnf.sDirLogCopy;
            // Sous Mono, les zones textBox8 à textBox14 ajoutées après les recouvrent : on rétablit l'ordre du concepteur
            tbDossTrav.BringToFront(); tbDossSauv.BringToFront();
            
            // Snapshot taken before ChgWarningRep runs below, so a path redirected on load already
            // counts as a change when Valider is pressed, which leads to the application exit.
            this._DirApp = tbDossTrav.Text;
            this._DirSauv = tbDossSauv.Text;
            this._DirLogCopy = tbDossLog.Text;


            // When the setting is true, this assignment raises cbRepeat_CheckedChanged, which
            // writes and saves the same value again.
            cbRepeat.Checked = this.bAffParDemarrage;

            // Tooltips mirror each box's full text; every handler that changes a box refreshes its
            // tooltip as well.
            this.tpDossier.SetToolTip(this.tbDossSauv, this.tbDossSauv.Text);
            this.tpDossier.SetToolTip(this.tbDossTrav, this.tbDossTrav.Text);
            this.tpDossier.SetToolTip(this.tbDossLog, this.tbDossLog.Text);

            if (_afficheParamEPop)
            {
                //On sélectionne l'onglet de la configuration d'e-pmsi
                this.tbParamOpt.SelectedTab = tbParamePMSI;
            }
            // Configuration starts null from InitializeComponent, so the first Load gives the
            // control an empty EPOPClientConfiguration before reading the file into it and pushing
            // it onto the screen.
            if (this.OCnfEpmsi.Configuration == null)
            {
                //Initialisation de la configuration
                this.OCnfEpmsi.Configuration = new Quatevia.ePOP3.EPOPClientConfiguration();
            }
            //Récupération de la configuration d'epmsi
            this.OCnfEpmsi.ConfigurationFromFile();
            //Transfert de la configuration sur les contrôles
            this.OCnfEpmsi.ConfigurationToScreen();

            // Only the backup folder gets a subfolder on redirection. With sPathApp C:\Program
            // Files\App, a working folder C:\Program Files\App\Work becomes the AppData path plus
            // company and application names, with nothing appended. Each redirected folder shows
            // its own warning.
            ChgWarningRep(tbDossTrav.Text, tbDossTrav, string.Empty);
            ChgWarningRep(tbDossSauv.Text, tbDossSauv, "\\Reception\\Sauvegarde");
            ChgWarningRep(tbDossLog.Text, tbDossLog, string.Empty);

        }
        catch (Exception excp)
        {
            throw new commun.OException("Problème lors du chargement de l'application." + System.Environment.NewLine + excp.Message, excp.InnerException);
        }
    }
    private void btDossTrav_Click(object sender, System.EventArgs e)
    {
        //Bouton browse Dossier Travail
        try
        {
            // Cancelling the dialog changes nothing, but the tooltip is still refreshed below.
            if (this.fbdDirCurr.ShowDialog() == DialogResult.OK)
            {
                // The check runs before the assignment, so a missing or inaccessible folder throws
                // into the catch and the box keeps its previous value.
                ControlVerificationRepertoire(this.fbdDirCurr.SelectedPath, "Dossier de travail");
                this.tbDossTrav.Text = this.fbdDirCurr.SelectedPath;
                // May replace the path just chosen if it lies under the application path.
                ChgWarningRep(tbDossTrav.Text, tbDossTrav, string.Empty);
            }
            this.tpDossier.SetToolTip(this.tbDossTrav, this.tbDossTrav.Text);
        }
        catch (Exception excp)
        {
            MessageBox.Show(excp.Message, "Paramétrage option : Dossier de travail",MessageBoxButtons.OK,MessageBoxIcon.Error);
        }
    }
    private void btDossSauv_Click(object sender, System.EventArgs e)
    {
        //Bouton browse Dossier sauvegarde des fichiers traités
        try
        {
            if (this.fbdDirCurr.ShowDialog() == DialogResult.OK)
            {
                // Same order as the working folder: verify, assign, then possibly redirect to
                // AppData with \Reception\Sauvegarde appended.
                ControlVerificationRepertoire(this.fbdDirCurr.SelectedPath, "Dossier sauvegarde des fichiers traités");
                this.tbDossSauv.Text = this.fbdDirCurr.SelectedPath;
                ChgWarningRep(tbDossSauv.Text,tbDossSauv,"\\Reception\\Sauvegarde");
            }
            this.tpDossier.SetToolTip(this.tbDossSauv, this.tbDossSauv.Text);
        }
        catch (Exception excp)
        {
            MessageBox.Show(excp.Message, "Paramétrage option : Dossier de sauvegarde des fichiers traités", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
    private void btValid_Click(object sender, System.EventArgs e)
    {
        //Bouton Valider
        this.Cursor = Cursors.AppStarting;
        // Set when any folder box differs from the values snapshotted on Load.
        bool bDossiersModifies = false;

        try
        {
            // All three folders are checked in order, including text typed by hand while
            // cbSaisieDossier is on; the first failure skips the rest.
            try
            {
                ControlVerificationRepertoire(this.tbDossTrav.Text, "Dossier de travail");
                // Typed text never went through the browse handlers, so redirection is applied
                // here too, before the box is copied into the configuration.
                ChgWarningRep(tbDossTrav.Text, tbDossTrav, string.Empty);
                this.tpDossier.SetToolTip(this.tbDossTrav, this.tbDossTrav.Text);
            
                ControlVerificationRepertoire(this.tbDossSauv.Text, "Dossier sauvegarde des fichiers traités");
                ChgWarningRep(tbDossSauv.Text, tbDossSauv, "\\Reception\\Sauvegarde");
                this.tpDossier.SetToolTip(this.tbDossSauv, this.tbDossSauv.Text);

                ControlVerificationRepertoire(this.tbDossLog.Text, "Dossier de copie des fichiers du log");
                ChgWarningRep(tbDossLog.Text, tbDossLog, string.Empty);
                this.tpDossier.SetToolTip(this.tbDossLog, this.tbDossLog.Text);
            }
        
            catch (Exception excp)
            {
                // Returning here leaves the form open and writes nothing to the configuration or
                // to the e-pmsi file.
                MessageBox.Show(excp.Message, "Paramétrage option : Dossier de travail", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Cursor = Cursors.Default;
                return;
            }
  
            // The configuration is updated before the e-pmsi save, so if that save throws, the new
            // folders stay in _OCnf while the form remains open.
            this._OCnf.sDirApp = this.tbDossTrav.Text;
            this._OCnf.sDirSauv = this.tbDossSauv.Text;
            this._OCnf.sDirLogCopy = this.tbDossLog.Text;

            this.Cursor = Cursors.Default;

            // Ordinal string comparison: with a snapshot of D:\Work and a box now holding
            // D:\Work2, the flag becomes true; a change of letter case alone also counts.
            if (this._DirApp != this.tbDossTrav.Text 
                || this._DirSauv != this.tbDossSauv.Text
                || this._DirLogCopy != this.tbDossLog.Text)
            {
                bDossiersModifies = true;
            }
        
            //Récupération des valeurs saisie
            this.OCnfEpmsi.ConfigurationFromScreen();
            //Sauver la configuration e-pmsi
            this.OCnfEpmsi.ConfigurationToFile();


            // A folder change shows a message and then calls Application.Exit, which closes every
            // form of the application; Close below runs in either case.
            if (bDossiersModifies)
            { 
                MessageBox.Show("Pour Prendre en compte les changements veuillez", "Paramétrage option", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Application.Exit();
            }
            this.Close();
        }
        catch (Exception excp)
        {
            // Restores the cursor, then reports the error; the form stays open.
            this.Cursor = Cursors.Default;
            new commun.OException("" + System.Environment.NewLine + excp.Message, excp.InnerException);
            MessageBox.Show(excp.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
    private void cbRepeat_CheckedChanged(object sender, System.EventArgs e)
    {
        //Affichage des paramètres au démarrage du source
        try
        {
            // The setting is saved on each toggle, so Annuler does not undo it.
            genrha2008.Properties.Settings.Default.AffichParam = this.cbRepeat.Checked;
            genrha2008.Properties.Settings.Default.Save();
        }
        catch (Exception excp)
        {
            throw new commun.OException("Problème lors du chargement de l'application." + System.Environment.NewLine + excp.Message, excp.InnerException);
        }
    }
    #endregion
    #region Fonctions
    /// <summary>
    /// Contrôle qu'un répertoire existe et que l'utilisateur a les droits nécessaires dessus.
    /// </summary>
    /// <param name="strNomRepertoire">Nom du répertoire à contrôler</param>
    /// <param name="strLibelleRepertoire">Libellé du répertoire utilisé dans les messages</param>
    private void ControlVerificationRepertoire(string strNomRepertoire, string strLibelleRepertoire)
    {
        //Controle sur un répertoire
        //Contrôle si le répertoire existe
        //Si oui on exécute le contrôle des autorisations
        try
        {
            // Directory.Exists also returns false for a null or empty path, so a blank box fails
            // with the labelled message.
            if (Directory.Exists(strNomRepertoire))
            {
                // The rights check runs only for a folder that exists.
                if (Quatevia.Commun.ParametrageRepertoire.ParamRepertoire.VerifAuthorisationRep(strNomRepertoire) == false)
                {
                    throw new commun.OException("Modification : création imposssible : vous n'avez pas les droits nécessaires.");
                }

            }
            else
            {
                throw new commun.OException(strLibelleRepertoire + " : répertoire inexistant : " + strNomRepertoire + "\nVeuillez en indiquer un valide...");
            }

        }
        catch (Exception excp)
        {
            // Every failure leaves as a plain Exception carrying only the message and the
            // original's inner exception; callers display that message.
            throw new System.Exception(excp.Message, excp.InnerException);
        }
    }
    /// <summary>
    /// Remplace le nom de répertoire d'un textbox par un répertoire sous les données d'application
    /// si le répertoire choisi se trouve sous le chemin de l'application, et avertit l'utilisateur.
    /// </summary>
    /// <param name="strNomRepertoire">Nom du répertoire à contrôler</param>
    /// <param name="tbWarning">Textbox dont le texte est remplacé</param>
    /// <param name="strSousDossier">Sous-dossier ajouté au répertoire de remplacement</param>
    private void ChgWarningRep(string strNomRepertoire, System.Windows.Forms.TextBox tbWarning, string strSousDossier)
    {
        // Only OException is caught and rethrown; other exceptions, such as one from a null
        // strNomRepertoire, pass through unchanged.
        try
        {
            // Case-sensitive prefix test on the raw text against the application path; a path
            // outside it is left as it is and no message is shown.
            if (strNomRepertoire.StartsWith(this._OCnf.sPathApp))
            {
                    // The replacement is the user's application data folder, then the company and
                    // application names in upper case, then strSousDossier. For example, with
                    // strSousDossier "\\Reception\\Sauvegarde" the result ends in
                    // "\\<COMPANY>\\<APPLI>\\Reception\\Sauvegarde". The chosen folder is
                    // discarded, not moved under it.
                    tbWarning.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) +
                        "\\" + this._OCnf.sNomCompany.ToUpper() + "\\" + this._OCnf.sAppli.ToUpper() + strSousDossier;
                    // The warning follows the replacement, so the box already shows the AppData
                    // path while the user reads it.
                    System.Windows.Forms.MessageBox.Show("Le nom de répertoire ne doit pas commencer par (C:\\Windows ou C:\\Program files)\n" +
                                                                                    "Il doit être sous le dossier AppData"
                                                                                     , "Paramétrage option", System.Windows.Forms.MessageBoxButtons.OK,
                                                                                     System.Windows.Forms.MessageBoxIcon.Warning);
            }
            }
        catch (commun.OException oexcep)
        {
            throw oexcep;
        }
   }
    /// <summary>
    /// Evènement sur le Button btDossLog.
    /// Lancement browse répertoire de copie fichiers logs
    /// </summary>
    /// <param name="sender">Le sender</param>
    /// <param name="e">evènement EventArgs</param>
    private void btDossLog_Click(object sender, System.EventArgs e)
    {
        try
        {
            if (this.fbdDirCurr.ShowDialog() == DialogResult.OK)
            {
                // Verified before assignment, as in the other browse handlers; redirection appends
                // no subfolder for the log folder.
                ControlVerificationRepertoire(this.fbdDirCurr.SelectedPath, "Dossier sauvegarde des fichiers traités");
                this.tbDossLog.Text = this.fbdDirCurr.SelectedPath;
                ChgWarningRep(tbDossLog.Text, tbDossLog, string.Empty);
            }
            this.tpDossier.SetToolTip(this.tbDossLog, this.tbDossLog.Text);
        }
        catch (Exception excp)
        {
            MessageBox.Show(excp.Message, "Paramétrage : Dossier de copie fichiers logs", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
    /// <summary>
    /// Evènement sur le Checkbox cbSaisieDossier.
    /// sélection une saise dossiers manuelle
    /// </summary>
    /// <param name="sender">Le sender</param>
    /// <param name="e">evènement EventArgs</param>
    private void cbSaisieDossier_CheckedChanged(object sender, System.EventArgs e)
    {
        // Checked lets the user type the three paths; unchecked leaves them changeable only
        // through the browse buttons. Typed text is verified only when Valider is pressed.
        if (this.cbSaisieDossier.Checked)
        {
            this.tbDossLog.Enabled = true;
            this.tbDossSauv.Enabled = true;
            this.tbDossTrav.Enabled = true;
        }
        else
        {
            this.tbDossLog.Enabled = false;
            this.tbDossSauv.Enabled = false;
            this.tbDossTrav.Enabled = false;
       }
    }

    #endregion

    #region Attributs
    /// <summary>
    /// Write-only; must be set before the form loads, since Load and Valider both dereference it.
    /// </summary>
    public OConfig OCnf
    {
        set
        {
            this._OCnf = value;
        }
    }

    /// <summary>
    /// Write-only; read only in Load, to choose the starting tab.
    /// </summary>
    public bool AfficheParamEPop
    {
        set
        {
            this._afficheParamEPop = value;
        }
    }
    #endregion
}

}
