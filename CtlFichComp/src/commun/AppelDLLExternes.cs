using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace commun
{
    /// <summary>
    /// Classe pour l'appel des DLL externes
    /// </summary>
    public class AppelDllExternes
    {
        /// <summary>
        /// Appel de la DLL Genrha
        /// </summary>
        [DllImport("genrha.dll", EntryPoint = "genrha", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 Genrha(
            String FicEntree,
            String FicSortie,
            String Mois,
            String Annee,
            String TypTraitement,
            String VerGenrha,
            String RepSortie,
            String RepTable);

        /// <summary>
        /// Appel de la DLL pour le calcul du numero de la semaine
        /// </summary>
        [DllImport("nosem.dll", EntryPoint = "no_semaine", CallingConvention = CallingConvention.StdCall)]
        static extern Int32 NoSemaine(
            String drep
            );

        /// <summary>
        /// Appel de Genrha
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static public Int32 goGenrha(
            String FicEntree,
            String FicSortie,
            String Mois,
            String Annee,
            String TypTraitement,
            String VerGenrha,
            String RepSortie,
            String RepTable)
        {
            // The native call can fail at load or marshalling time, for example with a missing DLL
            // or entry point, so it is kept inside this try.
            try
            {
                // Strings are passed with the default ANSI marshalling and the cdecl convention,
                // so they must match the native signature. The Int32 result is returned unchanged
                // to the caller.
                return Genrha(FicEntree,
                                FicSortie,
                                Mois,
                                Annee,
                                TypTraitement,
                                VerGenrha,
                                RepSortie,
                                RepTable);
            }
            catch (Exception Err)
            {
                // The original exception is not kept as InnerException. Only its message survives,
                // after the FP-184-501 code and a line break.
                throw new Exception("FP-184-501 : Erreur lors de l'appel de Genrha " + Environment.NewLine + Err.Message);
            }
        }

        /// <summary>
        /// Calcul du numero de la semaine
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static public Int32 CalculNumSem(String drep)
        {
            // There is no wrapping here, so a load or call failure reaches the caller as the raw
            // interop exception.
            return NoSemaine(drep);
        }
    }
}
