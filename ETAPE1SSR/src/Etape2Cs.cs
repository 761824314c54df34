using System;
using System.IO;
using System.Text;
using System.Globalization;
namespace Etape2SSR
{
	/// <summary>
	/// Merges the sorted ANO-PMSI file (AnoHospors of Etape1, 204 characters when chained, 199
	/// when not, stay number at 31 or 26) with the sorted weekly stay file (stay number at 0,
	/// FINESS at 37, sequence number at 52). Each stay line gives one SHA line (the line from 37
	/// on); each stay gives one ANO line of 255 characters: FINESS, the Etape1 fields, the return
	/// code at 27 ("0" chained, "8" no ANO-PMSI record), 28-29 left blank for the flags, the
	/// anonymous number at 30, the sequence number at 52, then from 90 the ANO-HOSP tail, whose
	/// reference date lands at 207.
	/// </summary>
	public class Etape2Cs
	{
		private long nbenr1;
		private long nbenr2;
		private long nbano;
		private long nbsha;
		private long nbok;
		private long nba10;
		private long nba20;
		private long nbladm;
		private long nbcrc;
		private const int LG_ANO_PMSI = 204;
		private const int LG_ANO_PMSI_ERR = 199;
		private const int POS_FINESS = 37;
		private const int POS_NUMSEQ = 52;
		private const int LG_NUM_SEJ = 7;
		public string AnoPmsiTmp { get; set; }
		public string SsrhaTmp { get; set; }
		public string WksDir { get; set; }
		public string ShaFile { get; set; }
		public string AnoFile { get; set; }
		public string sFicLog { get; set; }
		public string sFicErr { get; set; }
		/// <summary>
		/// Start of the stay number in an ANO-PMSI record, from the two layouts Etape1 writes for
		/// its 225-character input; -1 for any other length.
		/// </summary>
		private int GetPosSej(string xligne)
		{
			switch (xligne.Length)
			{
				case LG_ANO_PMSI:
					return 31;
				case LG_ANO_PMSI_ERR:
					return 26;
				default:
					return -1;
			}
		}
		private void EcrireErr(StreamWriter sw, long nb, string sMsg, string sLigne)
		{
			sw.WriteLine("{0}Enreg.{1}{2}{1}{3}{1}{4}", new object[] { Environment.NewLine, '\t', nb, sMsg, sLigne });
		}
		/// <summary>
		/// Next ANO-PMSI record: lines of a bad length and records repeating the stay number of
		/// sPrec are logged and skipped. Returns null at end of file.
		/// </summary>
		private string LireAnoPmsi(StreamReader sr, StreamWriter sw, string sPrec)
		{
			string s;
			while ((s = sr.ReadLine()) != null)
			{
				int p = this.GetPosSej(s);
				if (p < 0)
				{
					this.EcrireErr(sw, this.nbenr1, "ANOPMSI : longueur d'enregistrement incorrecte", s);
					this.nbcrc += 1L;
					continue;
				}
				this.nbenr1 += 1L;
				if (sPrec == null || string.CompareOrdinal(sPrec, this.GetPosSej(sPrec), s, p, LG_NUM_SEJ) != 0)
				{
					return s;
				}
				this.EcrireErr(sw, this.nbenr1, "ANOPMSI : enregistrement en double", s);
				this.nbladm += 1L;
			}
			return null;
		}
		/// <summary>
		/// Next stay line; a line too short to hold the sequence number is logged and skipped.
		/// </summary>
		private string LireSsrha(StreamReader sr, StreamWriter sw)
		{
			string s;
			while ((s = sr.ReadLine()) != null)
			{
				if (s.Length >= POS_NUMSEQ + LG_NUM_SEJ)
				{
					this.nbenr2 += 1L;
					return s;
				}
				this.EcrireErr(sw, this.nbenr2, "SSRHA : longueur d'enregistrement incorrecte", s);
				this.nbcrc += 1L;
			}
			return null;
		}
		/// <summary>
		/// Writes the ANO line of one stay; without an ANO-PMSI record the Etape1 fields are 'X'.
		/// </summary>
		private void WriteAno(StreamWriter sw, string sAno, string sSej)
		{
			int p = (sAno == null) ? -1 : this.GetPosSej(sAno);
			string cret = (p < 0) ? "8" : "0";
			sw.WriteLine("{0,9}{1,3}{2,4}{3,3}{4,9}{5,2}{6,17}{7,12}{8,31}{9,165}", new object[]
			{
				sSej.Substring(POS_FINESS, 9),
				(p < 0) ? string.Empty.PadLeft(3, 'X') : sAno.Substring(0, 3),
				(p == 31) ? sAno.Substring(4, 4) : string.Empty.PadLeft(4, 'X'),
				(p < 0) ? string.Empty.PadLeft(3, 'X') : sAno.Substring(p - 22, 3),
				cret,
				string.Empty,
				(p < 0) ? string.Empty.PadLeft(17, 'X') : sAno.Substring(p - 18, 17),
				sSej.Substring(POS_NUMSEQ, LG_NUM_SEJ),
				string.Empty,
				(p < 0) ? string.Empty.PadLeft(165, 'X') : sAno.Substring(p + 8)
			});
			if (cret == "0")
			{
				this.nbok += 1L;
			}
			this.nbano += 1L;
		}
		private void Process1()
		{
			StreamReader srAno = null;
			StreamReader srSej = null;
			StreamWriter swSha = null;
			StreamWriter swAno = null;
			StreamWriter swLog = null;
			StreamWriter swErr = null;
			try
			{
				srAno = new StreamReader(this.AnoPmsiTmp, Encoding.Default);
				srSej = new StreamReader(this.SsrhaTmp, Encoding.Default);
				swSha = new StreamWriter(this.ShaFile, false, Encoding.Default);
				swAno = new StreamWriter(this.AnoFile, false, Encoding.Default);
				// The two logs are the chaining's own, already started by OChainage: appended to.
				swLog = new StreamWriter(this.sFicLog, true, Encoding.Default);
				swErr = new StreamWriter(this.sFicErr, true, Encoding.Default);
				nbenr1 = nbenr2 = nbano = nbsha = nbok = nba10 = nba20 = nbladm = nbcrc = 0L;
				string sAno = this.LireAnoPmsi(srAno, swErr, null);
				string sSej = this.LireSsrha(srSej, swErr);
				while (sAno != null || sSej != null)
				{
					int iCompare = (sAno == null) ? 1 : ((sSej == null) ? -1 : string.CompareOrdinal(sAno, this.GetPosSej(sAno), sSej, 0, LG_NUM_SEJ));
					if (iCompare < 0)
					{
						this.EcrireErr(swErr, this.nbenr1, "ANOPMSI : absent de SSRHA", sAno);
						this.nba10 += 1L;
						sAno = this.LireAnoPmsi(srAno, swErr, sAno);
						continue;
					}
					if (iCompare > 0)
					{
						this.EcrireErr(swErr, this.nbenr2, "SSRHA : absent de ANOPMSI", sSej);
						this.nba20 += 1L;
					}
					// One ANO line for the stay, one SHA line for each of its weeks.
					this.WriteAno(swAno, (iCompare == 0) ? sAno : null, sSej);
					string sCle = sSej.Substring(0, LG_NUM_SEJ);
					do
					{
						swSha.WriteLine(sSej.Substring(POS_FINESS));
						this.nbsha += 1L;
					}
					while ((sSej = this.LireSsrha(srSej, swErr)) != null && sSej.StartsWith(sCle, StringComparison.Ordinal));
					if (iCompare == 0)
					{
						sAno = this.LireAnoPmsi(srAno, swErr, sAno);
					}
				}
				swLog.WriteLine();
				swLog.WriteLine("Nbre d'enreg.ANOPMSI                                 :{0}", this.nbenr1);
				swLog.WriteLine("Nbre d'enreg.SSRHA                                   :{0}", this.nbenr2);
				swLog.WriteLine("Nbre d'enreg.ANO en sortie                           :{0}", this.nbano);
				swLog.WriteLine("Nbre d'enreg.SHA en sortie                           :{0}", this.nbsha);
				if (this.nbano != 0L)
				{
					swLog.WriteLine("Nbre d'enreg.chaînés correctement                    :{0}  ({1})", this.nbok, ((double)this.nbok / this.nbano).ToString("0.00%", CultureInfo.InvariantCulture));
				}
				else
				{
					swLog.WriteLine("Pas d'enreg.chaîné correctement");
				}
				swLog.WriteLine("    - Nbre d'enreg.qui figurent dans ANOPMSI et qui ne sont pas dans SSRHA: {0}", this.nba10);
				swLog.WriteLine("    - Nbre d'enreg.qui figurent dans SSRHA et qui ne sont pas dans ANOPMSI: {0}", this.nba20);
				if (this.nbladm != 0L)
				{
					swLog.WriteLine("    - Nbre d'enreg.en double dans ANOPMSI                                 : {0}", this.nbladm);
				}
				swLog.WriteLine("+ Nbre d'enreg.liés à un code erreur                         : {0}", this.nbcrc);
			}
			finally
			{
				if (srAno != null) srAno.Close();
				if (srSej != null) srSej.Close();
				if (swSha != null) swSha.Close();
				if (swAno != null) swAno.Close();
				if (swLog != null) swLog.Close();
				if (swErr != null) swErr.Close();
			}
		}
		public void Process()
		{
			if (!File.Exists(this.AnoPmsiTmp))
			{
				throw new FileNotFoundException("File AnoPmsiTmp does not exist", this.AnoPmsiTmp);
			}
			if (!File.Exists(this.SsrhaTmp))
			{
				throw new FileNotFoundException("File SsrhaTmp does not exist", this.SsrhaTmp);
			}
			if (!Directory.Exists(this.WksDir))
			{
				Directory.CreateDirectory(this.WksDir);
			}
			this.Process1();
		}
	}
}
