/*
 * Splits one fixed-width record line into sNumSej and sNumAdmin, each trimmed of padding.
 */
namespace traitement.format
{
	public class OHOSP_PMSI
	{
		#region members

		private string sConstNumAdmin;
		private string sConstNumSej;


		public string sNumAdmin
		{
			get { return sConstNumAdmin; }
			set { sConstNumAdmin = value; }
		}


		public string sNumSej
		{
			get { return sConstNumSej; }
			set { sConstNumSej = value; }
		}
		#endregion


		/// <summary>
		/// Initialisation de la classe
		/// </summary>
		/// <param name="ligne"></param>
		public static OHOSP_PMSI Parse(string ligne)
		{
			
			OHOSP_PMSI oHOSP_PMSI = new OHOSP_PMSI();
			oHOSP_PMSI.sNumSej = ligne.Substring(0,OFmtRHS.LG_NUM_SEJ).Trim();
			// Reads from offset 7, so the line must reach 7 plus LG_NUM_ADMIN characters or
			// Substring throws.
			oHOSP_PMSI.sNumAdmin = ligne.Substring(7,OFmtRHS.LG_NUM_ADMIN).Trim();
			return oHOSP_PMSI;
		}
	}
}
