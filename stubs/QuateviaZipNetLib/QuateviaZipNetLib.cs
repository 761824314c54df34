// Stand-in for QuateviaZipNetLib (real): zips the folder FolderToZip into ZipFileName with System.IO.Compression.
using System.IO.Compression;

namespace QUATEVIA.API.PP.Commun.Utils
{
    public class QuateviaZipNetLib
    {
        public string FolderToZip { get; set; }
        public string ZipFileName { get; set; }

        public void ZipFolder()
        {
            ZipFile.CreateFromDirectory(FolderToZip, ZipFileName);
        }
    }
}
