using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

namespace TACustomAction
{
    public class clsLog
    {
        static string strLogFilePath = Application.StartupPath + "\\ExecutionLog";

        public static void UpdateLog(string logText)
        {
            string logPath = strLogFilePath; 

            try         //Just in case it bombs
            {
                // The name holds month, day, year and hour, so each hour gets its own file, e.g.
                // 0315202414.txt.
                string fileDate = System.DateTime.Now.ToString("MMddyyyyHH");   

                // Create the directory if needed
                System.IO.Directory.CreateDirectory(logPath);   

                // Filename of the log file - create a new log file for each hour
                string logFileName = logPath + "\\" + fileDate + ".txt";

                // The string to add to the log
                string logEntry = System.Environment.NewLine;

                // Create a new text writer using the output stream.
                StreamWriter outStream = new StreamWriter(logFileName, true );

                // Write to the log
                outStream.Write(logText);
                // Entries are appended, each ended by a new line.
                outStream.Write(logEntry);

                // Close it off properly
                outStream.Close();
                outStream.Dispose();
            }
            catch
            {
                // A logging failure must not make the caller fail.
            }

        }

        public static void UpdateLog(string logText, string LogFolder)
        {
            string logPath = strLogFilePath;

            try         //Just in case it bombs
            {
                // An empty folder keeps the default log path; a null one also passes here and is
                // used as the path.
                if (LogFolder != string.Empty)
                {
                    logPath = LogFolder;
                }

                string fileDate = System.DateTime.Now.ToString("MMddyyyyHH");

                // Create the directory if needed
                System.IO.Directory.CreateDirectory(logPath);

                // Filename of the log file - create a new log file for each hour
                string logFileName = logPath + "\\" + fileDate + ".txt";

                // The string to add to the log
                string logEntry = System.Environment.NewLine;

                // Create a new text writer using the output stream.
                StreamWriter outStream = new StreamWriter(logFileName, true);

                // Write to the log
                outStream.Write(logText);
                outStream.Write(logEntry);

                // Close it off properly
                outStream.Close();
                outStream.Dispose();
            }
            catch
            {
                // A logging failure must not make the caller fail.
            }

        }
    }
}
