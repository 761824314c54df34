using System;
using System.Collections.Generic;
using commun;

namespace traitement.rapport
{
    /// <summary>
    /// Objet décrivant le détail du log
    /// </summary>
    public class OLogDetail : List<OLogLien>
    {
        //sLib : lib du sommaire
        public string sLib = String.Empty;

        /// <summary>
        /// Contenu log (format texte)
        /// </summary>
        public string sLog = String.Empty;
        /// <summary>
        /// Constructeur
        /// </summary>
        public OLogDetail()
        {
            //Init variables
            sLib = string.Empty;
            // Both fields start empty, so OLog writes empty strings rather than throwing on null.
            sLog = string.Empty;
            //Init Propriétés
            sLib = string.Empty;
            sLog = string.Empty;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="sLibSommaire">lib du sommaire</param>
        /// <param name="sLogContent">contenu du log</param>
        public OLogDetail(string sLibSommaire, string sLogContent)
        {
            //Init variables
            sLib = string.Empty;
            sLog = string.Empty;
            //Init Propriétés
            sLib = sLibSommaire;
            // sLogContent is used by OLog as the path of a text file to embed, not as the log
            // text.
            sLog = sLogContent;   
        }

        /// <summary>
        /// destructeur
        /// </summary>
        public void Dispose()
        {
            // This is not IDisposable. It only clears references and cascades to the links.
            sLib = null;
            sLog = null;

            foreach (OLogLien l in this)
                l.Dispose();
        }
    }
}
