using System;

namespace commun
{
    public class OAnyToAnsi
    {
        public OAnyToAnsi()
        {
        }

        /// <summary>
        /// Conversion ANSI du fichier passé en paramètre
        /// </summary>
        /// <param name="sFicEntree">Fichier a transformé</param>
        /// <param name="sFicSortie">Fichier converti</param>
        /// <param name="sFicLog">Fichier anomalies</param>
        /// <param name="iNbCarMin">Nombre de caractères mini par ligne</param>
        /// <param name="iNbCarMax">Nombre de caractères maxi par ligne</param>
        public void CreaAny2Ansi(string sFicEntree, string sFicSortie, string sFicLog, int iNbCarMin, int iNbCarMax)
        {
            try
            {
                QUATEVIA.API.PP.UTILS.Any2ansi OAny2ansi = new QUATEVIA.API.PP.UTILS.Any2ansi();
                
                long iTotLigCons = 0;
                long iTotLigOk = 0;
                long iTotLigKo = 0;

                // Lines are counted by the library, which reports consulted, accepted and rejected
                // totals back through the ref arguments.
                int iRetCode=OAny2ansi.any2ansi(sFicEntree, sFicSortie, sFicLog, true, iNbCarMin, iNbCarMax, ref iTotLigCons, ref iTotLigOk, ref iTotLigKo);
                OAny2ansi = null;

                // Return codes other than 1, 2 and 3 fall through to the line-count checks.
                switch (iRetCode)
                {
                    case 01:
                         throw new Exception("Erreur interne dll any2ansi, probléme sur le fichier source" + Environment.NewLine);
                    case 02:
                         throw new OException("Nombre de caractéres mini invalide" + Environment.NewLine);
                    case 03:
                         throw new OException("Nombre de caractéres maxi invalide" + Environment.NewLine);
                }

                // Zero lines read means the input was empty or unreadable; if every line read was
                // rejected, the output holds no usable line.
                if (iTotLigCons == 0)
                {
                    throw new OException("Pas de lignes lues sur le fichier " + sFicEntree + Environment.NewLine);
                }
                else if (iTotLigCons == iTotLigKo)
                {
                    throw new OException("Pas de lignes OK dans le fichier " + sFicSortie + Environment.NewLine);
                }

            }
            catch (Exception e)
            {
                // Every failure, including OException, is rewrapped as a plain Exception that
                // carries the caught exception.
                throw new Exception("Erreur interne de conversion Ansi de ce fichier " + Environment.NewLine + e.Message, e);
            }
        }

    }
}
