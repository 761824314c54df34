/*
 * Gives the program three named log4net loggers, reached through static methods: trace writes at
 * Debug level, fatal at Fatal and query at Info. The static constructor and ReConfigure follow the
 * same steps. Each deletes the three log files under RepLog and then loads the log4net settings
 * from the application config file, so logging starts from empty files. ReConfigure also shuts
 * log4net down first. RepLog must be set before ReConfigure is called for the deletion to reach
 * the right folder.
 */
#region using
using System;
using System.IO;
using System.Windows.Forms;
using log4net.Config;
using log4net;
#endregion using

namespace commun
{
    public class GenrhaManager
    {
        #region members
        public static string RepTrav;
        #endregion members
        #region members
        /// <summary>
        /// Joined directly to the file names, so it needs its trailing directory separator; a null
        /// value concatenates as empty, leaving the names relative to the current directory.
        /// </summary>
        public static string RepLog;

        private static readonly ILog traceLogger;


        private static readonly ILog errorLogger;


        private static readonly ILog queryLogger;
		#endregion

		#region methodes
		/// <summary>
		/// Runs on the first use of any static member, even an assignment to RepLog, so RepLog is
		/// still null when the files are deleted here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static GenrhaManager()
        {
            traceLogger = LogManager.GetLogger("trace");
            errorLogger = LogManager.GetLogger("error");
            queryLogger = LogManager.GetLogger("query");
            // Any failure in deletion or configuration is swallowed, so the type initializer never
            // throws.
            try
            {
                // effacement des fichiers log
                _deleteFile();
                // réinitialisation puis lecture de la configuration log4net
                XmlConfigurator.Configure();
                log4net.Appender.IAppender[] appenders = traceLogger.Logger.Repository.GetAppenders();

                foreach (log4net.Appender.RollingFileAppender appender in appenders)
                {
                    switch (appender.Name)
                    {
                        case "trace":
                        case "query":
                        case "error":
                            break;
                    }
                }
            }
            catch (System.Exception)
            {
                // rien à faire
            }
        }

		/// <param name="message"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void trace(string message)
		{
			// Debug level, so the message appears only if the trace logger's configured threshold
			// lets it through.
			traceLogger.Debug(message);
		}
        

        /// <param name="message"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void fatal(string message)
        {
            errorLogger.Fatal(message);
        }


		/// <param name="query"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void query(string query)
		{
			queryLogger.Info(query);
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ReConfigure()
		{
			try
			{
				// Closes the appenders first so the log files are released before they are deleted
				// and recreated.
				LogManager.Shutdown();
				// ---1--- effacement dez fichiers log !
				_deleteFile();
				// ---2---
				// réinitialisation puis lecture de la configuration log4net
				XmlConfigurator.Configure();
				log4net.Appender.IAppender[] appenders = traceLogger.Logger.Repository.GetAppenders();

				foreach (log4net.Appender.RollingFileAppender appender in appenders)
				{
					switch (appender.Name)
					{
						case "trace":
						case "query":
						case "error":
							break;
					}
				}
			}
			catch (System.Exception)
			{
				// rien à faire
			}

		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void _deleteFile()
		{
			if(File.Exists(RepLog + @"log_trace.txt"))
			{
				File.Delete(RepLog + @"log_trace.txt");
			}
			if(File.Exists(RepLog + @"log_error.txt"))
			{
				File.Delete(RepLog + @"log_error.txt");
			}
			if(File.Exists(RepLog + @"log_query.txt"))
			{
				File.Delete(RepLog + @"log_query.txt");
			}
		}
		#endregion
	}
}
