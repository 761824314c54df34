// Stand-in for the CRC32 class used by MagicSign (real): hands on to System.IO.Hashing.Crc32.
using System.Text;

public static class CRC32
{
    /// <summary>
    /// Rien à préparer : la table est tenue par System.IO.Hashing.
    /// </summary>
    public static void Init()
    {
    }

    /// <summary>
    /// CRC32 de la chaîne (octets ANSI), en 4 octets poids faible d'abord.
    /// </summary>
    public static byte[] Crc32(string sDonnees)
    {
        return System.IO.Hashing.Crc32.Hash(Encoding.Default.GetBytes(sDonnees));
    }
}
