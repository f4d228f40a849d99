/*
 * Packages one file's name, raw bytes and a version hash as a protobuf-serializable unit. The path
 * constructor reads the whole file into memory. A list of these is written by protobuf-serializing
 * it and then compressing the result with SevenZipHelper, and it is read back by decompressing and
 * then deserializing. Equality compares the bytes, the name and the hash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using ProtoBuf;
using MelreNex.CyleBex.Shared.SharedUtility;

namespace DormeRa.SyncService.Shared.AutoUpdate
{
	[Serializable]
	[ProtoContract]
	public class QFileInfo : IEquatable<QFileInfo>
	{
		[PublicAPI]
		public QFileInfo()
		{ }

		[PublicAPI]
		public QFileInfo([NotNull] string fullPath)
		{
			if (String.IsNullOrEmpty(fullPath))
				throw new ArgumentNullException(nameof(fullPath));

			var fileName = Path.GetFileName(fullPath);
			if (String.IsNullOrEmpty(fileName))
				throw new ArgumentException("Unable to locate file from path: " + fullPath, nameof(fullPath));

			File = fileName;
			VersionInformationHash = VersionInformation.GetHash(fullPath);

			using (var readStream = System.IO.File.OpenRead(fullPath))
			using (var memStream = new MemoryStream((int)readStream.Length))
			{
				// The stream length only presizes the buffer, so CopyTo can fill it without
				// growing.
				readStream.CopyTo(memStream);
				Data = memStream.ToArray();
			}
		}

		[ProtoMember(1)]
		[PublicAPI, NotNull]
		public Byte[] Data
		{
			[JetBrains.Annotations.NotNull]
			get
			{
				// The getter returns an empty array when nothing or null was assigned, so Equals,
				// GetHashCode and ToString read Data.Length without a null check.
				return _data ?? new Byte[0];
			}
			[CanBeNull]
			set { _data = value; }
		}

		[ProtoMember(2)]
		[PublicAPI, NotNull]
		public String File { get; set; }

		[ProtoMember(3)]
		[PublicAPI, NotNull]
		public String VersionInformationHash { get; set; }

		[PublicAPI, NotNull, ItemNotNull]
		public static List<QFileInfo> Deserialize(Stream stream)
		{
			using (var inputStream = SevenZipHelper.Decompress(stream))
			{
				return Serializer.Deserialize<List<QFileInfo>>(inputStream);
			}
		}

		[PublicAPI]
		[NotNull]
		public static MemoryStream Serialize(List<QFileInfo> files)
		{
			using (var inputStream = new MemoryStream())
			{
				Serializer.Serialize(inputStream, files);
				// The stream is rewound so compression reads the serialized bytes from the start
				// rather than from the end position left by Serialize.
				inputStream.Seek(0, SeekOrigin.Begin);

				return SevenZipHelper.Compress(inputStream);
			}
		}

		public override string ToString() => $"File: {File}, DataLen: {Data.Length}, Hash: {VersionInformationHash}";

		public bool Equals(QFileInfo other)
		{
			if (other == null)	return false;
			if (ReferenceEquals(this, other)) return true;

			return Data.SequenceEqual(other.Data) &&
						 String.Equals(File, other.File) &&
						 String.Equals(VersionInformationHash, other.VersionInformationHash);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact type check means a derived instance never equals a base instance through
			// this overload.
			if (obj.GetType() != GetType()) return false;
			return Equals((QFileInfo)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Only Data.Length is hashed, not the bytes, which keeps hashing cheap. Objects
				// that are equal have equal lengths, so the hash stays consistent with Equals.
				var hashCode = (Data.Length * 397) ^ (File?.GetHashCode() ?? 0);
				hashCode = (hashCode * 397) ^ (VersionInformationHash?.GetHashCode() ?? 0);
				return hashCode;
			}
		}

		/// <summary>
		/// The static object.Equals handles null on either side before it calls the Equals
		/// override.
		/// </summary>
		public static bool operator ==(QFileInfo left, QFileInfo right) => Equals(left, right);

		public static bool operator !=(QFileInfo left, QFileInfo right) => !Equals(left, right);

		private byte[] _data;
	}
}
