// Stand-in for the asset-bundle decryption library (LFAssetBundleProxy): encrypted bundles hide resources from a
// reader, so this decodes nothing. It returns no data and logs that the bundle was not decoded.
using UnityEngine;

public static class Cryptography
{
	public static byte[] DecryptFromMemory(byte[] data, string password)
	{
		Debug.LogWarning("Cryptography: encrypted asset bundles are not decoded; the bundle is left unloaded");
		return new byte[0];
	}
}
