using System;
using System.Collections.Generic;
using System.Linq;
using QUATEVIA.API.PP.COMMUN.CtlFichComp;
using System.Globalization;

namespace CtlFichComp.COMMUN
{
    /// <summary>
    /// Configuration of application
    /// </summary>
    public class OConfig
    {
        /// <summary>
        /// Returns Assembly version like X.X.X
        /// </summary>
        public static string AssemblyVersion
        {
            get
            {
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
            }
        }
    }
}
namespace QUATEVIA.API.PP.COMMUN.CtlFichComp
{
    /// <summary>
    /// Static function use in Libitem and programm files
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Data format use in text files
        /// </summary>
        public static string DATE_FORMAT = "ddMMyyyy";

        /// <summary>
        /// Data format use in errors files
        /// </summary>
        public static string DATE_FORMAT_4_TEXTFILE = "yyyyMMdd";

        /// <summary>
        /// Default begin date
        /// </summary>
        public static DateTime DATE_DEB_DEFAUT = new DateTime(1880, 1, 1);

        /// <summary>
        /// Default end date
        /// </summary>
        public static DateTime DATE_FIN_DEFAUT = new DateTime(2099, 12, 31);

        /// <summary>
        /// Culture used in DateTime
        /// </summary>
        public static CultureInfo DATE_PROVIDER = CultureInfo.InvariantCulture;

        /// <summary>
        /// Random keys generator
        /// </summary>
        private static Random random = new Random(DateTime.Now.Millisecond);

        /// <summary>
        /// Sample with simple random method                
        /// </summary>
        /// <param name="TailleEchan">Sample size</param>
        /// <param name="TaillePopu">Sample referential size</param>        
        public static IEnumerable<int> TAS(int TailleEchan, int TaillePopu)
        {
            List<int> TAS_LIST = new List<int>();
            int TailleReste = TailleEchan;
            IEnumerable<int> TAS_UNIQUE = null;
            if (TaillePopu > TailleEchan)
            {
                while (TailleReste != 0)
                {
                    for (int i = 0; i < TailleReste; i++)
                    {
                        TAS_LIST.Add(random.Next(0, TaillePopu));
                    }
                    // Distinct drops repeated draws, so only the shortfall is redrawn on the next
                    // pass. For example, a sample of 5 that yields 4 distinct positions draws 1
                    // more. The loop ends once the distinct count equals TailleEchan.
                    TAS_UNIQUE = TAS_LIST.Distinct<int>().OrderBy(f => f);
                    // TAS_UNIQUE is a deferred query over TAS_LIST, so Count() and every later
                    // enumeration re-read the whole list.
                    TailleReste = TailleEchan - TAS_UNIQUE.Count();
                }
            }
            else
                TAS_UNIQUE = Enumerable.Range(0, TaillePopu);
            return TAS_UNIQUE;
        }

        /// <summary>
        /// Convert ddMMyyyy string to DateTime
        /// </summary>
        /// <param name="str2parse">string to convert</param>
        /// <param name="default_datime">default DateTime</param>
        /// <returns>Returns converted DateTime if convertion successful, default_datime otherwise</returns>
        public static DateTime Parse2DateTimeOrDefault(string str2parse, DateTime default_datime)
        {
            try
            {
                // Positions are day, month and year, so "25122023" gives 25 December 2023. A null,
                // short or non-numeric string, or an impossible date, throws and is replaced by
                // the default.
                return new DateTime(int.Parse(str2parse.Substring(4, 4)), int.Parse(str2parse.Substring(2, 2)), int.Parse(str2parse.Substring(0, 2)));
            }
            catch
            {
                return default_datime;
            }
        }

        /// <summary>
        /// Compute last date of month from period and year
        /// </summary>
        /// <param name="period">period to use to compute date</param>
        /// <param name="year">year to use to compute date</param>
        /// <returns>Returns calculated date if successful, default date otherwise</returns>
        public static DateTime LastDayOfPeriod(int period, int year)
        {
            int l_INT_last_day;
            int l_INT_month;
            DateTime l_result;
            try
            {
                l_INT_last_day = 31;
                l_INT_month = period;
                switch (period)
                {
                    case 1:
                        l_INT_last_day = 31;
                        break;
                    case 2:
                        if (DateTime.IsLeapYear(year))
                            l_INT_last_day = 29;
                        else
                            l_INT_last_day = 28;
                        break;
                    case 3:
                        l_INT_last_day = 31;
                        break;
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        l_INT_last_day = 30;
                        break;
                    case 5:
                        l_INT_last_day = 31;
                        break;
                    case 7:
                        l_INT_last_day = 31;
                        break;
                    case 8:
                        l_INT_last_day = 31;
                        break;
                    case 10:
                        l_INT_last_day = 31;
                        break;
                    case 12:
                        l_INT_last_day = 31;
                        break;
                    default:
                        // Any period without its own case, for example 13 or 0, gives 31 December
                        // of the given year.
                        l_INT_month = 12;
                        break;
                }
                // A year outside 1 to 9999 makes this constructor throw, and the catch then
                // returns DATE_FIN_DEFAUT.
                l_result = new DateTime(year, l_INT_month, l_INT_last_day);
            }
            catch
            {
                l_result = DATE_FIN_DEFAUT;
            }
            return l_result;
        }

        /// <summary>
        /// Try to convert string to type T
        /// </summary>
        /// <param name="s">string to convert</param>
        /// <param name="defaultValue">Default value to return in case of failure</param>
        /// <typeparam name="T">type to return if convertion is successful</typeparam>                
        public static T SafeConvert<T>(string s, T defaultValue)
        {
            try
            {
                // Null and empty input return the default before ChangeType is reached.
                if (string.IsNullOrEmpty(s))
                    return defaultValue;
                // ChangeType formats with the current culture, so decimal separators follow the
                // machine's settings. A failed or unsupported conversion falls back to the
                // default.
                return (T)Convert.ChangeType(s, typeof(T));
            }
            catch
            {
                return defaultValue;
            }
        }

    }
}
