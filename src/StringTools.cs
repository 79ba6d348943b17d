using System.Globalization;
using Realtime.Common.Toolkit.Properties;

namespace Realtime.Common.Toolkit
{
    public static class StringTools
    {
        #region Public String Methods

        /// <summary>
        /// The parsed number, or pintDefault when the text is not an integer.
        /// </summary>
        public static int StringToInteger(string pstrValue, int pintDefault)
        {
            int lintReturn = pintDefault;

            if (!int.TryParse(pstrValue, out lintReturn))
            {
                lintReturn = pintDefault;
            }
            return lintReturn;
        }

        /// <summary>
        /// Whether the text parses as a number with the given styles.
        /// </summary>
        public static bool IsNumeric(string pstrValue, NumberStyles pstyNumberStyles)
        {
            double ldblValue;
            return double.TryParse(pstrValue, pstyNumberStyles, NumberFormatInfo.CurrentInfo, out ldblValue);
        }

        #endregion
        #region Secrets

        /// <summary>
        /// The toolkit's secret for an index, read from its settings, which the host program's
        /// .config file fills: 1 is the key of the licence-validated file and of the evaluation
        /// monitor. Any other index gives an empty string.
        /// </summary>
        public static string GetSomeSuch(int pintIndex)
        {
            string lstrReturn = string.Empty;

            if (pintIndex == 1)
            {
                lstrReturn = Settings.Default.SomeSuch1;
            }
            return lstrReturn;
        }

        /// <summary>
        /// The password of the update FTP account, read from the toolkit's settings.
        /// </summary>
        public static string GetSomeSuch()
        {
            return Settings.Default.SomeSuch;
        }

        #endregion
    }
}
