namespace traitement.rapport
{
	partial class OFrmLog
	{
		private System.ComponentModel.IContainer components = null;

		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OFrmLog));
			this.rtbLog = new System.Windows.Forms.RichTextBox();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btPrint = new System.Windows.Forms.ToolStripButton();
			this.btSave = new System.Windows.Forms.ToolStripButton();
			this.btPagePrec = new System.Windows.Forms.ToolStripButton();
			this.btPageSuiv = new System.Windows.Forms.ToolStripButton();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// rtbLog
			// 
			this.rtbLog.ReadOnly = true;
			this.rtbLog.BackColor = System.Drawing.SystemColors.Window;
			this.rtbLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			            | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbLog.Location = new System.Drawing.Point(0, 28);
			this.rtbLog.MinimumSize = new System.Drawing.Size(20, 20);
			this.rtbLog.Name = "rtbLog";
			this.rtbLog.Size = new System.Drawing.Size(738, 334);
			this.rtbLog.TabIndex = 0;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btPrint,
            this.btSave,
            this.btPagePrec,
            this.btPageSuiv});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(738, 25);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btPrint
			// 
			this.btPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btPrint.Image = ((System.Drawing.Image)(resources.GetObject("btPrint.Image")));
			this.btPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btPrint.Name = "btPrint";
			this.btPrint.Size = new System.Drawing.Size(23, 22);
			this.btPrint.Text = "Imprimer";
			this.btPrint.Click += new System.EventHandler(this.btPrint_Click);
			// 
			// btSave
			// 
			this.btSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btSave.Image = ((System.Drawing.Image)(resources.GetObject("btSave.Image")));
			this.btSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btSave.Name = "btSave";
			this.btSave.Size = new System.Drawing.Size(23, 22);
			this.btSave.Text = "Enregistrer sous";
			this.btSave.Click += new System.EventHandler(this.btSave_Click);
			// 
			// btPagePrec
			// 
			this.btPagePrec.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btPagePrec.Image = ((System.Drawing.Image)(resources.GetObject("btPagePrec.Image")));
			this.btPagePrec.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btPagePrec.Name = "btPagePrec";
			this.btPagePrec.Size = new System.Drawing.Size(23, 22);
			this.btPagePrec.Text = "Page précédente";
			this.btPagePrec.Click += new System.EventHandler(this.btPagePrec_Click);
			// 
			// btPageSuiv
			// 
			this.btPageSuiv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btPageSuiv.Image = ((System.Drawing.Image)(resources.GetObject("btPageSuiv.Image")));
			this.btPageSuiv.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btPageSuiv.Name = "btPageSuiv";
			this.btPageSuiv.Size = new System.Drawing.Size(23, 22);
			this.btPageSuiv.Text = "Page suivante";
			this.btPageSuiv.Click += new System.EventHandler(this.btPageSuiv_Click);
			// 
			// OFrmLog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(738, 361);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.rtbLog);
			this.Name = "OFrmLog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rapport";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.OFrmLog_Load);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.RichTextBox rtbLog;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btPrint;
		private System.Windows.Forms.ToolStripButton btSave;
		private System.Windows.Forms.ToolStripButton btPagePrec;
		private System.Windows.Forms.ToolStripButton btPageSuiv;
	}
}
