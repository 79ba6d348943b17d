using System.IO;
using Realtime.Common.Resources;

namespace Realtime.Common.Toolkit
{
    public static class FileTools
    {
        #region Public File Methods

        /// <summary>
        /// Full path of the file that records that the licence was validated on this computer,
        /// in the folder of Globals.LicenseFile.
        /// </summary>
        public static string GetILSValidFileNameFull()
        {
            return Path.Combine(Path.GetDirectoryName(Globals.LicenseFile), "Realtime.Toolkit.ilsvalid");
        }

        public static void WriteTextFile(string pstrFileName, bool pblnAppend, string pstrContent)
        {
            using (StreamWriter lswWriter = new StreamWriter(pstrFileName, pblnAppend))
            {
                lswWriter.Write(pstrContent);
            }
        }

        /// <summary>
        /// First line of the file, or an empty string when the file is empty.
        /// </summary>
        public static string GetFirstLine(string pstrFileName)
        {
            string lstrReturn = string.Empty;

            using (StreamReader lsrReader = new StreamReader(pstrFileName))
            {
                lstrReturn = lsrReader.ReadLine() ?? string.Empty;
            }
            return lstrReturn;
        }

        #endregion
    }
}
