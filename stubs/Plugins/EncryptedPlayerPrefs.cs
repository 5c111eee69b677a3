// Stand-in for the third-party EncryptedPlayerPrefs script: PlayerPrefs whose values carry a checksum,
// so that a value edited outside the game reads as unset ("" or 0). Each value is stored as it is
// under its key; beside it, under key + "_check", an HMAC-SHA256 of the value's type, key and value,
// made with one of `keys` (the game sets them) chosen by a hash of the key.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static string[] keys;

	public static string GetString(string key)
	{
		string value = PlayerPrefs.GetString(key);
		return checks(key, "string", value) ? value : "";
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + "_check", checksum(key, "string", value));
	}

	public static int GetInt(string key)
	{
		int value = PlayerPrefs.GetInt(key);
		return checks(key, "int", value.ToString(CultureInfo.InvariantCulture)) ? value : 0;
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.SetString(key + "_check", checksum(key, "int", value.ToString(CultureInfo.InvariantCulture)));
	}

	static bool checks(string key, string type, string value)
	{
		return PlayerPrefs.HasKey(key) && PlayerPrefs.GetString(key + "_check") == checksum(key, type, value);
	}

	static string checksum(string key, string type, string value)
	{
		byte[] key_hash = SHA256.HashData(Encoding.UTF8.GetBytes(key));
		string secret = keys[(int)(BitConverter.ToUInt32(key_hash, 0) % (uint)keys.Length)];
		byte[] mac = HMACSHA256.HashData(Encoding.UTF8.GetBytes(secret), Encoding.UTF8.GetBytes(type + "\n" + key + "\n" + value));
		return Convert.ToHexString(mac).ToLowerInvariant();
	}
}
