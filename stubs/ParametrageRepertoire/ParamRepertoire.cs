// Stand-in for the folder-settings library Quatevia.Commun.ParametrageRepertoire (real):
// write test on a folder, user-scoped folder settings, recursive copy.
using System;
using System.IO;

namespace Quatevia.Commun.ParametrageRepertoire
{
    public static class ParamRepertoire
    {
        /// <summary>Vrai si un fichier peut être créé puis supprimé dans le répertoire.</summary>
        public static bool VerifAuthorisationRep(string sRepertoire)
        {
            try
            {
                string sFicTest = Path.Combine(sRepertoire, Path.GetRandomFileName());
                File.WriteAllText(sFicTest, string.Empty);
                File.Delete(sFicTest);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Enregistre les répertoires dans les paramètres utilisateur ; un argument null laisse la valeur en place.</summary>
        public static void SaveParamRepertoire(string sRepTravail, string sRepSauvegarde, string sRepLog)
        {
            Properties.Settings oSettings = Properties.Settings.Default;
            if (sRepTravail != null) oSettings.RepertoireTravail = sRepTravail;
            if (sRepSauvegarde != null) oSettings.RepertoireSauvegarde = sRepSauvegarde;
            if (sRepLog != null) oSettings.RepertoireLog = sRepLog;
            oSettings.Save();
        }

        /// <summary>Copie récursive du contenu de sSource dans sDestination (fichiers écrasés).</summary>
        public static void CopierVersRepertoire(string sSource, string sDestination)
        {
            if (Path.GetFullPath(sSource) == Path.GetFullPath(sDestination)) return;
            Directory.CreateDirectory(sDestination);
            foreach (string sFic in Directory.GetFiles(sSource))
                File.Copy(sFic, Path.Combine(sDestination, Path.GetFileName(sFic)), true);
            foreach (string sRep in Directory.GetDirectories(sSource))
                CopierVersRepertoire(sRep, Path.Combine(sDestination, Path.GetFileName(sRep)));
        }
    }
}
