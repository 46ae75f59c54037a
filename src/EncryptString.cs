using System;
using System.Text;
using UnityEngine;

/// <summary>
/// A light reversible encoding for stored values: UTF-8 bytes XORed with a fixed key, then Base64.
/// </summary>
public static class EncryptString
{
    static readonly byte[] key = Encoding.UTF8.GetBytes("k7#Qp2!x");

    public static string SimpleEncrypt(string text)
    {
        return Convert.ToBase64String(xor(Encoding.UTF8.GetBytes(text)));
    }

    /// <summary>
    /// Empty or malformed text gives string.Empty.
    /// </summary>
    public static string SimpleDecrypt(string text)
    {
        try
        {
            return Encoding.UTF8.GetString(xor(Convert.FromBase64String(text)));
        }
        catch (FormatException)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Text that is empty or not a number gives 0.
    /// </summary>
    public static int parseInteger(string text)
    {
        int value;
        int.TryParse(text, out value);
        return value;
    }

    static byte[] xor(byte[] bytes)
    {
        for (int i = 0; i < bytes.Length; i++)
            bytes[i] ^= key[i % key.Length];
        return bytes;
    }
}
