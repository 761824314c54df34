namespace genrha2008.commun
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Appels aux dll externes : Genrha, ...
    /// </summary>
    public class AppelDllExternes
    {
        #region GENRHA

        /// <summary>
        /// Permet d'appeler la création du fichier RHS pour un mois        
        /// </summary>
        /// <param name="FicEntree">fichier en entrée</param>
        /// <param name="FicSortie">fichier en sortie</param>
        /// <param name="Mois">le mois du RSS en cours</param>
        /// <param name="Annee">L'année du RSS en cours</param>
        /// <param name="TypTraitement">type de traitement</param>
        /// <param name="VerGenrha">version de Genrha</param>
        /// <param name="RepSortie">Repertoire de sortie</param>
        /// <param name="RepTable">Repertoire des tables</param>
        /// <returns>code retour de la DLL</returns>
        [DllImport("genrha.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int genrha(string FicEntree, string FicSortie, string Mois, string Annee, string TypTraitement, string VerGenrha, string RepSortie, string RepTable); 

        /// <summary>
        /// Appel de la fonction genrha de la DLL Genrha pour créer un fichier RHS
        /// </summary>
        /// <param name="FicEntree">fichier en entrée</param>
        /// <param name="FicSortie">fichier en sortie</param>
        /// <param name="Mois">le mois du RSS en cours</param>
        /// <param name="Annee">L'année du RSS en cours</param>
        /// <param name="TypTraitement">type de traitement</param>
        /// <param name="VerGenrha">version de Genrha</param>
        /// <param name="RepSortie">Repertoire de sortie</param>
        /// <param name="RepTable">Repertoire des tables</param>
        /// <returns>code retour de la DLL</returns>
        /// <exception cref="System.Exception">en cas d'erreur</exception>        
        public static int goGenrha(string FicEntree, string FicSortie, string Mois, string Annee,
                                                string TypTraitement, string VerGenrha, string RepSortie, string RepTable)
        {
            try
            {
                // A nonzero return code is passed back as is, not thrown. Only managed exceptions
                // raised by the call are rewrapped. The new exception keeps the message, but the
                // original type and stack are lost.
                return genrha(FicEntree, FicSortie, Mois, Annee, TypTraitement, VerGenrha, RepSortie, RepTable);
            }
            catch (Exception ex)
            {                
                throw new Exception("Erreur dans l'appel de la méthode goGenrha de la DLL Genrha" + Environment.NewLine +
                                    ex.Message);
            }
        }
        #endregion

        #region No_semaine

        /// <summary>
        /// Trouver le numéro de semaine d'un séjour
        /// </summary>
        /// <param name="drep">date du séjour</param>
        /// <returns>numéro de semaine</returns>
        [DllImport("nosem.dll", CallingConvention = CallingConvention.StdCall)]
        static extern int no_semaine(string drep);

        /// <summary>
        /// Appel de la fonction no_semaine de la DLL nosem pour calculer le numéro de semaine 
        /// </summary>
        /// <param name="drep">date du séjour</param>
        /// <returns>numéro de semaine</returns>        
        public static int CalculNumSem(string drep)
        {
            // Not wrapped. A missing nosem.dll or entry point throws DllNotFoundException or
            // EntryPointNotFoundException straight to the caller. StdCall here and Cdecl for
            // genrha must match how each DLL exports its function. Without a CharSet, both imports
            // marshal strings as ANSI.
            return no_semaine(drep);
        }
        #endregion
    }
}
