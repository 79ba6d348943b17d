namespace Realtime.Common.Resources.Enums
{
    /// <summary>
    /// Outcome of reading the licence file.
    /// </summary>
    public enum LicenceStatus
    {
        Valid,
        No_License_File,
        Corrupt
    }

    /// <summary>
    /// Kind of login told by SecurityTools.IsThisMe.
    /// </summary>
    public enum LoginType
    {
        Unknown,
        SystemAdmin,
        User
    }
}
