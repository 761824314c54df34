/*
 * Collects report sections and writes them as one HTML page in the configured log directory. Each
 * OLogDetail becomes a section: its label is a clickable header, the text file named by its sLog
 * is copied into a collapsible block, and each of its OLogLien items becomes a link row. OCnfCurr
 * must be set before GenereLog, because the output path comes from that config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using commun;

namespace traitement.rapport
{
    public class OLog : List<OLogDetail>
    {
        /// <summary>
        /// Set only through OCnfCurr and null until then, so reading sLogTraitXML before that
        /// throws a NullReferenceException.
        /// </summary>
        private configuration.OConfig CnfCurr;
        private string LogTrait = String.Empty;

        public OLog()
        {
            LogTrait = string.Empty;
        }

        /// <summary>
        /// Config
        /// </summary>
        public configuration.OConfig OCnfCurr { set { CnfCurr = value; } }

        /// <summary>
        /// chemin de génération du fichier de log
        /// </summary>
        public string sLogTraitXML { get { return CnfCurr.sDirLog + @"\LogRHA2008.htm"; } }

        /// <summary>
        /// Génération du fichier de log
        /// </summary>
        public void GenereLog()
        {

            // Append is false, so each run overwrites the previous report. The writer is opened
            // outside the try, so failing to open the file is not wrapped in OException.
            StreamWriter swRaptt = new StreamWriter(sLogTraitXML, false, System.Text.Encoding.Default);

            try
            {
                swRaptt.WriteLine("<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 3.2//EN'><html class=" + '"' + "client-js" + '"' + " lang=" + '"' + "fr" + '"' + ">");
                // fcMemo shows a hidden block and sets the marker to '+', or hides a visible block
                // and sets it to '-'. Its third argument is unused.
                swRaptt.WriteLine("<Head><script language=" + '"' + "JavaScript" + '"' + ">function fcMemo($i, $sl, $sc){ if( document.getElementById($i).style.display == 'none' ){ document.getElementById($i).style.display = 'block'; document.getElementById($sl).innerText = '+'; }else{ document.getElementById($i).style.display = 'none'; document.getElementById($sl).innerText = '-'; } }</script></Head><body style=" + '"' + "font-family: Calibri, Tahoma, Geneva, sans-serif; color:black;" + '"' + ">");
                swRaptt.WriteLine("<H3>R&eacute;alisation de la recette <span style='background-color: #FFFF99'>RHA 2008 vs 2009</span></H3>");

                for (int iNumeroRapport = 0; iNumeroRapport < this.Count; iNumeroRapport++)
                {

                    swRaptt.WriteLine("<table>");

                    // Ids built from the index, such as sL0 and d0, tie each marker cell to its
                    // block. The block has no inline display style at first, so the first click
                    // hides it.
                    swRaptt.WriteLine("<tr><td id='sL{0}' onclick=\"fcMemo('d{0}', 'sL{0}', 'd{0}')\">-</td>", iNumeroRapport.ToString());
                    swRaptt.WriteLine("<td><b  style='background-color: #FFFF99;'>{0}</b></td></tr>", this[iNumeroRapport].sLib);

                    swRaptt.WriteLine("<tr><td></td><td><div id='d{0}'>", iNumeroRapport.ToString());
                    // The section's log text is inserted as it is, and a missing file yields an
                    // empty block.
                    swRaptt.WriteLine(sLireLog(this[iNumeroRapport].sLog));
                    swRaptt.WriteLine("</div></td></tr><tr><td></td><td border='0px'><table border='0px'>");

                    for (int j = 0; j < this[iNumeroRapport].Count; j++)
                    {
                        // The link label serves as both href and visible text.
                        swRaptt.WriteLine("<tr><td><a href='{0}' target='_blank'>{0}</a></td><td style='color :gray;'> {1} </td></tr>", this[iNumeroRapport][j].sLib, this[iNumeroRapport][j].sLog);
                    }
                    swRaptt.WriteLine("</table></td></tr></table>");
                }

                swRaptt.WriteLine("</body></HTML>");
            }
            catch (Exception Ex)
            {
                throw new OException("Erreur durant la génération du rapport" + Environment.NewLine + Ex.Message,Ex);
            }
            finally
            {
                swRaptt.Close();
            }
        }

        /// <summary>
        /// destructeur
        /// </summary>
        public void Dispose()
        {
            foreach (OLogDetail log in this)
            {
                log.Dispose();
            }
        }

        /// <summary>
        /// écrit le contenu d'un fichier log txt
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        private string sLireLog(string sPath)
        {
            string sLogLine = string.Empty;
            StringBuilder sLogTraitement = new StringBuilder();
            FileInfo fiLog = new FileInfo(sPath);

            if (fiLog.Exists)
            {
                //Lecture du fichier de log spécifique au dossier
                StreamReader sReader = new StreamReader(sPath, System.Text.Encoding.Default);

                try
                {
                    while ((sLogLine = sReader.ReadLine()) != null)
                    {
                        // Every line is re-terminated with Environment.NewLine, so a last line
                        // without a newline gains one.
                        sLogTraitement.Append(sLogLine + Environment.NewLine);
                    }

                    // Finally still runs after this return and closes the reader. The builder is
                    // cleared only after ToString has produced the result.
                    return sLogTraitement.ToString();
                }
                catch (Exception ex)
                {
                    throw new OException("Erreur à la lecture du fichier de log" + Environment.NewLine + ex.Message, ex);
                }
                finally
                {
                    //fermeture du Stream
                    sReader.Close();
                    sLogLine = null;
                    sLogTraitement.Remove(0, sLogTraitement.Length);
                    sLogTraitement = null;
                }
            }

            // A missing log file is not an error here.
            return string.Empty;
        }
    }
}
