// Replacement for the EncryptedPlayerPrefs script, written from its callers (GameVar.Save,
// GameVar.Load, Title.SetEncryptedKey): each value is kept in PlayerPrefs encrypted with the keys
// (AES with an HMAC check), so the prefs file shows no value in plain text. A value that is
// missing, or fails its check, reads as the default.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static string[] keys;

    static byte[] Secret(string purpose)
    {
        return SHA256.HashData(Encoding.UTF8.GetBytes(purpose + "\n" + string.Join("\n", keys)));
    }

    static byte[] Check(string key, byte[] sealedValue)
    {
        return HMACSHA256.HashData(Secret("check"), Encoding.UTF8.GetBytes(key).Concat(sealedValue).ToArray());
    }

    public static void SetString(string key, string value)
    {
        using (var aes = Aes.Create())
        {
            aes.Key = Secret("encrypt");
            aes.GenerateIV();
            byte[] sealedValue = aes.IV.Concat(aes.EncryptCbc(Encoding.UTF8.GetBytes(value), aes.IV)).ToArray();
            PlayerPrefs.SetString(key, Convert.ToBase64String(sealedValue.Concat(Check(key, sealedValue)).ToArray()));
        }
    }

    public static string GetString(string key, string defaultValue)
    {
        string stored = PlayerPrefs.GetString(key, "");
        try
        {
            byte[] all = Convert.FromBase64String(stored);
            if (all.Length < 16 + 32) return defaultValue;
            byte[] sealedValue = all.Take(all.Length - 32).ToArray();
            if (!CryptographicOperations.FixedTimeEquals(Check(key, sealedValue), all.Skip(all.Length - 32).ToArray())) return defaultValue;
            using (var aes = Aes.Create())
            {
                aes.Key = Secret("encrypt");
                return Encoding.UTF8.GetString(aes.DecryptCbc(sealedValue.Skip(16).ToArray(), sealedValue.Take(16).ToArray()));
            }
        }
        catch (FormatException) { return defaultValue; }
        catch (CryptographicException) { return defaultValue; }
    }

    public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

    public static int GetInt(string key, int defaultValue)
    {
        return int.TryParse(GetString(key, ""), out int value) ? value : defaultValue;
    }
}
