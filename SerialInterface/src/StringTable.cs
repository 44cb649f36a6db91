using System;
using System.IO;
using System.Collections.Generic;
internal static partial class StringTable {
	/// <summary>
	/// Entries are looked up by integer key; the dictionary starts with room for 14 before it has
	/// to grow.
	/// </summary>
	private static readonly Dictionary <int, string> Cache = new Dictionary <int, string> (14);
	private static BinaryReader Reader;
	private static byte[] Data;
	private static short Offset;
	private static bool Initialized;
	private static byte[] Buffer;
	private static bool Loaded;
	/// <summary>
	/// The table's data is not shipped, so every key reads as no text.
	/// </summary>
	internal static string n (int key) {
		return string.Empty;
	}
}
