// Stands in for the Unity engine's small services: QualitySettings, SystemInfo, AndroidJNI, LayerMask.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public sealed class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public sealed class SystemInfo
	{
		// stable for this machine and user, like a device's id
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public sealed class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Piece", "BaconIgnore" };

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < names.Length; i++)
				if (names[i] != null && names[i] == layerName) return i;
			return -1;
		}
	}
}
