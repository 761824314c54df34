namespace genrha2008.QUATEVIA.API.PP.COMMUN.MAGIC
{
    using System;

    public class MagicSign
    {
        /// <summary>
        /// Méthode actuellement utilisée : CRC32
        /// </summary>
        /// <returns>La Méthode doit renvoyer une chaine au format x8</returns>
        public static string MagicSign_8(String DataToSign)
        {
            String sRetourMagicSign;

            try
            {
                CRC32.Init();
                // The four CRC bytes are read as Int32 in machine byte order, then turned into
                // uppercase hex padded to eight digits. For example, 0xABC gives 00000ABC.
                sRetourMagicSign = BitConverter.ToInt32(CRC32.Crc32(DataToSign), 0).ToString( "X"	  ).PadLeft(8, '0');

            }
            catch 
            {
                throw ;
            }
            
            return sRetourMagicSign ;

        }
    }
}
