namespace configuration.format
{
    /// <summary>
    /// Pièces des libellés de période de la liste des périodes (OGestionInterface.CreaPeriode) :
    /// "29/Déc au 25/Mar (Période 3)", puis "Période : Année" pour l'année entière ; sans blanc en tête,
    /// car le fichier INI rend le libellé (Libp) sans ses blancs et la liste doit le retrouver.
    /// </summary>
    public class OFmtInterface
    {
        public static string[] Mois = { "Jan", "Fév", "Mar", "Avr", "Mai", "Jun", "Jul", "Aoû", "Sep", "Oct", "Nov", "Déc" };
        public static string sFmtnPeriode = "Période ";
        public static string sFmtdecalPeriode = "";
        public static string sFmtfdecalPeriode = " au ";
        public static string sFmtsuffPeriode = " (";
        public static string sFmtfsuffPeriode = ")";
        public static string sFmtfdeclAnneePiod = ": Année";
    }
}
