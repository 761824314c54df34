/*
 * Passes a file name to the native trific export of trific.dll (cdecl) and returns its int result
 * and the two counts it fills.
 */
#region using
using System.Runtime.InteropServices;
#endregion using

public class CTrier
{
    [DllImport("trific.dll", EntryPoint = "trific", CallingConvention = CallingConvention.Cdecl)]
    private static extern int Trific(string sNomFicSSP, out ulong dNbLigTT, out ulong dNbLigFilt);
    
    public int LanceTri(string sNomFicSSP, out ulong dNbLigTT, out ulong dNbLigFilt)
    {
        return Trific(sNomFicSSP, out dNbLigTT, out dNbLigFilt);
    }
}
