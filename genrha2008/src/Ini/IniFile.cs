/*
 * Reads and writes key/value pairs in one INI file through the Windows kernel32 profile-string
 * functions. Every read and write uses the path given to the constructor.
 */
using System.Text;
using System.Runtime.InteropServices; 

namespace Ini
{
    public class IniFile
    {
        public string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
        string key, string val, string filePath);

        [DllImport("kernel32")]

        private static extern int GetPrivateProfileString(string section,

                string key, string def,
                StringBuilder retVal, int size, string filePath);

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        /// <summary>
        /// Values longer than the 13000-character buffer come back cut short. A missing key or file
        /// yields an empty string because the default passed is empty.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(13000);

            GetPrivateProfileString(Section, Key, "", temp, 13000, this.path);
            return temp.ToString();
        }
    }
}
