using System;
using System.Windows.Forms;
using commun;

namespace traitement.rapport
{
	public partial class OFrmLog : Form
	{
		/// <param name="sLibLog2View"></param>
		public OFrmLog(string sLibLog2View)
		{
			InitializeComponent();
			this.Text = sLibLog2View;
		}


        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OFrmLog_Load(object sender, EventArgs e)
        {
            // Needs an owner, as given to Show(owner) or ShowDialog(owner); without one, this
            // throws NullReferenceException on load.
            this.Icon = this.Owner.Icon;
        }
		
		
		/// <param name="sLog2View"></param>
		public void ViewLog(string sLog2View)
		{
			try
			{
				// The path must be absolute or a full URI. A relative path makes the Uri
				// constructor throw, which leads to the message below.
				this.webViewLog.Url = new Uri(sLog2View);
				this.webViewLog.Show();
			}
			catch
			{
				MessageBox.Show("Problème rencontré lors de l'affichage du rapport.\net relance le GENRHA", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}	
		}
			
		
		#region zone evenements
		
		/// <summary>
		/// Permet d'imprimer le log en cours de visualisation via le navigateur web par défaut.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btPrint_Click(object sender, EventArgs e)
		{
			try
			{
				// Uses the WebBrowser control's own print dialog on whatever page is loaded at the
				// time.
				this.webViewLog.ShowPrintDialog();
			}
			catch
			{
				MessageBox.Show("Problème rencontré lors de l'impression du rapport." + System.Environment.NewLine + "Réimprimez et relancez le GENRHA.", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		
		
		/// <summary>
		/// Permet d'enregistrer, sous un autre nom, le log en cours de visualisation via le navigateur par défaut de l'utilisateur.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btSave_Click(object sender, EventArgs e)
		{
			try
			{
				// The save dialog also acts on the current page, which after navigation may no
				// longer be the report first opened.
				this.webViewLog.ShowSaveAsDialog();
			}
			catch
			{
				MessageBox.Show("Problème rencontré lors de la sauvegarde du rapport." + System.Environment.NewLine + "Resauvegardez et relancez le GENRHA.", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}	
		}
		
		
		/// <summary>
		/// Retourne à la page précédente du log dans le navigateur.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btPagePrec_Click(object sender, EventArgs e)
		{
            try
            {
                // With no earlier page, GoBack returns false without throwing, so the message
                // below shows only for other failures.
                this.webViewLog.GoBack();
            }
            catch
            {
                MessageBox.Show("Problème rencontré lors de l'affichage du rapport précédent." + System.Environment.NewLine + "Cliquez simplement sur la page courante ou relancez le GENRHA.", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
		}
		
		
		/// <summary>
		/// Affiche la page suivante dans le log.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btPageSuiv_Click(object sender, EventArgs e)
		{
            try
            {
                // Like GoBack, GoForward returns false when there is no later page.
                this.webViewLog.GoForward();
            }
            catch
            {
                MessageBox.Show("Problème rencontré lors de l'affichage du rapport suivant." + System.Environment.NewLine + "Cliquez simplement sur la page courante ou relancez le GENRHA.", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
		}
		#endregion
		
	} // Fin classe OFrmLog
}
