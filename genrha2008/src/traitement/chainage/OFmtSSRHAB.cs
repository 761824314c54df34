using System;

namespace traitement.chainage
{
    /// <summary>
    /// Reads one fixed-width record. Stay number is at 0–6, Monday date at 7–14, entry date at
    /// 15–22, exit date at 23–30, SRHA at 37–45 and sequence at 52–58.
    /// </summary>
    public class OFmtSSRHAB
    {
        //déclaration positions et longueurs
        const int POS_NUMSEJ = 0;
        const int POS_DATELUNDI  = 7;
        const int POS_DATEENTREE = 15;
        const int POS_SRHA = 37;
        const int POS_NUMSEQ = 52;

        const int LG_DATELUNDI = 8;
        const int LG_DATEENTREE = 8;
        const int LG_NUMSEJ = 7;
        const int LG_FINESS = 9;
        const int LG_NUMSEQ = 7;

        private string sEngtSsrhab = string.Empty;
        
        public OFmtSSRHAB(string ligne)
        {
            sEngtSsrhab = string.Empty;

            sEngtSsrhab = ligne;
        }

        /// <summary>
        /// Numéro de séjour
        /// </summary>
        public string sNumSej { get { return sEngtSsrhab.Substring(POS_NUMSEJ,LG_NUMSEJ).Trim(); } }

        /// <summary>
        /// Numéro de séquence
        /// </summary>
        public string sNumSeq { get { return sEngtSsrhab.Substring(POS_NUMSEQ,LG_NUMSEQ).Trim(); } }

        /// <summary>
        /// Numéro Finess (N° SRHA)
        /// </summary>
        public string sFiness { get { return sEngtSsrhab.Substring(POS_SRHA,LG_FINESS); } }

        /// <summary>
        /// Date lundi
        /// </summary>
        public string sDateRef { get { return sEngtSsrhab.Substring(POS_DATELUNDI,LG_DATELUNDI); } }

        /// <summary>
        /// Mois lundi
        /// </summary>
        public string sMoisLundi { get { return sDateRef.Substring(2, 2); } }

        /// <summary>
        /// Année lundi
        /// </summary>
        public string sAnneeLundi { get { return sDateRef.Substring(4, 4); } }

        /// <summary>
        /// Numéro serveur
        /// </summary>
        public string sSHA { get { return sEngtSsrhab.Substring(POS_SRHA, sEngtSsrhab.Length - POS_SRHA); } }

        /// <summary>
        /// Date d'entrée
        /// </summary>
        public string sDateEntree { get { return sEngtSsrhab.Substring(POS_DATEENTREE, LG_DATEENTREE); } }

        /// <summary>
        /// Date de sortie : ajouté pour cas de test de date a partir (en seconde bannette)
        /// </summary>
        public string sDateSortie { get { return sEngtSsrhab.Substring(23,8); } }

        /// <summary>
        /// Réinitialise l'enregistrement
        /// </summary>
        /// <param name="sEnrgt"></param>
        public void Init(string sEnrgt)
        {
            // Lets one instance be reused across records without allocating a new one for each
            // line.
            sEngtSsrhab = sEnrgt;
        }

        /// <summary>
        /// destructeur
        /// </summary>
        public void Dispose()
        {
                sEngtSsrhab = null;
        }
    }
}
