// STAND-IN for Infralution.Licensing.Forms, a commercial licensing library that no registry serves.
// It only lets the toolkit's licence code build and run here: it holds no key, checks nothing and
// always refuses. GetLicense gives null, the evaluation dialog answers Exit without opening a
// window, and the install form gives null. No setting, date, file or test makes it answer otherwise.
using System;

namespace Infralution.Licensing.Forms
{
    public class EncryptedLicense
    {
        public string ProductInfo { get; private set; }
    }

    public class EncryptedLicenseProvider
    {
        public EncryptedLicenseProvider(string pstrLicenseParameters, string pstrLicenseFile)
        {
        }

        /// <summary>
        /// Always null: the stand-in accepts no licence.
        /// </summary>
        public EncryptedLicense GetLicense()
        {
            return null;
        }
    }

    public class EvaluationMonitor
    {
    }

    public class RegistryEvaluationMonitor : EvaluationMonitor
    {
        public RegistryEvaluationMonitor(string pstrKey)
        {
        }
    }

    public enum EvaluationDialogResult
    {
        Exit,
        Continue,
        Activate
    }

    public class EvaluationDialog
    {
        public int TrialDays { get; set; }
        public int ExtendedTrialDays { get; set; }
        public TimeSpan ExtendedTrialDelay { get; set; }
        public string ProductName { get; set; }

        /// <summary>
        /// Always Exit, with no window: the stand-in grants no trial.
        /// </summary>
        public EvaluationDialogResult ShowDialog(EvaluationMonitor pobjMonitor)
        {
            return EvaluationDialogResult.Exit;
        }
    }

    public class EncryptedLicenseInstallForm
    {
        /// <summary>
        /// Always null, with no window: the stand-in installs no licence.
        /// </summary>
        public EncryptedLicense ShowDialog(EncryptedLicenseProvider pobjProvider, object pobjOwner)
        {
            return null;
        }
    }
}
