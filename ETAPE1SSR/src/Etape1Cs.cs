/*
 * Pairs the records of two text files by a 20-character key and writes one tab-separated result
 * line for each HOSPPMSI record. The ANOHOSPORS file (AnoHospFile) may hold lines of several
 * allowed lengths, and HOSPPMSI lines are padded to 27 characters. Process checks the inputs and
 * calls Process1, which runs a merge loop: each pass, LireAnoHospors and LireHosppmsi read ahead
 * past bad-length and same-key lines, and the side with the smaller key is advanced. This pairing
 * only works when both files are in ascending key order. WriteErrorCode formats each result line,
 * consuming and resetting the shared cret status, while the instance counters feed the summary
 * appended to stat.txt.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;
namespace ETAPE1SSR
{
	public class Etape1Cs
	{
		private string anohospfile;
		private string hosppmsifile;
		private string outputdir;
		/// <summary>
		/// Status written into the next result line: "2" after a bad-length ANOHOSPORS line, "4"
		/// for an unmatched duplicate HOSPPMSI key, "8" for an unmatched HOSPPMSI record in
		/// Process1; WriteErrorCode resets it to "0" after every line.
		/// </summary>
		private string cret;
		/// <summary>
		/// Counters reset by Init: nbenr1/nbenr2 records read from each file, nbok result lines
		/// written with status "0", nblsor all WriteErrorCode calls, nba10/nba20 keys missing from
		/// the other file, nbladm duplicate ANOHOSPORS keys, nbcrc bad-length ANOHOSPORS lines.
		/// </summary>
		private long nbenr1;
		private long nbenr2;
		private long nbok;
		private long nba10;
		private long nblv;
		private long nbladm;
		private long nba20;
		private long nbcrc;
		private long nba14;
		private long nblsor;
		/// <summary>
		/// Longest accepted ANOHOSPORS line; also the length of the 'Z' end-of-file sentinel, so
		/// the sentinel is handled like a real 225-character record.
		/// </summary>
		private const int LG_ANO_HOSP_MAX = 225;
		/// <summary>
		/// HOSPPMSI lines are right-padded to this length, which keeps the key (offset 7, 20 chars)
		/// and the 7-character prefix in range.
		/// </summary>
		private const int LG_HOSP_PMSI = 27;
		public Etape1Cs()
		{
			this.Init();
		}
		public string AnoHospFile
		{
			get
			{
				return this.anohospfile;
			}
			set
			{
				this.anohospfile = value;
			}
		}
		public string HospPmsiFile
		{
			get
			{
				return this.hosppmsifile;
			}
			set
			{
				this.hosppmsifile = value;
			}
		}
		/// <summary>
		/// Result file path, rebuilt from OutputDir with a backslash separator and no extension;
		/// Process1 overwrites it on each run.
		/// </summary>
		public string AnoPmsiFile
		{
			get
			{
				return this.outputdir + "\\AnoHospors";
			}
		}
		public string OutputDir
		{
			get
			{
				return this.outputdir;
			}
			set
			{
				this.outputdir = value;
			}
		}
		/// <summary>
		/// Called from the constructor and again at the start of Process1, so a reused instance
		/// starts each run from zero.
		/// </summary>
		private void Init()
		{
			try
			{
				nbenr1 = nbenr2 = nbok = nba10 = nblv = nbladm = nba20 = nbcrc = nba14 = nblsor = 0L;
				cret = "0";
			}
			catch
			{
				throw;
			}
		}
		/// <summary>
		/// Returns the offset of the 20-character key in an ANOHOSPORS line, chosen by line length.
		/// For example, a 133-character line has its key at characters 37 to 56, and 186, 225 and
		/// the 'Z' sentinel fall to offset 40.
		/// </summary>
		private int GetTypePat(string xligne)
		{
			switch (xligne.Length)
			{
				case 45:
				case 102:
					return 25;
				case 133:
				case 135:
				case 163:
					return 37;
				default:
					return 40;
			}
		}
		/// <summary>
		/// Reads ahead to the next ANOHOSPORS line whose key differs from the last accepted one and
		/// returns it in newAnoPat. currentAnoPat receives the previously accepted line, and the
		/// return value is always 1.
		/// </summary>
		private int LireAnoHospors(StreamReader srAnoFile, StreamWriter sw, string anoPat, out string newAnoPat, out string currentAnoPat, out bool endAnoFile)
		{
			newAnoPat = anoPat;
			while (true)
			{
				currentAnoPat = newAnoPat;
				// At end of file newAnoPat becomes null while currentAnoPat keeps the last
				// accepted line; Process1 then replaces the null key with the 'Z' sentinel.
				endAnoFile = ((newAnoPat = srAnoFile.ReadLine()) == null);
				if (endAnoFile)
				{
					return 1;
				}
				// Only lengths 45, 102, 133, 135, 163, 186 and 225 are accepted. A rejected line
				// is logged and counted, and newAnoPat is restored so the next comparison still
				// uses the last good record.
				if (newAnoPat.Length != 45 && newAnoPat.Length != 102 && newAnoPat.Length != 133 && newAnoPat.Length != 135 && newAnoPat.Length != 163 && newAnoPat.Length != 186 && newAnoPat.Length != LG_ANO_HOSP_MAX)
				{
					cret = "2";
					sw.WriteLine("{0}Enreg.{1}{2}{1}ANOHOSPORS : longueur d'enregistrement incorrecte{1}{3}", new object[]
					{
						Environment.NewLine,
						'\t',
						this.nbenr1,
						newAnoPat
					});
					this.nbcrc += 1L;
					newAnoPat = currentAnoPat;
				}
				else if (string.Compare(newAnoPat, "2013" + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t') == 0 || string.Compare(newAnoPat, "2013" + '\t' + '2' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + '\t' + "038") == 0)
				{
					sw.WriteLine("{0}Enreg.{1}{2}{1}ANOHOSPORS : anomalie identique{1}{3}", new object[]
					{
						Environment.NewLine,
						'\t',
						this.nbenr1,
						newAnoPat
					});
					this.nbenr1 += 1L;
					this.nba14 += 1L;
					newAnoPat = currentAnoPat;
				}
				else if (newAnoPat.Length == 0)
				{
					newAnoPat = currentAnoPat;
					this.nblv += 1L;
				}
				else
				{
					this.nbenr1 += 1L;
					// Uses the same culture-sensitive 20-character comparison as Process1, so
					// "differs" here agrees with the merge order. On the first call the previous
					// line is the 'Z' sentinel.
					if (string.Compare(currentAnoPat, this.GetTypePat(currentAnoPat), newAnoPat, this.GetTypePat(newAnoPat), 20) != 0)
					{
						break;
					}
					// A same-key line is logged as a duplicate and the loop goes on, so only the
					// first line of a run of equal keys reaches Process1.
					sw.WriteLine("{0}Enreg.{1}{2}{1}ANOHOSPORS : enregistrement en double{1}{3}", new object[]
					{
						Environment.NewLine,
						'\t',
						this.nbenr1,
						newAnoPat
					});
					this.nbladm += 1L;
				}
			}
			return 1;
		}
		/// <summary>
		/// Reads ahead to the next HOSPPMSI line with a new key at offset 7. Lines sharing the
		/// previous key are handled here: if iErrAno is 0 they get a result line from the
		/// ANOHOSPORS record passed in, otherwise they are logged as unmatched.
		/// </summary>
		private int LireHosppmsi(StreamReader srHospFile, StreamWriter sw, StreamWriter swResult, string hospPat, string newAnoPat, out string newHospPat, int iErrAno, bool endAnoFile, out bool endHospFile)
		{
			newHospPat = hospPat;
			while (true)
			{
				string currentHospPat = newHospPat;
				endHospFile = ((newHospPat = srHospFile.ReadLine()) == null);
				if (endHospFile)
				{
					return 1;
				}
				// Accepts 8 to 27 characters. For example, a 20-character line gets 7 trailing
				// spaces, so its key is characters 7 to 19 plus spaces; a line of 7 characters or
				// fewer, or over 27, is logged and skipped.
				if (newHospPat.Length > 7 && newHospPat.Length <= LG_HOSP_PMSI)
				{
					newHospPat = newHospPat.PadRight(LG_HOSP_PMSI);
				}
				else
				{
					sw.WriteLine("{0}Enreg.{1}{2}{1}HOSPPMSI : longueur d'enregistrement incorrecte{1}{3}", new object[]
					{
						Environment.NewLine,
						'\t',
						this.nbenr2,
						newHospPat
					});
					newHospPat = currentHospPat;
					continue;
				}
				if (newHospPat.Length == 0)
				{
					newHospPat = currentHospPat;
				}
				else
				{
					this.nbenr2 += 1L;
					if (string.Compare(currentHospPat, 7, newHospPat, 7, 20) != 0)
					{
						break;
					}
					if (iErrAno == 0)
					{
						// A zero iErrAno means the last comparison in Process1 matched, so the
						// repeated stay is written with role 1 from the same ANOHOSPORS line.
						this.WriteErrorCode(swResult, newAnoPat, newHospPat, 1, sw);
					}
					else
					{
						if (!endAnoFile)
						{
							sw.WriteLine("{0}Enreg.{1}{2}{1}HOSPPMSI : absent de ANOHOSPORS{1}{3}", new object[]
							{
								Environment.NewLine,
								'\t',
								this.nbenr2,
								newHospPat
							});
						}
						else
						{
							sw.WriteLine("{0}Enreg.{1}{2}{1}HOSPPMSI : absent de ANOHOSPORS (fin de fichier ANOHOSPORS){1}{3}", new object[]
							{
								Environment.NewLine,
								'\t',
								this.nbenr2,
								newHospPat
							});
						}
						cret = "4";
						// Role 0 writes 'X' placeholders sized from newAnoPat's length in place of
						// ANOHOSPORS fields, using status "4".
						this.WriteErrorCode(swResult, newAnoPat, newHospPat, 0, sw);
						this.nba20 += 1L;
					}
				}
			}
			return 1;
		}
		/// <summary>
		/// Appends one result line. Role 0 (no match) keeps only the first 7 HOSPPMSI characters
		/// and fills ANOHOSPORS columns with 'X'. Role 1 (match) copies fields from newAnoPat at
		/// fixed positions. The layout depends on newAnoPat's length, and any other length writes
		/// nothing but still updates the counters.
		/// </summary>
		private void WriteErrorCode(StreamWriter swOutFile, string newAnoPat, string newHospPat, int iRole, StreamWriter sw)
		{
			if (iRole == 0)
			{
				switch (newAnoPat.Length)
				{
					case 45:
						swOutFile.WriteLine("{0,3}\t{1,17}\t{2,7}", new object[]
						{
							this.cret,
							string.Empty.PadLeft(17, 'X'),
							newHospPat.Substring(0, 7)
						});
						break;
					case 102:
						swOutFile.WriteLine("{0,3}\t{1,17}\t{2,7}\t{3,53}", new object[]
						{
							this.cret,
							string.Empty.PadLeft(17, 'X'),
							newHospPat.Substring(0, 7),
							string.Empty.PadLeft(53, 'X')
						});
						break;
					case 133:
						swOutFile.WriteLine("{0,3}\t{1,17}\t{2,7}\t{3,76}", new object[]
						{
							this.cret,
							string.Empty.PadLeft(17, 'X'),
							newHospPat.Substring(0, 7),
							string.Empty.PadLeft(76, 'X')
						});
						break;
					case 135:
						swOutFile.WriteLine("{0,3}\t{1,17}\t{2,7}\t{3,78}", new object[]
						{
							this.cret,
							string.Empty.PadLeft(17, 'X'),
							newHospPat.Substring(0, 7),
							string.Empty.PadLeft(78, 'X')
						});
						break;
					case 163:
						swOutFile.WriteLine("{0,3}\t{1,17}\t{2,7}\t{3,106}", new object[]
						{
							this.cret,
							string.Empty.PadLeft(17, 'X'),
							newHospPat.Substring(0, 7),
							string.Empty.PadLeft(106, 'X')
						});
						break;
					case 186:
						// When the ANOHOSPORS side has ended, newAnoPat is the 225-character 'Z'
						// sentinel, so the LG_ANO_HOSP_MAX layout applies and its first column
						// comes out as "ZZZ".
						swOutFile.WriteLine("{0,3}\t{1,3}\t{2,17}\t{3,7}\t{4,126}", new object[]
						{
							newAnoPat.Substring(16, 3),
							this.cret,
							string.Empty.PadLeft(17, 'X'),
							newHospPat.Substring(0, 7),
							string.Empty.PadLeft(126, 'X')
						});
						break;
					case LG_ANO_HOSP_MAX:
						swOutFile.WriteLine("{0,3}\t{1,3}\t{2,17}\t{3,7}\t{4,165}", new object[]
						{
							newAnoPat.Substring(16, 3),
							this.cret,
							string.Empty.PadLeft(17, 'X'),
							newHospPat.Substring(0, 7),
							string.Empty.PadLeft(165, 'X')
						});
						break;
				}
			}
			else
			{
				switch (newAnoPat.Length)
				{
					case 45:
					{
						// For the two shortest layouts, single characters are recoded before
						// output: position 4 "5" or "U" becomes "2", position 5 "M" or "F" becomes
						// "1", position 6 "6" becomes "5" and "G" becomes "N".
						string s = newAnoPat.Substring(6, 1);
						if (s == "6")
						{
							s = "5";
						}
						else if (s == "G")
						{
							s = "N";
						}
						swOutFile.WriteLine("{0,3}\t{1,1}\t{2,1}\t{3,1}\t{4,3}\t{5,1}\t{6,17}\t{7,7}", new object[]
						{
							"000",
							(newAnoPat.Substring(4, 1) == "5" || newAnoPat.Substring(4, 1) == "U") ? "2" : newAnoPat.Substring(4, 1),
							(newAnoPat.Substring(5, 1) == "M" || newAnoPat.Substring(5, 1) == "F") ? "1" : newAnoPat.Substring(5, 1),
							s,
							newAnoPat.Substring(7, 1),
							this.cret,
							newAnoPat.Substring(8, 17),
							newHospPat.Substring(0, 7)
						});
						break;
					}
					case 102:
					{
						string s2 = newAnoPat.Substring(6, 1);
						if (s2 == "6")
						{
							s2 = "5";
						}
						else if (s2 == "G")
						{
							s2 = "N";
						}
						swOutFile.WriteLine("{0,3}\t{1,1}\t{2,1}\t{3,1}\t{4,3}\t{5,1}\t{6,17}\t{7,7}\t{8,53}", new object[]
						{
							"000",
							(newAnoPat.Substring(4, 1) == "5" || newAnoPat.Substring(4, 1) == "U") ? "2" : newAnoPat.Substring(4, 1),
							(newAnoPat.Substring(5, 1) == "M" || newAnoPat.Substring(5, 1) == "F") ? "1" : newAnoPat.Substring(5, 1),
							s2,
							newAnoPat.Substring(7, 1),
							this.cret,
							newAnoPat.Substring(8, 17),
							newHospPat.Substring(0, 7),
							newAnoPat.Substring(49)
						});
						break;
					}
					case 133:
						swOutFile.WriteLine("{0,3}\t{1,4}\t{2,3}\t{3,17}\t{4,7}\t{5,76}", new object[]
						{
							"000",
							newAnoPat.Substring(16, 4),
							this.cret,
							newAnoPat.Substring(20, 17),
							newHospPat.Substring(0, 7),
							newAnoPat.Substring(57)
						});
						break;
					case 135:
						swOutFile.WriteLine("{0,3}\t{1,4}\t{2,3}\t{3,17}\t{4,7}\t{5,78}", new object[]
						{
							"000",
							newAnoPat.Substring(16, 4),
							this.cret,
							newAnoPat.Substring(20, 17),
							newHospPat.Substring(0, 7),
							newAnoPat.Substring(57)
						});
						break;
					case 163:
						swOutFile.WriteLine("{0,3}\t{1,4}\t{2,3}\t{3,17}\t{4,7}\t{5,106}", new object[]
						{
							"000",
							newAnoPat.Substring(16, 4),
							this.cret,
							newAnoPat.Substring(20, 17),
							newHospPat.Substring(0, 7),
							newAnoPat.Substring(57)
						});
						break;
					case 186:
						swOutFile.WriteLine("{0,3}\t{1,4}\t{2,3}\t{3,17}\t{4,7}\t{5,126}", new object[]
						{
							newAnoPat.Substring(16, 3),
							newAnoPat.Substring(19, 4),
							this.cret,
							newAnoPat.Substring(23, 17),
							newHospPat.Substring(0, 7),
							newAnoPat.Substring(60)
						});
						break;
					case LG_ANO_HOSP_MAX:
						swOutFile.WriteLine("{0,3}\t{1,4}\t{2,3}\t{3,17}\t{4,7}\t{5,165}", new object[]
						{
							newAnoPat.Substring(16, 3),
							newAnoPat.Substring(19, 4),
							this.cret,
							newAnoPat.Substring(23, 17),
							newHospPat.Substring(0, 7),
							newAnoPat.Substring(60)
						});
						break;
				}
			}
			// A line counts as correct only when no status was raised before it; resetting cret
			// keeps a status tied to the one line it was set for.
			if (this.cret == "0")
			{
				this.nbok += 1L;
			}
			this.cret = "0";
			this.nblsor += 1L;
		}
		/// <summary>
		/// Merge loop: each pass reads from the side or sides flagged for reading, compares the two
		/// current keys, writes the log and result for that case, and sets which side to read next.
		/// The loop exits once both files are exhausted.
		/// </summary>
		private void Process1()
		{
			int iCompare = 0;
			bool endAnoFile = false;
			bool endHospFile = false;
			bool bforceReadAnoFile = true;
			bool bforceReadHospFile = true;
			// End-of-file sentinels: an ended side's key is replaced by a run of 'Z' or 'Y' so
			// comparisons keep working with a full-length string.
			string Value_Null = string.Empty.PadLeft(LG_ANO_HOSP_MAX, 'Z');
			string Value_Null2 = string.Empty.PadLeft(LG_HOSP_PMSI, 'Y');
			StreamReader srAnoFile = null;
			StreamReader srHospFile = null;
			StreamWriter swResult = null;
			StreamWriter swStat = null;
			StreamWriter swErr = null;
			string cKey = Value_Null;
			string cKey2 = Value_Null2;
			try
			{
				try
				{
					srAnoFile = new StreamReader(this.AnoHospFile, Encoding.Default);
					srHospFile = new StreamReader(this.HospPmsiFile, Encoding.Default);
					swResult = new StreamWriter(this.AnoPmsiFile, false, Encoding.Default);
					// Statistics and error log are opened in append mode, so successive runs
					// accumulate in them.
					swStat = new StreamWriter(this.OutputDir + "\\stat.txt", true, Encoding.Default);
					swErr = new StreamWriter(this.OutputDir + "\\err_E1_.txt", true, Encoding.Default);
					// Resets counters and status for this run even when the instance was used
					// before.
					this.Init();
					string currentAnoPat = string.Empty;
					while (!endAnoFile || !endHospFile)
					{
						if (bforceReadAnoFile)
						{
							this.LireAnoHospors(srAnoFile, swErr, cKey, out cKey, out currentAnoPat, out endAnoFile);
						}
						if (endAnoFile)
						{
							cKey = string.Empty.PadLeft(LG_ANO_HOSP_MAX, 'Z');
						}
						if (bforceReadHospFile)
						{
							// iCompare still holds the previous iteration's comparison (0 on the first
							// pass). A nonzero value makes LireHosppmsi treat following duplicate
							// stays as unmatched.
							this.LireHosppmsi(srHospFile, swErr, swResult, cKey2, currentAnoPat, out cKey2, iCompare, endAnoFile, out endHospFile);
						}
						if (endHospFile)
						{
							cKey2 = string.Empty.PadLeft(LG_HOSP_PMSI, 'Y');
						}
						// Compares the ANOHOSPORS key at its length-dependent offset with HOSPPMSI
						// characters 7 to 26. For example, a 102-character line compares its
						// characters 25 to 44.
						iCompare = string.Compare(cKey, this.GetTypePat(cKey), cKey2, 7, 20);
						// Smaller ANOHOSPORS key: that record has no HOSPPMSI partner, so it is
						// logged and counted and only the ANOHOSPORS side advances; no result line
						// is written for it.
						if (iCompare < 0)
						{
							if (endAnoFile)
							{
								if (!endHospFile)
								{
									swErr.WriteLine("{0}Enreg.{1}{2}{1}HOSPPMSI : absent de ANOHOSPORS (fin de fichier ANOHOSPORS){1}{3}", new object[]
									{
										Environment.NewLine,
										'\t',
										this.nbenr2,
										cKey2
									});
									this.cret = "8";
									this.WriteErrorCode(swResult, cKey, cKey2, 0, swErr);
									this.nba20 += 1L;
								}
							}
							else
							{
								if (!endHospFile)
								{
									swErr.WriteLine("{0}Enreg.{1}{2}{1}ANOHOSPORS : absent de HOSPPMSI{1}{3}", new object[]
									{
										Environment.NewLine,
										'\t',
										this.nbenr1,
										cKey
									});
								}
								else
								{
									swErr.WriteLine("{0}Enreg.{1}{2}{1}ANOHOSPORS : absent de HOSPPMSI (fin de fichier HOSPPMSI){1}{3}", new object[]
									{
										Environment.NewLine,
										'\t',
										this.nbenr1,
										cKey
									});
								}
								this.nba10 += 1L;
							}
							bforceReadAnoFile = true;
							bforceReadHospFile = false;
						}
						// Smaller HOSPPMSI key: the stay has no ANOHOSPORS partner, so it gets an
						// 'X'-filled result line with status "8" and only the HOSPPMSI side
						// advances.
						if (iCompare > 0)
						{
							if (endHospFile)
							{
								if (!endAnoFile)
								{
									swErr.WriteLine("{0}Enreg.{1}{2}{1}ANOHOSPORS : absent de HOSPPMSI (fin de fichier HOSPPMSI){1}{3}", new object[]
									{
										Environment.NewLine,
										'\t',
										this.nbenr1,
										cKey
									});
									this.nba10 += 1L;
								}
							}
							else
							{
								if (!endAnoFile)
								{
									swErr.WriteLine("{0}Enreg.{1}{2}{1}HOSPPMSI : absent de ANOHOSPORS{1}{3}", new object[]
									{
										Environment.NewLine,
										'\t',
										this.nbenr2,
										cKey2
									});
								}
								else
								{
									swErr.WriteLine("{0}Enreg.{1}{2}{1}HOSPPMSI : absent de ANOHOSPORS (fin de fichier ANOHOSPORS){1}{3}", new object[]
									{
										Environment.NewLine,
										'\t',
										this.nbenr2,
										cKey2
									});
								}
								this.nba20 += 1L;
							}
							this.cret = "8";
							if (!endHospFile)
							{
								this.WriteErrorCode(swResult, cKey, cKey2, 0, swErr);
							}
							bforceReadAnoFile = false;
							bforceReadHospFile = true;
						}
						// Equal keys produce a role 1 result line and both sides advance.
						if (iCompare == 0)
						{
							if (!endHospFile)
							{
								this.WriteErrorCode(swResult, cKey, cKey2, 1, swErr);
							}
							bforceReadAnoFile = true;
							bforceReadHospFile = true;
						}
						// Once a file has ended, only the other side is read, overriding the
						// choice above; if both ended, the loop condition ends the run.
						if (endAnoFile)
						{
							bforceReadAnoFile = false;
							bforceReadHospFile = true;
						}
						if (endHospFile)
						{
							bforceReadAnoFile = true;
							bforceReadHospFile = false;
						}
					}
					swStat.WriteLine();
					swStat.WriteLine("Nbre d'enreg.de la catégorie 1                       :{0}", this.nbenr1);
					swStat.WriteLine("Nbre d'enreg.de la catégorie 2                       :{0}", this.nbenr2);
					swStat.WriteLine("Nbre d'enreg.en sortie                               :{0}", this.nblsor);
					if (this.nblsor != 0L)
					{
						// Share of correct lines with invariant formatting; for example, 45 of 60
						// prints "75.00%". The guard skips the ratio when nothing was written.
						swStat.WriteLine("Nbre d'enreg.traités correctement                    :{0}  ({1})", this.nbok, ((double)this.nbok / this.nblsor).ToString("0.00%", CultureInfo.InvariantCulture));
					}
					else
					{
						swStat.WriteLine("Pas d'enreg.traité correctement");
					}
					swStat.WriteLine(string.Empty.PadLeft(80, '+'));
					swStat.WriteLine(string.Empty.PadLeft(80, '='));
					swStat.WriteLine("+ Légende : + erreurs rencontrées lors du traitement ");
					swStat.WriteLine();
					swStat.WriteLine();
					swStat.WriteLine();
					swStat.WriteLine("- Enregistrements qui n'existent pas issus du fichier ANOHOSPORS");
					swStat.WriteLine("    - Nbre d'enreg.qui figurent dans HOSPPMSI et qui ne sont pas dans ANOHOSPORS: {0}", this.nba20);
					swStat.WriteLine("    - Nbre d'enreg.qui figurent dans ANOHOSPORS et qui ne sont pas dans HOSPPMSI: {0}", this.nba10);
					if (this.nba14 != 0L)
					{
						swStat.WriteLine("    - Nbre d'enreg.anomalie identique de HOSPMSI vers ANOHOSPORS               : {0}", this.nba14);
					}
					if (this.nbladm != 0L)
					{
						swStat.WriteLine("    - Nbre d'enreg.en double dans ANOHOSPORS                                   : {0}", this.nbladm);
					}
					swStat.WriteLine("+ Nbre d'enreg.liés à un code erreur                         : {0}", this.nbcrc);
				}
				catch
				{
					// Any failure during the run surfaces as this exception, whose message carries
					// the two read flags at the moment of failure.
					throw new Exception(string.Format("ReadTabHosp : {0} {1}", bforceReadAnoFile, bforceReadHospFile));
				}
			}
			finally
			{
				// Closes whichever streams were opened, including when a constructor failed
				// partway through opening them.
				if (srAnoFile != null)
				{
					srAnoFile.Close();
				}
				if (srHospFile != null)
				{
					srHospFile.Close();
				}
				if (swResult != null)
				{
					swResult.Close();
				}
				if (swStat != null)
				{
					swStat.Close();
				}
				if (swErr != null)
				{
					swErr.Close();
				}
			}
		}
		/// <summary>
		/// Public entry point: AnoHospFile, HospPmsiFile and OutputDir must be set first. Both
		/// inputs must exist, and the output directory is created if missing before the merge runs.
		/// </summary>
		public void Process()
		{
			try
			{
				if (!File.Exists(this.AnoHospFile))
				{
					throw new FileNotFoundException("File outputFile does not exist", this.AnoHospFile);
				}
				if (!File.Exists(this.HospPmsiFile))
				{
					throw new FileNotFoundException("File inputFile does not exist", this.HospPmsiFile);
				}
				if (!Directory.Exists(this.OutputDir))
				{
					Directory.CreateDirectory(this.OutputDir);
				}
				this.Process1();
			}
			catch
			{
				throw;
			}
		}
	}
}
