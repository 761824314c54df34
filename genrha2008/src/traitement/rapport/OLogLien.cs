using System;
using commun;

namespace traitement.rapport
{
    /// <summary>
    /// objet permettant de gérer la construction html du lien associé au log de traitement
    /// </summary>
    public class OLogLien
    {
        //sLib : nom du lien
        public string sLib = String.Empty;
        //sLog : texte associé au lien
        public string sLog = String.Empty;
        
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="sLibLink">Nom du lien</param>
        /// <param name="sLogLink">texte associé au lien</param>
        public OLogLien(string sLibLink, string sLogLink)
        {
            //Init variables
            sLib = string.Empty;
            // sLib becomes the link target and its label, sLog the grey note beside it.
            sLog = string.Empty;
            //Init Propriétés
            sLib = sLibLink;
            sLog = sLogLink;
            
        }

        /// <summary>
        /// destructeur
        /// </summary>
        public void Dispose()
        {
            // Afterwards both fields are null, and a report built from this instance would print
            // them empty.
            sLib = null;
            sLog = null;
        }
    }
}
