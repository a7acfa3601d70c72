/*
 * Stores PlayerPrefs entries under hashed keys, with values that are encrypted and carry their own
 * hash. The stored key is the MD5 hex of the key plus a derived salt string. The stored value is
 * the base64 of the Rijndael-CBC ciphertext of the value followed by its 32-character MD5 hex.
 * Reads reverse these steps and give the caller's default when the entry is missing, cannot be
 * decrypted, or fails the hash check. Key material is derived once in the static constructor and
 * shared by all calls.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class SecurityPlayerPrefs
{
	private static string _saltForKey;
	private static byte[] _keys;
	private static byte[] _iv;
	
	private static int keySize = 256;
	private static int blockSize = 128;
	private static int _hashLen = 32;
	
	
	/// <summary>
	/// One PBKDF2 stream (1000 iterations) gives 16 bytes, which are base64-encoded into the key
	/// salt. A second stream gives 32 bytes for the cipher key and then the next 16 bytes for the
	/// IV.
	/// </summary>
	static SecurityPlayerPrefs()
	{
		byte[] salt = new byte[]{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
		string passPhrase1 = "PASSPHRASE_1_PLACEHOLDER";
		string passPhrase2 = "PASSPHRASE_2_PLACEHOLDER";
		
		Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(passPhrase1, salt, 1000);
		_saltForKey = Convert.ToBase64String( key.GetBytes(blockSize/8) );
		
		Rfc2898DeriveBytes iv = new Rfc2898DeriveBytes(passPhrase2, salt, 1000);
		_keys = iv.GetBytes(keySize/8);
		_iv = iv.GetBytes(blockSize/8);
	}
	
	/// <summary>
	/// Gives 32 lowercase hex characters, two for each of the 16 digest bytes, which is the length
	/// _hashLen relies on.
	/// </summary>
	public static string MakeHash(string original) 
	{
		using (MD5 md5 = new MD5CryptoServiceProvider())
		{
			byte[] bHash = System.Text.Encoding.UTF8.GetBytes(original);
			byte[] result = md5.ComputeHash(bHash);
			
			string strResult = string.Empty;
			for (int i = 0; i < result.Length; i++)
				strResult += result[i].ToString("x2");
			return strResult;
		}
	}
	
	
	public static byte[] Encrypt( byte[] bytesToBeEncrypted )
	{
		// These settings must match Decrypt exactly. If any of them changes, earlier saved values
		// can no longer be read back and come out as the default.
		using (RijndaelManaged enc = new RijndaelManaged())
		{
			enc.KeySize = keySize;
			enc.BlockSize = blockSize;
			enc.Key = _keys;
			enc.IV = _iv;
			enc.Mode = CipherMode.CBC;
			enc.Padding = PaddingMode.PKCS7;
			
			using (ICryptoTransform transform = enc.CreateEncryptor())
			{
				return transform.TransformFinalBlock( bytesToBeEncrypted, 0, bytesToBeEncrypted.Length );
			}
		}
	}
	
	
	public static byte[] Decrypt( byte[] bytesToBeDecrypted )
	{
		using (RijndaelManaged dec = new RijndaelManaged())
		{
			dec.KeySize = keySize;
			dec.BlockSize = blockSize;
			dec.Key = _keys;
			dec.IV = _iv;
			dec.Mode = CipherMode.CBC;
			dec.Padding = PaddingMode.PKCS7;
			
			using (ICryptoTransform transform = dec.CreateDecryptor())
			{
				return transform.TransformFinalBlock( bytesToBeDecrypted, 0, bytesToBeDecrypted.Length );
			}
		}
	}
	
	
	public static string Encrypt( string input )
	{
		byte[] bytesToBeEncrypted = Encoding.UTF8.GetBytes( input );
		byte[] encryptbytes = Encrypt( bytesToBeEncrypted );
		
		return Convert.ToBase64String( encryptbytes );
	}
	
	/// <summary>
	/// Throws FormatException on input that is not base64 and CryptographicException when padding
	/// fails, and GetSecurityValue catches both.
	/// </summary>
	public static string Decrypt( string input )
	{
		byte[] bytesToBeDecrypted = Convert.FromBase64String( input );
		byte[] decryptbytes = Decrypt( bytesToBeDecrypted );
		
		return Encoding.UTF8.GetString( decryptbytes );
	}
	
	/// <summary>
	/// For example, SetString("lv", "7") stores, under MD5("lv" + salt), the encryption of "7"
	/// followed by MD5("7"), a 33-character plaintext.
	/// </summary>
	static void SetSecurityValue( string key , string value )
	{
		string saveKey = MakeHash( key + _saltForKey );
		string saveValue = Encrypt( value + MakeHash( value ) );
		PlayerPrefs.SetString( saveKey, saveValue );
	}
	
	/// <summary>
	/// Returns the stored form that SetSecurityValue would write for value, without saving
	/// anything.
	/// </summary>
	public static string ConvertSecurityValue(string value )
	{
		return Encrypt( value + MakeHash( value ) );
	}

	static string GetSecurityValue( string key )
	{
		string saveKey = MakeHash( key + _saltForKey );
		string fromData = PlayerPrefs.GetString( saveKey );
		if( string.IsNullOrEmpty( fromData ) == true )
		{
			return string.Empty;
		}
		else
		{
			string readValue;
			try
			{
				readValue = Decrypt( fromData );
			}
			catch( FormatException )
			{
				return string.Empty;
			}
			catch( CryptographicException )
			{
				return string.Empty;
			}
			// A string shorter than 32 characters cannot hold the hash suffix. A stored "7"
			// decrypts to 33 characters and splits into "7" and its 32-character hash.
			if( _hashLen > readValue.Length )
			{
				return string.Empty;
			}
			
			string refineValue = readValue.Substring( 0, readValue.Length-_hashLen );
			string refineHash  = readValue.Substring( readValue.Length-_hashLen );
			
			if( MakeHash(refineValue) != refineHash )
			{
				return string.Empty;
			}
			
			return refineValue;
		}
	}
	
	static bool HasSecurityKey( string key )
	{
		string saveKey = MakeHash(key + _saltForKey);
		return PlayerPrefs.HasKey( saveKey );
	}
	
	public static void DeleteKey( string key )
	{
		PlayerPrefs.DeleteKey( MakeHash( key + _saltForKey ) );
	}
	
	public static void DeleteAll()
	{
		// Clears every PlayerPrefs entry, including ones this class did not write.
		PlayerPrefs.DeleteAll();
	}
	
	public static void Save()
	{
		PlayerPrefs.Save();
	}
	
	public static void SetInt( string key , int value )
	{
		SetSecurityValue( key, value.ToString() );
	}

	public static void SetLong( string key , long value )
	{
		SetSecurityValue( key, value.ToString() );
	}
	
	public static void SetFloat( string key , float value )
	{
		SetSecurityValue( key, value.ToString() );
	}
	
	public static void SetString( string key , string value )
	{
		SetSecurityValue( key, value );
	}
	
	public static bool HasKey( string key )
	{
		return HasSecurityKey( key );
	}
	
	/// <summary>
	/// A missing, altered or unparsable value all come back as defaultValue, so it cannot be told
	/// apart from a stored value equal to the default.
	/// </summary>
	public static int GetInt( string key , int defaultValue )
	{
		string str = GetSecurityValue( key );
		if( string.IsNullOrEmpty( str ) == true )
		{
			return defaultValue;
		}
		int result = defaultValue;
		if( int.TryParse( str , out result ) == false )
		{
			return defaultValue;
		}
		return result;
	}

	public static long GetLong( string key , long defaultValue )
	{
		string str = GetSecurityValue( key );
		if( string.IsNullOrEmpty( str ) == true )
		{
			return defaultValue;
		}
		long result = defaultValue;
		if( long.TryParse( str , out result ) == false )
		{
			return defaultValue;
		}
		return result;
	}
	
	public static float GetFloat( string key , float defaultValue )
	{
		string str = GetSecurityValue( key );
		if( string.IsNullOrEmpty( str ) == true )
		{
			return defaultValue;
		}
		float result = defaultValue;
		if( float.TryParse( str , out result ) == false )
		{
			return defaultValue;
		}
		return result;
	}
	
	/// <summary>
	/// A stored empty string also reads back as defaultValue, because GetSecurityValue uses empty
	/// for every failure.
	/// </summary>
	public static string GetString( string key , string defaultValue = "" )
	{
		string str = GetSecurityValue( key );
		if( string.IsNullOrEmpty( str ) == true )
		{
			return defaultValue;
		}
		return str;
	}
}
