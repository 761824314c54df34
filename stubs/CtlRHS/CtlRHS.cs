// Stand-in for the RHS coherence control engine CtlRHS (plain): no coherence rules; a line too short for the
// RHS fields goes to the non-formatted file, a line of another FINESS to the error file, a line whose UM entry
// date falls after the period to neither; the others are copied to the output. The counts are computed so.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace QUATEVIA.API.PP.SSR.GENRHA
{
    public class CtlRHS
    {
        // Fin du dernier champ lu (jours de présence) et position de la date d'entrée dans l'UM (jjmmaaaa).
        private const int LG_MIN_RHS = 115;
        private const int POS_DATE_ENT_UM = 82;

        public long NB_RHS_ERRFORMAT { get; private set; }
        public long NB_RHS_HORSPERIODE { get; private set; }

        /// <summary>
        /// iPeriode : nombre de mois cumulés de l'année (0 = année entière).
        /// Sorties : lignes retenues, lignes lues, lignes en erreur (FINESS ou format).
        /// </summary>
        public bool ctlCoherRHS(string sFicEntree, string sFicSortie, string sFicErr, string sFicNonFmt, string sFiness,
                                int iPeriode, int iAnnee, out long lNbValides, out long lNbLus, out long lNbErr)
        {
            lNbValides = lNbLus = lNbErr = 0;
            NB_RHS_ERRFORMAT = NB_RHS_HORSPERIODE = 0;
            if (!File.Exists(sFicEntree))
                return false;

            DateTime dtFinPeriode = new DateTime(iAnnee, iPeriode == 0 ? 12 : iPeriode, 1).AddMonths(1);
            using (StreamReader srEnt = new StreamReader(sFicEntree, Encoding.Default))
            using (StreamWriter swSortie = new StreamWriter(sFicSortie, false, Encoding.Default))
            using (StreamWriter swErr = new StreamWriter(sFicErr, false, Encoding.Default))
            using (StreamWriter swNonFmt = new StreamWriter(sFicNonFmt, false, Encoding.Default))
            {
                string sLigne;
                DateTime dtEntUM;
                while ((sLigne = srEnt.ReadLine()) != null)
                {
                    lNbLus++;
                    if (sLigne.Length < LG_MIN_RHS)
                    {
                        NB_RHS_ERRFORMAT++;
                        lNbErr++;
                        swNonFmt.WriteLine(sLigne);
                    }
                    else if (sLigne.Substring(0, 9) != sFiness)
                    {
                        lNbErr++;
                        swErr.WriteLine("Ligne {0} : FINESS {1} différent de {2}", lNbLus, sLigne.Substring(0, 9), sFiness);
                    }
                    else if (DateTime.TryParseExact(sLigne.Substring(POS_DATE_ENT_UM, 8), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtEntUM)
                             && dtEntUM >= dtFinPeriode)
                    {
                        NB_RHS_HORSPERIODE++;
                    }
                    else
                    {
                        lNbValides++;
                        swSortie.WriteLine(sLigne);
                    }
                }
            }
            return true;
        }
    }
}
