using System;

namespace QUATEVIA.API.PP.SSR.FICHCOMP
{
    /// <summary>
    /// Semaine d'un séjour rapprochée de sa ligne TRA.
    /// </summary>
    public class RefInfosStabilite
    {
        public string sAnnee;
        public DateTime dDate_Ent_Sej;
        public DateTime dDate_Sor_Sej;
        public DateTime dDateNaiss;
        public string sNumSej;
        public string sSexe;
        public string sTypeHosp;
        public int iNumSeqRHS;
        public string sNumSeqRHA;
    }
}
