/*
 * Decides whether a command may run by combining a signed licence file, loaded through the
 * Infralution EncryptedLicenseProvider, with an evaluation dialog and a local validation file. The
 * validation file records the product info once the licensed product, year and serial number have
 * been seen on this machine. CommandProceed is the entry point: it checks the cached result in
 * Globals.LicenceValid, calls IsLicensed to load the licence or run the trial dialog, then reads
 * the licence's ProductInfo and passes it to IsLicenceValid. Product info is a pipe-separated
 * string of product code, year, serial number and licence count, split by DisassembleProductInfo.
 * WriteLicenceValid and GetLicenceValid share the validation file and the key used to encrypt it.
 */
using System;
using System.IO;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;
using Infralution.Licensing.Forms;
using System.Globalization;
using System.Windows.Forms;
using Realtime.Common.Resources;


namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// Has only static members and no fields, so all shared state lives in Globals, the licence
    /// file and the validation file.
    /// </summary>
    public class SecurityTools
    {

        #region License Functions

        /// <summary>
        /// Check the expiry Date of the license
        /// </summary>
        /// <returns></returns>
        public static LicenceStatus GetLicenceInfo(out string pstrProductCode, out string pstrYear, out string pstrSerialNumber, out string pstrNumberOfLicences)
        {
            // The four outputs start empty and stay empty unless a licence loads, so callers get
            // empty strings rather than nulls for No_License_File or Corrupt.
            string lstrProductCode = string.Empty;
            string lstrYear = string.Empty;
            string lstrSerialNumber = string.Empty;
            string lstrNumberOfLicences = string.Empty;

            LicenceStatus lstatReturn = LicenceStatus.Valid;
            
            // A missing file is caught before the provider is built, so No_License_File stays
            // distinct from a file that fails to load.
            if (!File.Exists(Globals.LicenseFile))
            {
                lstatReturn = LicenceStatus.No_License_File;
            }
            else
            {
                // Provider parameters holding the public key and signatures; the same text is
                // repeated in GetLicenseProductInfo and IsLicensed, and all copies must match for
                // one licence file to load the same way in all three places.
                string ilsEncoding = @"<EncryptedLicenseParameters>
	                  <ProductName>Realtime Toolkit</ProductName>
	                  <RSAKeyValue>
	                    <Modulus>y52irsJxE5QAnBm5Aos/yG5iUmMWqembL3UL0cxbhXD51TAtzK037VSz1rY0HL3O957u4gInMXNjPzVrcTcxc68vbPKhV60uPicvdjkhxikTVZJ01TtNo4XBGyFsduYA/CzO3hzuoY1ECMwyU1Q28+8HoAwlBD20+h1qxtSje5k=</Modulus>
	                    <Exponent>AQAB</Exponent>
	                  </RSAKeyValue>
	                  <DesignSignature>Z759ud3Lo+51EaCFXCk31ymQsCsz0ciEzDmpaLTingnLi3M7Jpm+25CVrlFBk2YOrCweURra9297bHi+iXb2BDFBsuIlPG9lhqNLfMNtAVGsvsd945cMTGXOg7Nt4Lowbyb5/QL7SRoxQWmsw/kVGj87gICqc6ZdyzmYHCd4xZg=</DesignSignature>
	                  <RuntimeSignature>QN/Hz+mbsdKfXVwQ3JsRI4G6VvMZ2aRv9DwEYQKKaeRojbeSeUonFEterwN3LJ5btU8ZSVKTkqqAZafodcQTiWKFFmkBHwDTG0qkv9X9sNdRlv2+bGqRS//4f/Z3s8kNGz53H+r50w+nQH0bPc6j4MD4hpEp4KkGLvHeW3KWeR0=</RuntimeSignature>
	                  <KeyStrength>7</KeyStrength>
	                  <TextEncoding>Base32</TextEncoding>
	                </EncryptedLicenseParameters>";
                
                EncryptedLicenseProvider provider = new EncryptedLicenseProvider(ilsEncoding, Globals.LicenseFile);
                // A null licence is reported as Corrupt below.
                EncryptedLicense lilsLicense = provider.GetLicense();

                /* lilsLicense exists = licence valid */
                if(lilsLicense != null)
                {
                    lstatReturn = LicenceStatus.Valid;
                    // Fills the outputs from the pipe-separated ProductInfo; a ProductInfo with
                    // fewer than four fields leaves the later outputs empty while the status stays
                    // Valid.
                    DisassembleProductInfo(lilsLicense.ProductInfo, out lstrProductCode, out lstrYear, out lstrSerialNumber, out lstrNumberOfLicences);

                }
                else
                {
                    lstatReturn = LicenceStatus.Corrupt;
                }
            }

            // The outputs are assigned at the end so that every path, including both failure
            // paths, sets them.
            pstrProductCode = lstrProductCode;
            pstrYear = lstrYear;
            pstrSerialNumber = lstrSerialNumber;
            pstrNumberOfLicences = lstrNumberOfLicences;

            return lstatReturn;
        }

        /// <summary>
        /// Returns the licence's ProductInfo for the given file, or an empty string when the file
        /// is absent or no licence loads from it; CommandProceed treats an empty result as nothing
        /// to validate.
        /// </summary>
        public static string GetLicenseProductInfo(string pstrLicenseFile)
        {
            string lstrProductInfo = string.Empty;

            if (File.Exists(pstrLicenseFile))
            {
                string ilsEncoding = @"<EncryptedLicenseParameters>
	                  <ProductName>Realtime Toolkit</ProductName>
	                  <RSAKeyValue>
	                    <Modulus>y52irsJxE5QAnBm5Aos/yG5iUmMWqembL3UL0cxbhXD51TAtzK037VSz1rY0HL3O957u4gInMXNjPzVrcTcxc68vbPKhV60uPicvdjkhxikTVZJ01TtNo4XBGyFsduYA/CzO3hzuoY1ECMwyU1Q28+8HoAwlBD20+h1qxtSje5k=</Modulus>
	                    <Exponent>AQAB</Exponent>
	                  </RSAKeyValue>
	                  <DesignSignature>Z759ud3Lo+51EaCFXCk31ymQsCsz0ciEzDmpaLTingnLi3M7Jpm+25CVrlFBk2YOrCweURra9297bHi+iXb2BDFBsuIlPG9lhqNLfMNtAVGsvsd945cMTGXOg7Nt4Lowbyb5/QL7SRoxQWmsw/kVGj87gICqc6ZdyzmYHCd4xZg=</DesignSignature>
	                  <RuntimeSignature>QN/Hz+mbsdKfXVwQ3JsRI4G6VvMZ2aRv9DwEYQKKaeRojbeSeUonFEterwN3LJ5btU8ZSVKTkqqAZafodcQTiWKFFmkBHwDTG0qkv9X9sNdRlv2+bGqRS//4f/Z3s8kNGz53H+r50w+nQH0bPc6j4MD4hpEp4KkGLvHeW3KWeR0=</RuntimeSignature>
	                  <KeyStrength>7</KeyStrength>
	                  <TextEncoding>Base32</TextEncoding>
	                </EncryptedLicenseParameters>";

                EncryptedLicenseProvider lobjEncLicPro = new EncryptedLicenseProvider(ilsEncoding, pstrLicenseFile);
                EncryptedLicense lobjEncLic = lobjEncLicPro.GetLicense();

                if (lobjEncLic != null)
                {
                    lstrProductInfo = lobjEncLic.ProductInfo;
                }
            }
            return lstrProductInfo;
        }

        /// <summary>
        /// Maps the single-letter codes A, B and R, in either case, to a product name used in
        /// messages; any other code, null or whitespace gives an empty string.
        /// </summary>
        public static string GetProductName(string pstrProductCode)
        {
            string lstrProductName = string.Empty;

            if (!string.IsNullOrWhiteSpace(pstrProductCode))
            {
                string lstrProductCode = pstrProductCode.ToUpper();

                switch (lstrProductCode)
                {
                    case "A":
                        lstrProductName = "AutoCAD";
                        break;
                    case "B":
                        lstrProductName = "BricsCAD";
                        break;
                    case "R":
                        lstrProductName = "Revit";
                        break;
                }
            }
            return lstrProductName;
        }

        /// <summary>
        /// Compares an application against licence fields that are already split. Example with
        /// licence year 2020: app year 2019 returns true with the message replaced by a short fixed
        /// text; app year 2021 returns false with a purchase notice; app year 2020 returns true
        /// unless the product codes match and the serial numbers differ.
        /// </summary>
        public static bool IsLicenceValid_OBSOLETE(string pstrAppProductCode, string pstrLicProductCode, int pintAppYear, int pintLicMaxYear, string pstrAppSerialNumber, string pstrLicSerialNumber, out string pstrLicenceValidMsg)
        {
            bool lblnReturn = false;
            
            string lstrLicProductName = GetProductName(pstrLicProductCode);

            string lstrLicenceValidMsg = @"Realtime Toolkit is permanently licenced for the following: " + Environment.NewLine + Environment.NewLine +
                            "Product: " + lstrLicProductName + Environment.NewLine + "Years: 2015-" + pintLicMaxYear.ToString() + Environment.NewLine + "Serial Number: " + pstrLicSerialNumber;

            // Only this branch overwrites the summary message instead of appending to it.
            if (pintAppYear < pintLicMaxYear)
            {
                lstrLicenceValidMsg = "AppYear < LicMaxYear";
                lblnReturn = true;
            }
            else if (pintAppYear > pintLicMaxYear)
            {
                lstrLicenceValidMsg += Environment.NewLine + Environment.NewLine + lstrLicProductName + " " + pintAppYear.ToString() + " will require the purchase of a new licence" + Environment.NewLine + "toolkit@toolvendor.example";
            }
            else if (pintAppYear == pintLicMaxYear)
            {
                if (pstrAppProductCode == pstrLicProductCode)
                {
                    if (pstrAppSerialNumber == pstrLicSerialNumber)
                    {
                        lblnReturn = true;
                    }
                    else
                    {
                        lstrLicenceValidMsg += Environment.NewLine + Environment.NewLine + lstrLicProductName + " Serial Number: " + pstrAppSerialNumber + " will require the purchase of a new licence" +
                                        Environment.NewLine + "toolkit@toolvendor.example";
                    }

                }
                else
                {
                    lblnReturn = true;
                }
            }
            pstrLicenceValidMsg = lstrLicenceValidMsg;
            return lblnReturn;
        }

        /// <summary>
        /// Makes the same decision as IsLicenceValid_OBSOLETE, but takes the raw pipe-separated
        /// product info and splits it first.
        /// </summary>
        public static bool IsLicenceValid_OLD(string pstrProductInfo, string pstrAppProductCode, int pintAppYear, string pstrAppSerialNumber, out string pstrLicenceValidMsg)
        {
            bool lblnReturn = false;

            string lstrProductCode = string.Empty;
            string lstrProductYears = string.Empty;
            string lstrProductSerialNumbers = string.Empty;
            string lstrProductNumberOfLicences = string.Empty;

            DisassembleProductInfo(pstrProductInfo, out lstrProductCode, out lstrProductYears, out lstrProductSerialNumbers, out lstrProductNumberOfLicences);

            // StringTools.StringToInteger is passed 2000 as its second argument when turning the
            // year field into an integer.
            int lintProductMaxYear = StringTools.StringToInteger(lstrProductYears, 2000);

            string lstrLicProductName = GetProductName(lstrProductCode);

            string lstrLicenceValidMsg = @"Realtime Toolkit is permanently licenced for the following: " + Environment.NewLine + Environment.NewLine +
                            "Product: " + lstrLicProductName + Environment.NewLine + "Years: 2015-" + lintProductMaxYear.ToString() + Environment.NewLine + "Serial Number: " + lstrProductSerialNumbers;

            if (pintAppYear < lintProductMaxYear)
            {
                lstrLicenceValidMsg = "AppYear < LicMaxYear";
                lblnReturn = true;
            }
            else if (pintAppYear > lintProductMaxYear)
            {
                lstrLicenceValidMsg += Environment.NewLine + Environment.NewLine + lstrLicProductName + " " + pintAppYear.ToString() + " will require the purchase of a new licence" + Environment.NewLine + "toolkit@toolvendor.example";
            }
            else if (pintAppYear == lintProductMaxYear)
            {
                if (pstrAppProductCode == lstrProductCode)
                {
                    if (pstrAppSerialNumber == lstrProductSerialNumbers)
                    {
                        lblnReturn = true;
                    }
                    else
                    {
                        lstrLicenceValidMsg += Environment.NewLine + Environment.NewLine + lstrLicProductName + " Serial Number: " + pstrAppSerialNumber + " will require the purchase of a new licence" +
                                        Environment.NewLine + "toolkit@toolvendor.example";
                    }

                }
                else
                {
                    lblnReturn = true;
                }
            }

            pstrLicenceValidMsg = lstrLicenceValidMsg;
            return lblnReturn;
        }

        /// <summary>
        /// Decides validity in two stages. An exact match of product code, year and serial number
        /// with the licence writes the validation file and returns true. Otherwise the validation
        /// file must hold the same product info, and even then a newer app year, or a different
        /// serial for the same product and year, fails. Example with A|2020|123|1: app A/2020/123
        /// passes and writes the file; A/2019/999 passes only if the file was written earlier;
        /// A/2021/123 fails with a purchase notice.
        /// </summary>
        public static bool IsLicenceValid(string pstrProductInfo, string pstrAppProductCode, int pintAppYear, string pstrAppSerialNumber, out string pstrLicenceValidMsg)
        {
            bool lblnReturn = false;
            // The app's product name is used in purchase notices and the licence's product name in
            // the summary; the two differ when the app code differs from the licence code.
            string lstrAppProductName = GetProductName(pstrAppProductCode);
            string lstrLicProductCode = string.Empty;
            string lstrLicyear = string.Empty;
            string lstrPurchasedSerialNumber = string.Empty;
            string lstrLicNumberOfLicences = string.Empty;

            DisassembleProductInfo(pstrProductInfo, out lstrLicProductCode, out lstrLicyear, out lstrPurchasedSerialNumber, out lstrLicNumberOfLicences);

            int lintLicyear = StringTools.StringToInteger(lstrLicyear, 2000);

            string lstrLicProductName = GetProductName(lstrLicProductCode);

            string lstrLicenceValidMsg = @"Realtime Toolkit is permanently licenced for the following: " + Environment.NewLine + Environment.NewLine +
                            "Product: " + lstrLicProductName + Environment.NewLine + "Years: 2015-" + lintLicyear.ToString() + Environment.NewLine + "Serial Number: " + lstrPurchasedSerialNumber;

            // Built up front and used as the message whenever the validation file is missing or
            // does not match.
            string lstrILSMessage = lstrLicenceValidMsg + Environment.NewLine + Environment.NewLine +
                                    "The Licence File has not been validated." + Environment.NewLine +
                                    "Validation requires that the licensed Product/Serial Number is run once on this computer." + Environment.NewLine +
                                    "Please open and run: " + lstrLicProductName + " " + lstrLicyear + " Serial Number: " + lstrPurchasedSerialNumber + Environment.NewLine +
                                    "toolkit@toolvendor.example";

            bool lblnLicenced = false;
            // All three comparisons here are exact and case-sensitive, while GetLicenceValid
            // compares product info case-insensitively.
            if (pstrAppProductCode == lstrLicProductCode && pintAppYear == lintLicyear && pstrAppSerialNumber == lstrPurchasedSerialNumber)
            {
                lblnLicenced = true;
            }

            if (lblnLicenced)
            {
                // Records the product info on this machine, so that later runs with another year,
                // product or serial can pass the validation-file check below.
                WriteLicenceValid(pstrProductInfo);
                lblnReturn = true;
            }

            if (!lblnReturn)
            {
                if (File.Exists(FileTools.GetILSValidFileNameFull()))
                {
                    lblnReturn = GetLicenceValid(pstrProductInfo);
                    if (!lblnReturn)
                    {
                        // A validation file that holds different product info gets the same
                        // message as a missing file.
                        lstrLicenceValidMsg = lstrILSMessage;
                    }
                }
                else
                {
                    lstrLicenceValidMsg = lstrILSMessage;
                }

                // Runs only after the validation file matched; an app year below the licence year
                // stays passing, so a licence covers its own year and earlier ones.
                if (lblnReturn && pintAppYear >= lintLicyear)
                {

                    if (pintAppYear > lintLicyear)
                    {
                        lstrLicenceValidMsg += Environment.NewLine + Environment.NewLine + lstrAppProductName + " " + pintAppYear.ToString() + " will require the purchase of a new licence" + Environment.NewLine + "toolkit@toolvendor.example";
                        lblnReturn = false;
                        
                    }
                    else if (pintAppYear == lintLicyear)
                    {
                        // A different product code at the licence year is not rejected here.
                        if (pstrAppProductCode == lstrLicProductCode)
                        {
                            if (pstrAppSerialNumber != lstrPurchasedSerialNumber)
                            {
                                lstrLicenceValidMsg += Environment.NewLine + Environment.NewLine + lstrAppProductName + " Serial Number: " + pstrAppSerialNumber + " will require the purchase of a new licence" +
                                       Environment.NewLine + "toolkit@toolvendor.example";
                                lblnReturn = false;
                            }
                        }
                    }
                }

            }

            
            pstrLicenceValidMsg = lstrLicenceValidMsg;
            return lblnReturn;
        }


        /// <summary>
        /// Once any call stores true in Globals.LicenceValid, later calls skip every check. When
        /// IsLicensed returns true but no product info is read, as in a trial run with no licence
        /// file, the result stays true and is cached. A false from IsLicensed is returned without
        /// touching the cache.
        /// </summary>
        public static bool CommandProceed(string pstrAppProductCode, int pintAppYear, string pstrAppSerialNumber, bool pblnDisplayDebugMessages)
        {
            string lstrProductInfo = string.Empty;

            bool lblnReturn = false;
            if(Globals.LicenceValid)
            {
                lblnReturn = true;
            }
            else
            {
                lblnReturn = IsLicensed();
                if (lblnReturn)
                {
                    lstrProductInfo = GetLicenseProductInfo(Globals.LicenseFile);
                    if(!string.IsNullOrWhiteSpace(lstrProductInfo))
                    {
                        string lstrLicenceValid = string.Empty;
                        // IsLicenceValid may write the validation file as a side effect when the
                        // app matches the licence exactly.
                        lblnReturn = IsLicenceValid(lstrProductInfo, pstrAppProductCode, pintAppYear, pstrAppSerialNumber, out lstrLicenceValid);
                        if(!lblnReturn)
                        {
                            // The message appears only for a licence that loads but fails
                            // IsLicenceValid.
                            MessageBox.Show(lstrLicenceValid, "Licence", MessageBoxButtons.OK);
                        }
                    }
                    
                    // Caching false does not stop later calls from checking again, because only
                    // true short-circuits at the top.
                    Globals.LicenceValid = lblnReturn;
                }                
            }
            return lblnReturn;
        }

        /// <summary>
        /// VALID = Proudct/Year/SerialNumber
        /// </summary>
        /// <param name="pstrProductInfo"></param>
        private static bool WriteLicenceValid(string pstrProductInfo)
        {
            // Encrypts the product info with the key from StringTools.GetSomeSuch(1) and writes it
            // as the validation file's content; any exception is logged and yields false instead
            // of propagating.
            bool lblnReturn = false;

            try
            {
                string lstrFileName = FileTools.GetILSValidFileNameFull();
                string lstrContent = SSTCryptographer.Encrypt(pstrProductInfo, StringTools.GetSomeSuch(1));

                FileTools.WriteTextFile(lstrFileName, false, lstrContent);
                lblnReturn = true;
            }
            catch (Exception ex)
            {
                SimpleLogger.SimpleLog.Log(ex, true);
            }

            return lblnReturn;
        }

        /// <summary>
        /// Reads the first line of the validation file, decrypts it with the same key
        /// WriteLicenceValid uses, and returns true only for a case-insensitive match with the
        /// given product info. A missing file gives false, and any exception is logged and also
        /// gives false.
        /// </summary>
        private static bool GetLicenceValid(string pstrProductInfo)
        {
            bool lblnReturn = false;

            
            try
            {
                string lstrFileName = FileTools.GetILSValidFileNameFull();

                if (File.Exists(lstrFileName))
                {
                    string lstrContent = SSTCryptographer.Decrypt(FileTools.GetFirstLine(lstrFileName), StringTools.GetSomeSuch(1));

                    if (string.Compare(pstrProductInfo, lstrContent, true).Equals(0))
                    {
                        lblnReturn = true;
                    }
                }

            }
            catch (Exception ex)
            {
                SimpleLogger.SimpleLog.Log(ex, true);
            }
            
            return lblnReturn;
            
        }


        /// <summary>
        /// Splits product info on '|' into code, year, serial number and licence count, in that
        /// order; A|2020|123|5 gives A, 2020, 123 and 5, and fields after the fourth are ignored.
        /// Fields are read one by one inside the try, so A|2020 keeps the code and year and leaves
        /// serial and count empty, while a null input leaves all four empty.
        /// </summary>
        public static void DisassembleProductInfo(string pstrProductInfo, out string pstrProductCode, out string pstrYear, out string pstrSerialNumber, out string pstrNumberOfLicences)
        {
            string lstrProductCode = string.Empty;
            string lstrYear = string.Empty;
            string lstrSerialNumber = string.Empty;
            string lstrNumberOfLicences = string.Empty;
            try
            {
                char lstrDelim = '|';
                string[] lstrSplitArray = pstrProductInfo.Split(lstrDelim);
                lstrProductCode = lstrSplitArray[0];
                lstrYear = lstrSplitArray[1];
                lstrSerialNumber = lstrSplitArray[2];
                lstrNumberOfLicences = lstrSplitArray[3];

            }
            catch
            {
            }

            pstrProductCode = lstrProductCode;
            pstrYear = lstrYear;
            pstrSerialNumber = lstrSerialNumber;
            pstrNumberOfLicences = lstrNumberOfLicences;
        }

        /// <summary>
        /// Returns true when a licence loads or the user continues in trial mode, and false only
        /// when the user exits the evaluation dialog. The loop repeats while no licence is held:
        /// Activate opens the install form, and if that yields no licence the evaluation dialog
        /// appears again.
        /// </summary>
        public static bool IsLicensed()
        {

            string ilsEncoding = @"<EncryptedLicenseParameters>
	                  <ProductName>Realtime Toolkit</ProductName>
	                  <RSAKeyValue>
	                    <Modulus>y52irsJxE5QAnBm5Aos/yG5iUmMWqembL3UL0cxbhXD51TAtzK037VSz1rY0HL3O957u4gInMXNjPzVrcTcxc68vbPKhV60uPicvdjkhxikTVZJ01TtNo4XBGyFsduYA/CzO3hzuoY1ECMwyU1Q28+8HoAwlBD20+h1qxtSje5k=</Modulus>
	                    <Exponent>AQAB</Exponent>
	                  </RSAKeyValue>
	                  <DesignSignature>Z759ud3Lo+51EaCFXCk31ymQsCsz0ciEzDmpaLTingnLi3M7Jpm+25CVrlFBk2YOrCweURra9297bHi+iXb2BDFBsuIlPG9lhqNLfMNtAVGsvsd945cMTGXOg7Nt4Lowbyb5/QL7SRoxQWmsw/kVGj87gICqc6ZdyzmYHCd4xZg=</DesignSignature>
	                  <RuntimeSignature>QN/Hz+mbsdKfXVwQ3JsRI4G6VvMZ2aRv9DwEYQKKaeRojbeSeUonFEterwN3LJ5btU8ZSVKTkqqAZafodcQTiWKFFmkBHwDTG0qkv9X9sNdRlv2+bGqRS//4f/Z3s8kNGz53H+r50w+nQH0bPc6j4MD4hpEp4KkGLvHeW3KWeR0=</RuntimeSignature>
	                  <KeyStrength>7</KeyStrength>
	                  <TextEncoding>Base32</TextEncoding>
	                </EncryptedLicenseParameters>";
            // Get the license provider and license using the provider 
            EncryptedLicenseProvider licenseProvider = new EncryptedLicenseProvider(ilsEncoding, Globals.LicenseFile);
            
            EncryptedLicense license = licenseProvider.GetLicense();

            /* license exists = licence valid */
            while (license == null)
            {
                /* No valid license */
                // Create evaluation monitor and evaluation dialog to manage the evaluation
                EvaluationMonitor monitor = new RegistryEvaluationMonitor(StringTools.GetSomeSuch(1));

                // The evaluation monitor is created with StringTools.GetSomeSuch(1), the same
                // value that serves as the validation-file key.
                EvaluationDialog dlgTrial = new EvaluationDialog();
                dlgTrial.TrialDays = 5;
                dlgTrial.ExtendedTrialDays = 2;
                // This TimeSpan is 10,000 ticks, which is one millisecond.
                dlgTrial.ExtendedTrialDelay = new TimeSpan(10000);
                dlgTrial.ProductName = "Realtime Toolkit";

                // Any result other than the three handled below leaves the licence null, so the
                // loop runs again.
                EvaluationDialogResult evalStatus = dlgTrial.ShowDialog(monitor);

                if (evalStatus == EvaluationDialogResult.Exit)
                {
                    return false;
                }
                else if (evalStatus == EvaluationDialogResult.Continue)
                {
                    /* Exit while loop so command can run in trial mode */
                    break;
                }
                else if (evalStatus == EvaluationDialogResult.Activate)
                {
                    /* Install Window will re-run this loop to get a return of Exit or Continue */
                    license = new EncryptedLicenseInstallForm().ShowDialog(licenseProvider, null);
                }
            }
            /* Trial exit while loop */
            return true;
        }

        /// <summary>
        /// Fixed text describing the days on which PostDemoExtension returns true; the two need to
        /// change together.
        /// </summary>
        public static string PostDemoMessage()
        {
            return "Sadly, the fully functioning trial period has finished." + Environment.NewLine + Environment.NewLine + 
                "Happily, a fully functioning trial period will continue:" + Environment.NewLine + "- On any day that begins with 'T' and falls on an odd number date" +
                Environment.NewLine + "- Every Sunday in August" + Environment.NewLine + "- Alan Turing's birthday" + Environment.NewLine + "- My birthday" +
                Environment.NewLine + "- Sultanate of Oman National Day" + Environment.NewLine + "  and" + Environment.NewLine + "- Saturday April 19th";
        }

        /// <summary>
        /// Tests a date against the rules described by PostDemoMessage. Fixed days are compared as
        /// MMdd strings, so the year is ignored. DayOfWeek.ToString gives the enum name whatever
        /// the culture, so the 'T' rule matches Tuesday and Thursday: Thursday the 7th passes
        /// because 7 is odd, but Thursday the 8th does not.
        /// </summary>
        public static bool PostDemoExtension(DateTime pdatToday)
        {
            bool lblnReturn = false;            

            string lstrDateToCheck = pdatToday.DayOfWeek.ToString();

            int lintTodayDay = pdatToday.Day;
            int lintTodayMonth = pdatToday.Month;

            string lstrCelebration1 = "0623";
            string lstrCelebration2 = "0924";
            string lstrCelebration3 = "0419";
            string lstrCelebration4 = "1118";
            // A two-digit month followed by a two-digit day, the same layout as the four fixed
            // strings above.
            string lstrSomeOtherwiseInsignificantDay = pdatToday.ToString("MMdd");

            try
            {
                if (lstrSomeOtherwiseInsignificantDay.Equals(lstrCelebration1))
                {
                    /* Alan Turing's Birthday */
                    lblnReturn = true;
                }
                else if (lstrSomeOtherwiseInsignificantDay.Equals(lstrCelebration2))
                {
                    /* Sultinate of Oman National Day*/
                    lblnReturn = true;
                }
                else if (lstrSomeOtherwiseInsignificantDay.Equals(lstrCelebration4))
                {
                    /* My Birthday */
                    lblnReturn = true;
                }
                else if (lstrDateToCheck.Substring(0, 1) == "T" && MathTools.IsOdd(lintTodayDay))
                {
                    /* On an odd number date starting with "T" */
                    lblnReturn = true;
                }
                else if (lstrDateToCheck.ToUpper().Equals("Sunday".ToUpper()) && lintTodayMonth == 8)
                {
                    /* On a Sunday in August */

                    lblnReturn = true;
                }
                else if (lstrDateToCheck.ToUpper().Equals("Saturday".ToUpper()) && lstrSomeOtherwiseInsignificantDay.Equals(lstrCelebration3))
                {
                    /* Polish emigree day */
                    lblnReturn = true;
                }
            }
            catch
            {
            }

            // Any exception in the checks is swallowed, leaving false.
            return lblnReturn;
        }

        #endregion
        #region Security Functions

        /// <summary>
        /// Compares the login name case-insensitively with one fixed name: a match returns true
        /// with SystemAdmin, and anything else returns false with User. Unknown is only the
        /// starting value and is never returned. A null name throws at ToUpper.
        /// </summary>
        public static bool IsThisMe(string pstrLoginName, out LoginType peLoginType)
        {
            bool lblnReturn = false;
            peLoginType = LoginType.Unknown;

            if (pstrLoginName.ToUpper() == "devadmin_000".ToUpper())
            {
                lblnReturn = true;
                peLoginType = LoginType.SystemAdmin;
            }
            else
            {
                lblnReturn = false;
                peLoginType = LoginType.User;
            }
            return lblnReturn;
        }
        
        /// <summary>
        /// NOT Numeric 4x4 = People actually set their passwords to numeric 4x4
        /// YUK
        /// </summary>
        /// <param name="pstrLoginName"></param>
        /// <returns></returns>
        private static bool IsNotNumeric4x4(string pstrLoginName)
        {
            // Returns false if any of the first four characters counts as numeric under
            // StringTools.IsNumeric with NumberStyles.Integer. A name shorter than four characters
            // makes Substring throw.
            bool bTest = true;

            for (int i = 0; i < 4; i++)
            {
                if (StringTools.IsNumeric(pstrLoginName.Substring(0 + i, 1), NumberStyles.Integer))
                {
                    bTest = false;
                }
            }
            return bTest;
        }

        #endregion
        
    }
}
