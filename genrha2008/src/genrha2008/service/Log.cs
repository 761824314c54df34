/*
 * Holds the fixed texts of the chaining log and error files as static read-only strings, so each
 * message is defined in one place.
 */
using System;

namespace genrha2008.service
{
    /// <summary>
    /// Lignes des fichiers de log et d'erreur du chaînage (OChainage.WriteLogs). Les en-têtes sont
    /// écrits tels quels ; les autres passent par string.Format avec les paramètres indiqués.
    /// </summary>
    internal static class Log
    {
        // {0} version MagicSign, {1} version Etape1, {2} date
        internal static readonly string ENTETE_CHAINAGE = "CHAINAGE DES FICHIERS - MagicSign {0} - Etape1 {1} - Date : {2}";

        internal static readonly string ANOH_MVS_FMT_ENTETE = "CONTROLE DU FORMAT DU FICHIER ANO-HOSP";
        /// <summary>
        /// The log variant takes one count; for example, string.Format(ANOH_MVS_FMT_LOG, 3) gives
        /// "Anonymisations au format invalide : 3".
        /// </summary>
        internal static readonly string ANOH_MVS_FMT_LOG = "Anonymisations au format invalide : {0}";
        /// <summary>
        /// The error variant puts a platform line break after its heading, so the list passed as
        /// {0} starts on its own line in the error file.
        /// </summary>
        internal static readonly string ANOH_MVS_FMT_ERR = "Numéros administratifs des anonymisations au format invalide :" + Environment.NewLine + "{0}";

        internal static readonly string CRC_ANOHOSP = "CONTROLE DE LA SIGNATURE DU FICHIER ANO-HOSP";
        internal static readonly string RES_CRC_ANOHOSP_LOG = "Anonymisations à la signature invalide : {0}";
        internal static readonly string RES_CRC_ANOHOSP_ERR = "Numéros administratifs des anonymisations à la signature invalide :" + Environment.NewLine + "{0}";

        internal static readonly string TRI_HOSPPMSI = "TRI DU FICHIER HOSP-PMSI";
        internal static readonly string TRI_ANOHOSP = "TRI DU FICHIER ANO-HOSP";
        internal static readonly string TRI_ANOPMSI = "TRI DU FICHIER ANO-PMSI";
        internal static readonly string TRI_SRHAB = "TRI DU FICHIER SSRHA";
        internal static readonly string DBL_PARFAITS = "Recherche des doublons parfaits :";
        internal static readonly string RES_RAS = "RAS";

        /// <summary>
        /// The two duplicate checks follow the same pattern as the format and signature checks: a
        /// header line, a count line for the log, and a heading followed by a list for the error
        /// file.
        /// </summary>
        internal static readonly string DBL_CLE_HOSP = "DOUBLONS DE NUMERO ADMINISTRATIF";
        internal static readonly string DBL_CLE_HOSP_LOG = "Numéros administratifs en doublon : {0}";
        internal static readonly string DBL_CLE_HOSP_ERR = "Numéros administratifs en doublon :" + Environment.NewLine + "{0}";
        internal static readonly string DBL_CLE_RHS = "DOUBLONS DE NUMERO DE SEJOUR";
        internal static readonly string DBL_CLE_RHS_LOG = "Numéros de séjour en doublon : {0}";
        internal static readonly string DBL_CLE_RHS_ERR = "Numéros de séjour en doublon :" + Environment.NewLine + "{0}";

        // {0} en entrée, {1} écartés, {2} en sortie, {3} en erreur
        internal static readonly string RES_ENR_ANOHOSP = "Enregistrements en entrée : {0} - écartés : {1} - en sortie : {2} - en erreur : {3}";
        /// <summary>
        /// Static read-only fields are set in textual order, so this alias must stay below
        /// RES_ENR_ANOHOSP; if it is moved above, it stays null. Both lines share one text with
        /// four placeholders.
        /// </summary>
        internal static readonly string RES_ENR_ANOPMSI = RES_ENR_ANOHOSP;
        // {0} lus, {1} retenus, {2} filtrés
        internal static readonly string RES_ENR_HOSPMSI_SRHAB = "Enregistrements lus : {0} - retenus : {1} - filtrés : {2}";
    }
}
