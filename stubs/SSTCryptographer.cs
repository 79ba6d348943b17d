// STAND-IN for SSTCryptographer, an outside encryption class that no registry serves.
// Real symmetric encryption: AES with a key derived from the key text by PBKDF2 and a fresh salt
// and IV each time. The result is one line of Base64 (salt, IV, cipher text); Decrypt inverts it.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class SSTCryptographer
{
    private const int SaltSize = 16;
    private const int Iterations = 10000;

    public static string Encrypt(string pstrText, string pstrKey)
    {
        byte[] lbytSalt = new byte[SaltSize];
        using (RandomNumberGenerator lrngRandom = RandomNumberGenerator.Create())
        {
            lrngRandom.GetBytes(lbytSalt);
        }

        using (Aes laesAes = CreateAes(pstrKey, lbytSalt))
        using (MemoryStream lmsOut = new MemoryStream())
        {
            laesAes.GenerateIV();
            lmsOut.Write(lbytSalt, 0, lbytSalt.Length);
            lmsOut.Write(laesAes.IV, 0, laesAes.IV.Length);
            using (CryptoStream lcsStream = new CryptoStream(lmsOut, laesAes.CreateEncryptor(), CryptoStreamMode.Write))
            {
                byte[] lbytText = Encoding.UTF8.GetBytes(pstrText);
                lcsStream.Write(lbytText, 0, lbytText.Length);
            }
            return Convert.ToBase64String(lmsOut.ToArray());
        }
    }

    public static string Decrypt(string pstrText, string pstrKey)
    {
        byte[] lbytData = Convert.FromBase64String(pstrText);
        byte[] lbytSalt = new byte[SaltSize];
        Array.Copy(lbytData, lbytSalt, SaltSize);

        using (Aes laesAes = CreateAes(pstrKey, lbytSalt))
        {
            byte[] lbytIV = new byte[laesAes.BlockSize / 8];
            Array.Copy(lbytData, SaltSize, lbytIV, 0, lbytIV.Length);
            laesAes.IV = lbytIV;

            int lintStart = SaltSize + lbytIV.Length;
            using (ICryptoTransform lctDecryptor = laesAes.CreateDecryptor())
            {
                byte[] lbytText = lctDecryptor.TransformFinalBlock(lbytData, lintStart, lbytData.Length - lintStart);
                return Encoding.UTF8.GetString(lbytText);
            }
        }
    }

    private static Aes CreateAes(string pstrKey, byte[] pbytSalt)
    {
        Aes laesAes = Aes.Create();
        using (Rfc2898DeriveBytes lkdfKey = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(pstrKey), pbytSalt, Iterations))
        {
            laesAes.Key = lkdfKey.GetBytes(32);
        }
        return laesAes;
    }
}
