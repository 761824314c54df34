namespace QUATEVIA.API.PP.SSR.FICHCOMP
{
    /// <summary>
    /// Ligne d'une liste de référence (code seul ou "code;libellé").
    /// </summary>
    public static class InfosCodesMED
    {
        /// <summary>
        /// Rend le code sans ses blancs ; null pour une ligne vide.
        /// </summary>
        public static string Parse(string sLigne)
        {
            string sCode = sLigne.Split(';')[0].Trim();
            return sCode == string.Empty ? null : sCode;
        }
    }
}
