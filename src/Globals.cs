using System.IO;

namespace Realtime.Common.Resources
{
    public static class Globals
    {
        #region Licence

        /// <summary>
        /// Full path of the licence file: by default in the folder of the toolkit's assembly; a
        /// host program may set another.
        /// </summary>
        public static string LicenseFile { get; set; } = Path.Combine(Path.GetDirectoryName(typeof(Globals).Assembly.Location), "Realtime.Toolkit.lic");

        /// <summary>
        /// False until a licence check succeeds.
        /// </summary>
        public static bool LicenceValid { get; set; } = false;

        #endregion
    }
}
