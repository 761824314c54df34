using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using commun;

namespace traitement.rapport
{
	public partial class OFrmLog : Form
	{
		// Pages vues dans la fenêtre (chemins) et page courante : le texte remplace le navigateur web, absent sous Mono.
		private List<string> lstPages = new List<string>();
		private int iPage = -1;
		private string[] tLignesImp;
		private int iLigneImp;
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
				string sChemin = new Uri(sLog2View).LocalPath;
				lstPages.RemoveRange(iPage + 1, lstPages.Count - iPage - 1);
				lstPages.Add(sChemin);
				AffichePage(lstPages.Count - 1);
			}
			catch
			{
				MessageBox.Show("Problème rencontré lors de l'affichage du rapport.\net relance le GENRHA", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}	
		}

		/// <summary>
		/// Affiche la page iNum en texte : sans en-tête ni balises, entités décodées, liens par leur chemin.
		/// </summary>
		private void AffichePage(int iNum)
		{
			string sTexte = File.ReadAllText(lstPages[iNum], Encoding.Default);
			sTexte = Regex.Replace(sTexte, "<head>.*?</head>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			sTexte = Regex.Replace(sTexte, "</(tr|h3|table)>", Environment.NewLine, RegexOptions.IgnoreCase);
			this.rtbLog.Text = WebUtility.HtmlDecode(Regex.Replace(sTexte, "<[^>]*>", ""));
			iPage = iNum;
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
				// Prints the page shown, through the system's print service.
				PrintDocument oDoc = new PrintDocument();
				oDoc.DocumentName = this.Text;
				oDoc.BeginPrint += delegate { tLignesImp = this.rtbLog.Lines; iLigneImp = 0; };
				oDoc.PrintPage += oDoc_PrintPage;
				using (PrintDialog oDlg = new PrintDialog())
				{
					oDlg.Document = oDoc;
					if (oDlg.ShowDialog(this) == DialogResult.OK) oDoc.Print();
				}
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
				// Saves the current page, which after paging may no longer be the report first opened.
				using (SaveFileDialog oDlg = new SaveFileDialog())
				{
					oDlg.FileName = Path.GetFileName(lstPages[iPage]);
					if (oDlg.ShowDialog(this) == DialogResult.OK) File.Copy(lstPages[iPage], oDlg.FileName, true);
				}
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
                // With no earlier page nothing happens, so the message below shows only for other failures.
                if (iPage > 0) AffichePage(iPage - 1);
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
                // Likewise with no later page.
                if (iPage < lstPages.Count - 1) AffichePage(iPage + 1);
            }
            catch
            {
                MessageBox.Show("Problème rencontré lors de l'affichage du rapport suivant." + System.Environment.NewLine + "Cliquez simplement sur la page courante ou relancez le GENRHA.", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
		}

		/// <summary>
		/// Imprime les lignes de la page qui tiennent sur la feuille, puis demande la suivante.
		/// </summary>
		private void oDoc_PrintPage(object sender, PrintPageEventArgs e)
		{
			float fY = e.MarginBounds.Top;
			while (iLigneImp < tLignesImp.Length && fY < e.MarginBounds.Bottom)
			{
				e.Graphics.DrawString(tLignesImp[iLigneImp++], this.rtbLog.Font, System.Drawing.Brushes.Black, e.MarginBounds.Left, fY);
				fY += this.rtbLog.Font.GetHeight(e.Graphics);
			}
			e.HasMorePages = iLigneImp < tLignesImp.Length;
		}
		#endregion
		
	} // Fin classe OFrmLog
}
