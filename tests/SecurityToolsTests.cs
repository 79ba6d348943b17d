/*
 * Tests the licence and security helpers with xUnit: reading and splitting the licence file, the
 * year and serial rules, the command gate, the post-trial extension days and the login check. The
 * constructor points Globals.LicenseFile at a fresh temporary folder and clears
 * Globals.LicenceValid. Dispose clears the flag again and deletes the folder with its contents.
 * Each test therefore starts with no licence file and no validated file, even though Globals is
 * static and shared.
 */
using System;
using System.IO;
using Realtime.Common.Resources;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;
using Xunit;

namespace Realtime.Common.Toolkit.Tests
{
    /// <summary>
    /// Each test gets its own licence folder, as a host program that sets Globals.LicenseFile.
    /// </summary>
    public class SecurityToolsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets a new folder name
        /// from a fresh GUID.
        /// </summary>
        private readonly string mstrFolder = Path.Combine(Path.GetTempPath(), "rtk-" + Guid.NewGuid().ToString("N"));

        public SecurityToolsTests()
        {
            Directory.CreateDirectory(mstrFolder);
            // FileTools.GetILSValidFileNameFull derives the validated-file path from this folder,
            // so that file moves with it.
            Globals.LicenseFile = Path.Combine(mstrFolder, "Realtime.Toolkit.lic");
            // A flag left true by an earlier test would make CommandProceed return true without
            // reading any licence, as CommandProceed_AlreadyValidated_Proceeds shows.
            Globals.LicenceValid = false;
        }

        public void Dispose()
        {
            // The flag is reset here too because one test sets it. The recursive delete also
            // removes the licence file and any validated file a test wrote.
            Globals.LicenceValid = false;
            Directory.Delete(mstrFolder, true);
        }

        #region Licence file

        [Fact]
        public void GetLicenceInfo_NoFile_GivesNoLicenseFileAndEmptyParts()
        {
            string lstrCode, lstrYear, lstrSerial, lstrCount;
            LicenceStatus lstatStatus = SecurityTools.GetLicenceInfo(out lstrCode, out lstrYear, out lstrSerial, out lstrCount);

            Assert.Equal(LicenceStatus.No_License_File, lstatStatus);
            // Joining the four parts checks in one assertion that every part came back empty
            // rather than null.
            Assert.Equal("", lstrCode + lstrYear + lstrSerial + lstrCount);
        }

        [Fact]
        public void GetLicenceInfo_FileRefusedByLicensing_GivesCorrupt()
        {
            // The text is a well-formed product string but not a licence the provider can read:
            // its GetLicense gives null. The status is therefore Corrupt, not No_License_File,
            // because the file exists.
            File.WriteAllText(Globals.LicenseFile, "A|2020|123|5");
            string lstrCode, lstrYear, lstrSerial, lstrCount;

            Assert.Equal(LicenceStatus.Corrupt, SecurityTools.GetLicenceInfo(out lstrCode, out lstrYear, out lstrSerial, out lstrCount));
            Assert.Equal("", lstrCode);
            // GetLicenseProductInfo likewise gives empty text when no licence can be read from the
            // file.
            Assert.Equal("", SecurityTools.GetLicenseProductInfo(Globals.LicenseFile));
        }

        [Theory]
        [InlineData("A|2020|123|5", "A", "2020", "123", "5")]
        [InlineData("A|2020", "A", "2020", "", "")]
        public void DisassembleProductInfo_SplitsOnBar(string pstrInfo, string pstrCode, string pstrYear, string pstrSerial, string pstrCount)
        {
            string lstrCode, lstrYear, lstrSerial, lstrCount;
            // Bar-separated fields fill code, year, serial and count in order. Missing trailing
            // fields come back as empty strings, as the second row shows.
            SecurityTools.DisassembleProductInfo(pstrInfo, out lstrCode, out lstrYear, out lstrSerial, out lstrCount);

            Assert.Equal(new[] { pstrCode, pstrYear, pstrSerial, pstrCount }, new[] { lstrCode, lstrYear, lstrSerial, lstrCount });
        }

        /// <summary>
        /// Three product codes map to names, and the lowercase b row shows the code's case is
        /// ignored. An unknown code or null gives empty text.
        /// </summary>
        [Theory]
        [InlineData("A", "AutoCAD")]
        [InlineData("b", "BricsCAD")]
        [InlineData("R", "Revit")]
        [InlineData("X", "")]
        [InlineData(null, "")]
        public void GetProductName_KnowsThreeCodes(string pstrCode, string pstrName)
        {
            Assert.Equal(pstrName, SecurityTools.GetProductName(pstrCode));
        }

        #endregion
        #region Licence validation

