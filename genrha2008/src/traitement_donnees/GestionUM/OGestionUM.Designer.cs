namespace traitement_donnees.GestionUM
{
    partial class OGestionUM
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Libération des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose (bool disposing)
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OGestionUM));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lbUM = new System.Windows.Forms.Label();
            this.dgvGestionUM = new System.Windows.Forms.DataGridView();
            this.btAnnuler = new System.Windows.Forms.Button();
            this.btValider = new System.Windows.Forms.Button();
            this.cbUM = new System.Windows.Forms.ComboBox();
            this.cbCopieUM = new System.Windows.Forms.CheckBox();
            this.sfdUMCopie = new System.Windows.Forms.SaveFileDialog();
            this.ttGestionUM = new System.Windows.Forms.ToolTip(this.components);
            this.lstFinesAutor = new System.Windows.Forms.Label();
            this.cbLstFinessAutor = new System.Windows.Forms.ComboBox();
            this.lAide = new System.Windows.Forms.Label();
            this.CodeUM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Annee = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TypHospit = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.FinessGeo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Autorisations = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGestionUM)).BeginInit();
            this.SuspendLayout();
            // 
            // lbUM
            // 
            this.lbUM.AutoSize = true;
            this.lbUM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbUM.Location = new System.Drawing.Point(12, 23);
            this.lbUM.Name = "lbUM";
            this.lbUM.Size = new System.Drawing.Size(196, 16);
            this.lbUM.TabIndex = 1;
            this.lbUM.Text = "Liste des UM à paramétrer :";
            // 
            // dgvGestionUM
            // 
            this.dgvGestionUM.AllowUserToAddRows = false;
            this.dgvGestionUM.AllowUserToDeleteRows = false;
            this.dgvGestionUM.AllowUserToResizeColumns = false;
            this.dgvGestionUM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGestionUM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CodeUM,
            this.Annee,
            this.TypHospit,
            this.FinessGeo,
            this.Autorisations});
            this.dgvGestionUM.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvGestionUM.Location = new System.Drawing.Point(12, 66);
            this.dgvGestionUM.MultiSelect = false;
            this.dgvGestionUM.Name = "dgvGestionUM";
            this.dgvGestionUM.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvGestionUM.Size = new System.Drawing.Size(745, 299);
            this.dgvGestionUM.TabIndex = 6;
            this.dgvGestionUM.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvGestionUM_CellValidating);
            // 
            // btAnnuler
            // 
            this.btAnnuler.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btAnnuler.Location = new System.Drawing.Point(15, 394);
            this.btAnnuler.Name = "btAnnuler";
            this.btAnnuler.Size = new System.Drawing.Size(107, 23);
            this.btAnnuler.TabIndex = 7;
            this.btAnnuler.Text = "Annuler";
            this.btAnnuler.UseVisualStyleBackColor = true;
            this.btAnnuler.Click += new System.EventHandler(this.btAnnuler_Click);
            // 
            // btValider
            // 
            this.btValider.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btValider.Location = new System.Drawing.Point(577, 392);
            this.btValider.Name = "btValider";
            this.btValider.Size = new System.Drawing.Size(180, 23);
            this.btValider.TabIndex = 8;
            this.btValider.Text = "Valider";
            this.btValider.UseVisualStyleBackColor = true;
            this.btValider.Click += new System.EventHandler(this.btValider_Click);
            // 
            // cbUM
            // 
            this.cbUM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbUM.FormattingEnabled = true;
            this.cbUM.Location = new System.Drawing.Point(214, 20);
            this.cbUM.Name = "cbUM";
            this.cbUM.Size = new System.Drawing.Size(75, 23);
            this.cbUM.TabIndex = 9;
            this.cbUM.SelectedIndexChanged += new System.EventHandler(this.cbUM_SelectedIndexChanged);
            // 
            // cbCopieUM
            // 
            this.cbCopieUM.AutoSize = true;
            this.cbCopieUM.Checked = true;
            this.cbCopieUM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCopieUM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCopieUM.Location = new System.Drawing.Point(577, 367);
            this.cbCopieUM.Name = "cbCopieUM";
            this.cbCopieUM.Size = new System.Drawing.Size(180, 19);
            this.cbCopieUM.TabIndex = 10;
            this.cbCopieUM.Text = "Copie des Unités Médicales";
            this.cbCopieUM.UseVisualStyleBackColor = true;
            // 
            // sfdUMCopie
            // 
            this.sfdUMCopie.DefaultExt = "*.csv";
            this.sfdUMCopie.FileName = "*.csv";
            // 
            // lstFinesAutor
            // 
            this.lstFinesAutor.AutoSize = true;
            this.lstFinesAutor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstFinesAutor.Location = new System.Drawing.Point(386, 7);
            this.lstFinesAutor.Name = "lstFinesAutor";
            this.lstFinesAutor.Size = new System.Drawing.Size(158, 15);
            this.lstFinesAutor.TabIndex = 11;
            this.lstFinesAutor.Text = "FINESS géo. ressources :";
            // 
            // cbLstFinessAutor
            // 
            this.cbLstFinessAutor.FormattingEnabled = true;
            this.cbLstFinessAutor.Location = new System.Drawing.Point(389, 26);
            this.cbLstFinessAutor.Name = "cbLstFinessAutor";
            this.cbLstFinessAutor.Size = new System.Drawing.Size(368, 21);
            this.cbLstFinessAutor.TabIndex = 12;
            // 
            // lAide
            // 
            this.lAide.Image = ((System.Drawing.Image)(resources.GetObject("lAide.Image")));
            this.lAide.Location = new System.Drawing.Point(557, 7);
            this.lAide.Name = "lAide";
            this.lAide.Size = new System.Drawing.Size(21, 19);
            this.lAide.TabIndex = 13;
            this.lAide.MouseEnter += new System.EventHandler(this.lAide_MouseEnter);
            // 
            // CodeUM
            // 
            this.CodeUM.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CodeUM.DefaultCellStyle = dataGridViewCellStyle1;
            this.CodeUM.HeaderText = "UM";
            this.CodeUM.Name = "CodeUM";
            this.CodeUM.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.CodeUM.Width = 49;
            // 
            // Annee
            // 
            this.Annee.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Annee.HeaderText = "Année";
            this.Annee.Name = "Annee";
            this.Annee.ReadOnly = true;
            // 
            // TypHospit
            // 
            this.TypHospit.HeaderText = "Type Hospit.";
            this.TypHospit.Items.AddRange(new object[] {
            "Temps complet",
            "Temps partiel",
            "Non spécifié"});
            this.TypHospit.Name = "TypHospit";
            this.TypHospit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.TypHospit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // FinessGeo
            // 
            this.FinessGeo.HeaderText = "Finess géo.";
            this.FinessGeo.Name = "FinessGeo";
            // 
            // Autorisations
            // 
            this.Autorisations.AutoComplete = false;
            this.Autorisations.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Autorisations.DefaultCellStyle = dataGridViewCellStyle2;
            this.Autorisations.HeaderText = "Autorisations";
            this.Autorisations.Name = "Autorisations";
            this.Autorisations.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // OGestionUM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(769, 427);
            this.Controls.Add(this.lAide);
            this.Controls.Add(this.cbLstFinessAutor);
            this.Controls.Add(this.lstFinesAutor);
            this.Controls.Add(this.cbCopieUM);
            this.Controls.Add(this.cbUM);
            this.Controls.Add(this.btValider);
            this.Controls.Add(this.btAnnuler);
            this.Controls.Add(this.dgvGestionUM);
            this.Controls.Add(this.lbUM);
            this.Name = "OGestionUM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gestion des UM";
            this.Load += new System.EventHandler(this.OGestionUM_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGestionUM)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label lbUM;
        private System.Windows.Forms.DataGridView dgvGestionUM;
        private System.Windows.Forms.Button btAnnuler;
        private System.Windows.Forms.Button btValider;
        private System.Windows.Forms.ComboBox cbUM;
        private System.Windows.Forms.CheckBox cbCopieUM;
        private System.Windows.Forms.SaveFileDialog sfdUMCopie;
        private System.Windows.Forms.ToolTip ttGestionUM;
        private System.Windows.Forms.Label lstFinesAutor;
        private System.Windows.Forms.ComboBox cbLstFinessAutor;
        private System.Windows.Forms.Label lAide;
        private System.Windows.Forms.DataGridViewTextBoxColumn CodeUM;
        private System.Windows.Forms.DataGridViewTextBoxColumn Annee;
        private System.Windows.Forms.DataGridViewComboBoxColumn TypHospit;
        private System.Windows.Forms.DataGridViewComboBoxColumn FinessGeo;
        private System.Windows.Forms.DataGridViewComboBoxColumn Autorisations;
    }
}
