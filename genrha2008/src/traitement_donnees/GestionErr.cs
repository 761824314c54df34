/*
 * Keeps one static list of ErrUM entries shared across the program.
 */
namespace traitement_donnees
{
	/// <summary>
	/// Summary description for GestionErr.
	/// </summary>
	public class GestionErr
	{
		private static System.Collections.Generic.List<traitement.format.ErrUM> _colListErrUM;


		public static System.Collections.Generic.List<traitement.format.ErrUM> ColListErrUM
		{
			get { return _colListErrUM; }
			set { _colListErrUM = value; }
		}

		/// <returns></returns>
		public static bool InitialiserErr()
		{
			// Swaps in a new empty list, discarding earlier entries; returns false only if that
			// construction throws.
			try
			{
				ColListErrUM = null;
				ColListErrUM = new System.Collections.Generic.List<traitement.format.ErrUM>();
			}
			catch 
			{
				return false;
			}
			return true;
		}
	}
}