        /// <summary>
        /// A matching code, year and serial validates and writes the validated file. After that, an
        /// earlier application year is accepted too. A later year, or another application serial,
        /// is refused with a purchase message. Changing the licence's own serial to 124 reports the
        /// file as not validated, even though a validated file now exists.
        /// </summary>
        [Fact]
        public void IsLicenceValid_Matching_WritesValidatedFileThatLaterRunsRead()
        {
            string lstrMsg;
            Assert.True(SecurityTools.IsLicenceValid("A|2020|123|5", "A", 2020, "123", out lstrMsg));
            Assert.True(File.Exists(FileTools.GetILSValidFileNameFull()));

            Assert.True(SecurityTools.IsLicenceValid("A|2020|123|5", "A", 2019, "123", out lstrMsg));

            Assert.False(SecurityTools.IsLicenceValid("A|2020|123|5", "A", 2021, "123", out lstrMsg));
            Assert.Contains("AutoCAD 2021 will require the purchase of a new licence", lstrMsg);

            Assert.False(SecurityTools.IsLicenceValid("A|2020|123|5", "A", 2020, "999", out lstrMsg));
            Assert.Contains("Serial Number: 999 will require the purchase of a new licence", lstrMsg);

            Assert.False(SecurityTools.IsLicenceValid("A|2020|124|5", "A", 2019, "123", out lstrMsg));
            Assert.Contains("has not been validated", lstrMsg);
        }

        [Fact]
        public void IsLicenceValid_NoValidatedFile_AsksToRunTheLicensedProduct()
        {
            string lstrMsg;
            // Without a validated file, an earlier application year is refused. The message names
            // the licensed product, year and serial to run first.
            Assert.False(SecurityTools.IsLicenceValid("A|2020|123|5", "A", 2019, "123", out lstrMsg));
            Assert.Contains("The Licence File has not been validated.", lstrMsg);
            Assert.Contains("Please open and run: AutoCAD 2020 Serial Number: 123", lstrMsg);
        }

        /// <summary>
        /// The licence is code A, year 2020, serial 123. Years up to 2020 pass and 2021 fails.
        /// Serial 999 fails under code A but passes under code B.
        /// </summary>
        [Theory]
        [InlineData("A", 2019, "123", true)]
        [InlineData("A", 2021, "123", false)]
        [InlineData("A", 2020, "123", true)]
        [InlineData("A", 2020, "999", false)]
        [InlineData("B", 2020, "999", true)]
        public void IsLicenceValid_OLD_And_OBSOLETE_YearRules(string pstrAppCode, int pintAppYear, string pstrAppSerial, bool pblnValid)
        {
            string lstrMsgOld, lstrMsgObsolete;

            // _OLD takes the whole licence string, while _OBSOLETE takes the two codes, two years
            // and two serials separately. Both must give the same answer and the same message.
            Assert.Equal(pblnValid, SecurityTools.IsLicenceValid_OLD("A|2020|123|5", pstrAppCode, pintAppYear, pstrAppSerial, out lstrMsgOld));
            Assert.Equal(pblnValid, SecurityTools.IsLicenceValid_OBSOLETE(pstrAppCode, "A", pintAppYear, 2020, pstrAppSerial, "123", out lstrMsgObsolete));
            Assert.Equal(lstrMsgOld, lstrMsgObsolete);
            // Only refusals carry the purchase wording.
            Assert.Equal(!pblnValid, lstrMsgOld.Contains("will require the purchase of a new licence"));
        }

        #endregion
        #region Command gate

        [Fact]
        public void CommandProceed_NoLicence_RefusedBehindLicensing()
        {
            // With no licence file, the provider gives no licence and the evaluation dialog
            // returns Exit. The gate refuses and leaves the flag false, and IsLicensed agrees.
            Assert.False(SecurityTools.CommandProceed("A", 2020, "123", false));
            Assert.False(Globals.LicenceValid);
            Assert.False(SecurityTools.IsLicensed());
        }

        [Fact]
        public void CommandProceed_AlreadyValidated_Proceeds()
        {
            // With the flag already set, the gate returns true even though this test's folder
            // holds no licence file.
            Globals.LicenceValid = true;
            Assert.True(SecurityTools.CommandProceed("A", 2020, "123", false));
        }

        #endregion
        #region Post-trial extension, login

        /// <summary>
        /// Each row pairs a day with whether the post-trial extension is granted. The granted days
        /// are fixed days within one year. The same day a year later is refused, and so is the day
        /// before one granted day.
        /// </summary>
        [Theory]
        [InlineData("2025-06-23", true)]
        [InlineData("2025-09-24", true)]
        [InlineData("2025-11-18", true)]
        [InlineData("2025-12-09", true)]
        [InlineData("2025-12-11", true)]
        [InlineData("2025-12-16", false)]
        [InlineData("2025-08-03", true)]
        [InlineData("2025-07-06", false)]
        [InlineData("2025-04-19", true)]
        [InlineData("2026-04-19", false)]
        [InlineData("2025-12-08", false)]
        public void PostDemoExtension_Rules(string pstrDate, bool pblnExtended)
        {
            Assert.Equal(pblnExtended, SecurityTools.PostDemoExtension(DateTime.Parse(pstrDate)));
        }

        [Fact]
        public void PostDemoMessage_ListsTheDays()
        {
            // The message spells out each granted day as weekday, month name and ordinal day.
            Assert.Contains("Saturday April 19th", SecurityTools.PostDemoMessage());
        }

        [Fact]
        public void IsThisMe_TellsSystemAdmin()
        {
            LoginType leType;
            // One fixed login name is recognised as the system administrator. Any other name
            // returns false with type User, not Unknown.
            Assert.True(SecurityTools.IsThisMe("DevAdmin_000", out leType));
            Assert.Equal(LoginType.SystemAdmin, leType);

            Assert.False(SecurityTools.IsThisMe("someone", out leType));
            Assert.Equal(LoginType.User, leType);
        }

        #endregion
    }
}
