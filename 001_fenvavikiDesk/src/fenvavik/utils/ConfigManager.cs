using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace fenvavik.utils
{
	/// <summary>
	/// Reads and writes objects as XML files. With a key the XML is encrypted
	/// (AES, key from the SHA-256 of the key text, random IV first) and stored as Base64 text.
	/// </summary>
	public class ConfigManager
	{
		/// <summary>
		/// Reads an object of type t from a plain XML file.
		/// </summary>
		public static object Load(string path, Type t)
		{
			using (FileStream oStream = new FileStream(path, FileMode.Open, FileAccess.Read))
				return new XmlSerializer(t).Deserialize(oStream);
		}

		/// <summary>
		/// Reads an object of type t from a file written by Save with the same key.
		/// </summary>
		public static object Load(string path, string key, Type t)
		{
			byte[] aFile = Convert.FromBase64String(File.ReadAllText(path));
			Rijndael oAes = CreateCipher(key);
			byte[] aIV = new byte[oAes.BlockSize / 8];
			Array.Copy(aFile, aIV, aIV.Length);
			oAes.IV = aIV;
			byte[] aXml = oAes.CreateDecryptor().TransformFinalBlock(aFile, aIV.Length, aFile.Length - aIV.Length);
			using (MemoryStream oStream = new MemoryStream(aXml))
				return new XmlSerializer(t).Deserialize(oStream);
		}

		/// <summary>
		/// Writes an object to a plain XML file.
		/// </summary>
		public static void Save(string path, object o)
		{
			using (FileStream oStream = new FileStream(path, FileMode.Create, FileAccess.Write))
				new XmlSerializer(o.GetType()).Serialize(oStream, o);
		}

		/// <summary>
		/// Writes an object to an XML file encrypted with the key.
		/// </summary>
		public static void Save(string path, string key, object o)
		{
			MemoryStream oStream = new MemoryStream();
			new XmlSerializer(o.GetType()).Serialize(oStream, o);
			byte[] aXml = oStream.ToArray();
			Rijndael oAes = CreateCipher(key);
			oAes.GenerateIV();
			byte[] aData = oAes.CreateEncryptor().TransformFinalBlock(aXml, 0, aXml.Length);
			byte[] aFile = new byte[oAes.IV.Length + aData.Length];
			oAes.IV.CopyTo(aFile, 0);
			aData.CopyTo(aFile, oAes.IV.Length);
			File.WriteAllText(path, Convert.ToBase64String(aFile, Base64FormattingOptions.InsertLineBreaks));
		}

		private static Rijndael CreateCipher(string key)
		{
			Rijndael oAes = Rijndael.Create();
			oAes.Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(key));
			return oAes;
		}
	}
}
