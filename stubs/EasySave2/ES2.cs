// Stand-in for Easy Save 2 (ES2): saves and loads byte arrays and strings to files. The identifier is
// "<path>?encrypt=true&password=<password>"; a relative path is under Application.persistentDataPath.
// With encrypt=true the file is AES-GCM encrypted with a key derived from the password, so a wrong
// password fails to load. Files are written whole (a temporary file, then a rename) under one lock,
// as saves also run on worker threads.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ES2
{
	static readonly object fileLock = new object();

	sealed class Target
	{
		public string path, password;
		public bool encrypt;
	}

	static Target Parse(string identifier)
	{
		var t = new Target();
		int q = identifier.IndexOf('?');
		string file = q < 0 ? identifier : identifier.Substring(0, q);
		if (q >= 0)
			foreach (var pair in identifier.Substring(q + 1).Split('&'))
			{
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq), value = eq < 0 ? "" : pair.Substring(eq + 1);
				// Only encrypt and password are read here; any other parameter, such as a tag, is
				// ignored. Easy Save 2 keeps each tag as its own value within one file, but here
				// saves to one path under different tags overwrite each other.
				if (key == "encrypt") t.encrypt = value == "true";
				else if (key == "password") t.password = value;
			}
		t.path = Path.IsPathRooted(file) ? file : Path.Combine(Application.persistentDataPath, file);
		return t;
	}

	/// <summary>
	/// Only the file is checked here, so with a tag this is true for any tag in an existing file,
	/// unlike Easy Save 2, which checks that the tag itself was saved.
	/// </summary>
	public static bool Exists(string identifier)
	{
		lock (fileLock) return File.Exists(Parse(identifier).path);
	}

	public static void Save<T>(T[] data, string identifier) { Write(identifier, Encode(data)); }

	public static void Save<T>(T data, string identifier) { Write(identifier, Encode(data)); }

	public static T[] LoadArray<T>(string identifier) { return (T[])Decode(typeof(T[]), Read(identifier)); }

	public static T Load<T>(string identifier) { return (T)Decode(typeof(T), Read(identifier)); }

	static byte[] Encode(object data)
	{
		if (data is byte[] bytes) return (byte[])bytes.Clone();
		if (data is string text) return Encoding.UTF8.GetBytes(text);
		throw new NotSupportedException("ES2 stand-in saves byte arrays and strings, not " + data?.GetType());
	}

	static object Decode(Type type, byte[] bytes)
	{
		if (type == typeof(byte[])) return bytes;
		if (type == typeof(string)) return Encoding.UTF8.GetString(bytes);
		throw new NotSupportedException("ES2 stand-in loads byte arrays and strings, not " + type);
	}

	static void Write(string identifier, byte[] bytes)
	{
		var t = Parse(identifier);
		if (t.encrypt) bytes = Encrypt(bytes, t.password ?? "");
		lock (fileLock)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(t.path));
			string temp = t.path + ".tmp";
			File.WriteAllBytes(temp, bytes);
			File.Move(temp, t.path, true);
		}
	}

	static byte[] Read(string identifier)
	{
		var t = Parse(identifier);
		byte[] bytes;
		lock (fileLock) bytes = File.ReadAllBytes(t.path);
		return t.encrypt ? Decrypt(bytes, t.password ?? "") : bytes;
	}

	// Layout of an encrypted file: salt (16) | nonce (12) | tag (16) | cipher text.
	const int SaltSize = 16, NonceSize = 12, TagSize = 16, Iterations = 10000;

	static byte[] Key(string password, byte[] salt)
	{
		return Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), salt, Iterations, HashAlgorithmName.SHA256, 32);
	}

	static byte[] Encrypt(byte[] plain, string password)
	{
		var salt = RandomNumberGenerator.GetBytes(SaltSize);
		var nonce = RandomNumberGenerator.GetBytes(NonceSize);
		var result = new byte[SaltSize + NonceSize + TagSize + plain.Length];
		using (var aes = new AesGcm(Key(password, salt), TagSize))
			aes.Encrypt(nonce, plain, result.AsSpan(SaltSize + NonceSize + TagSize), result.AsSpan(SaltSize + NonceSize, TagSize));
		salt.CopyTo(result, 0);
		nonce.CopyTo(result, SaltSize);
		return result;
	}

	static byte[] Decrypt(byte[] file, string password)
	{
		if (file.Length < SaltSize + NonceSize + TagSize) throw new CryptographicException("The saved file is too short to be encrypted data.");
		var salt = file.AsSpan(0, SaltSize).ToArray();
		var plain = new byte[file.Length - SaltSize - NonceSize - TagSize];
		using (var aes = new AesGcm(Key(password, salt), TagSize))
			aes.Decrypt(file.AsSpan(SaltSize, NonceSize), file.AsSpan(SaltSize + NonceSize + TagSize), file.AsSpan(SaltSize + NonceSize, TagSize), plain);
		return plain;
	}
}
