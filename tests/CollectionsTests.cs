/*
 * Checks the library's object dump, file copy and path helpers, the ordered name/value collection,
 * the hex byte list and the quick sort through xUnit facts. Each fact builds its own inputs and
 * asserts exact outputs. The file test works in a unique temporary folder and deletes it in a
 * finally block. Abc gives every collection test a fresh three-entry instance. Counted keeps its
 * comparison count in a static field, so the sort test resets it just before the measured call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Extensions.Collections;
using Extensions.IO;
using Xunit;

namespace Extensions.Tests {
	public class CollectionsTests {
		[Fact]
		public void DumpListsMethodsAndPropertyValues() {
			// The dump must put a method name such as Offset on its own line and each property as
			// a Name=value line, every line ending in Environment.NewLine.
			string s = DumpObjects.Dump(new System.Drawing.Point(3, 4));
			Assert.Contains("Offset" + Environment.NewLine, s);
			Assert.Contains("X=3" + Environment.NewLine, s);
			Assert.Contains("Y=4" + Environment.NewLine, s);
			Assert.Contains("Length=3" + Environment.NewLine, DumpObjects.Dump("abc"));
		}

		[Fact]
		public void CopyDirectoryOverwritesOnlyOlderFilesAndGetFileListRecurses() {
			// A fresh GUID folder keeps runs from sharing files, and the finally block removes it
			// recursively even when an assertion fails.
			string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			string src = Path.Combine(root, "src"), dest = Path.Combine(root, "dest");
			try {
				Directory.CreateDirectory(Path.Combine(src, "sub"));
				File.WriteAllText(Path.Combine(src, "sub", "a.txt"), "a");
				File.WriteAllText(Path.Combine(src, "b.log"), "new");
				// The first copy must create dest and rebuild the nested sub folder along with its
				// file.
				FileEx.CopyDirectory(src, dest);
				Assert.Equal("a", File.ReadAllText(Path.Combine(dest, "sub", "a.txt")));

				string b = Path.Combine(dest, "b.log");
				File.WriteAllText(b, "dest");
				// The destination copy is made newer than the source, so the second copy must
				// leave "dest" in place; after it is made older, the third copy overwrites it with
				// "new".
				File.SetLastWriteTime(b, DateTime.Now.AddHours(1));
				FileEx.CopyDirectory(src, dest);
				Assert.Equal("dest", File.ReadAllText(b));
				File.SetLastWriteTime(b, DateTime.Now.AddHours(-1));
				FileEx.CopyDirectory(src, dest);
				Assert.Equal("new", File.ReadAllText(b));

				// Two files are found because the listing descends into sub; with "*.txt" only
				// sub/a.txt matches, and it is returned as a full path.
				Assert.Equal(2, FileEx.GetFileList(dest).Length);
				Assert.Equal(new[] { Path.Combine(dest, "sub", "a.txt") }, FileEx.GetFileList(dest, "*.txt"));

				string other = Path.Combine(root, "other");
				Directory.CreateDirectory(other);
				// A plain file named "sub" sits where the source tree has a folder, so the copy
				// must fail with IOException.
				File.WriteAllText(Path.Combine(other, "sub"), "a file where the tree has a folder");
				Assert.Throws<IOException>(() => FileEx.CopyDirectory(src, other));
			} finally {
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void PathHelpers() {
			char sep = Path.DirectorySeparatorChar;
			// The trailing separator is ignored, so "a/b/c/" gives "c".
			Assert.Equal("c", FileEx.GetLastFileName("a" + sep + "b" + sep + "c" + sep));
			// The result has three states: 1 for a valid name, -1 for a name with a bad character
			// such as NUL, and 0 for null or empty input.
			Assert.Equal(1, FileEx.IsValidFileName("a.txt"));
			Assert.Equal(-1, FileEx.IsValidFileName("a\0b"));
			Assert.Equal(0, FileEx.IsValidFileName(null));
			Assert.Equal(0, FileEx.IsValidFileName(""));

			string path = string.Join(sep.ToString(), new[] { "", "usr", "local", "share", "doc", "file.txt" });
			// The 29-character path becomes "/.../share/doc/file.txt" under a limit of 12, stays
			// unchanged under 40, and a limit of 7 throws ArgumentException.
			Assert.Equal(sep + "..." + sep + "share" + sep + "doc" + sep + "file.txt", FileEx.OmitFileName(path, 12));
			Assert.Equal(path, FileEx.OmitFileName(path, 40));
			Assert.Throws<ArgumentException>(() => FileEx.OmitFileName(path, 7));
		}

		/// <summary>
		/// Builds a=1, b=2, c=3 through both Add forms, a name and value pair and a
		/// DictionaryEntry, so each test starts from the same order.
		/// </summary>
		static NameObjectCollection Abc() {
			NameObjectCollection c = new NameObjectCollection();
			c.Add("a", 1);
			c.Add("b", 2);
			c.Add(new DictionaryEntry("c", 3));
			return c;
		}

		[Fact]
		public void NameObjectCollectionKeepsOrderAndReorders() {
			NameObjectCollection c = Abc();
			Assert.Equal(2, c["b"]);
			Assert.Equal("c", c[2].Key);
			Assert.True(c.Contains("a"));
			Assert.False(c.Contains(""));
			Assert.Equal(1, c.IndexOf("b"));
			// The inverted arrays only report reverse order; the collection itself is untouched,
			// which the later Swap(0, 2) result confirms.
			Assert.Equal(new[] { "c", "b", "a" }, c.InvertedAllKeys);
			Assert.Equal(new object[] { 3, 2, 1 }, c.InvertedAllValues);

			// Trace: a,b,c → Swap(0,2) c,b,a → Swap("c","b") b,c,a → ToFirst("a") a,c,b →
			// ToLast(0) b,c,a. ToFirst and ToLast therefore exchange with the end entry rather
			// than shifting the others.
			c.Swap(0, 2);
			Assert.Equal(new[] { "c", "b", "a" }, c.AllKeys);
			c.Swap("c", "b");
			Assert.Equal(new[] { "b", "c", "a" }, c.AllKeys);
			c.ToFirst("a");
			Assert.Equal(new[] { "a", "c", "b" }, c.AllKeys);
			c.ToLast(0);
			Assert.Equal(new[] { "b", "c", "a" }, c.AllKeys);
			// Swapping a name for a DictionaryEntry puts x=9 in c's slot; SwapKey then renames x
			// to y, keeps the value 9 and returns true.
			c.Swap("c", new DictionaryEntry("x", 9));
			Assert.Equal(new[] { "b", "x", "a" }, c.AllKeys);
			Assert.True(c.SwapKey("x", "y"));
			Assert.Equal(9, c["y"]);

			// Insert at 1 gives b,z,y,a; removing index 0 and then "y" leaves z,a with values 0
			// and 1.
			c.Insert(1, new DictionaryEntry("z", 0));
			Assert.Equal(new[] { "b", "z", "y", "a" }, c.AllKeys);
			c.RemoveAt(0);
			c.Remove("y");
			Assert.Equal(new object[] { 0, 1 }, c.AllValues);
		}

		[Fact]
		public void NameObjectCollectionErrors() {
			NameObjectCollection c = Abc();
			// On three entries, Insert at index 3 is refused rather than treated as an append, and
			// Swap with an unknown name throws rather than returning false.
			Assert.Throws<ArgumentOutOfRangeException>(() => c.Insert(3, new DictionaryEntry("d", 4)));
			Assert.Throws<ArgumentOutOfRangeException>(() => c.RemoveAt(-1));
			Assert.Throws<ArgumentOutOfRangeException>(() => c.Swap("a", "q"));

			Hashtable h = new Hashtable();
			h.Add("k", "v");
			// Built from a Hashtable with true, the collection still reads values as strings but
			// rejects Add with NotSupportedException.
			NameObjectCollection ro = new NameObjectCollection(h, true);
			Assert.Equal(new[] { "v" }, ro.AllStringValues);
			Assert.Throws<NotSupportedException>(() => ro.Add("x", 1));
		}

		[Fact]
		public void ByteListReadsAndWritesHexText() {
			// Runs of spaces and lower-case digits are accepted; output is two upper-case digits
			// per byte joined by the space delimiter.
			ByteList b = new ByteList("01  0a ff");
			Assert.Equal(new byte[] { 1, 10, 255 }, b.Bytes);
			Assert.Equal("01 0A FF", b.ToString());
			Assert.Equal(new[] { "01", "0A", "FF" }, b.ToStringArray());

			b.Delimiter = ",";
			// With "," as the delimiter, " 02,zz " is trimmed and split, and "zz" becomes 00
			// instead of throwing, giving 01,0A,FF,02,00,03.
			b.Append(" 02,zz ", "03");
			Assert.Equal("01,0A,FF,02,00,03", b.CommaText);
			// Setting CommaText replaces the contents, and the empty pieces between commas are
			// skipped, leaving 04 and 05.
			b.CommaText = ",04,,05,";
			Assert.Equal(new byte[] { 4, 5 }, b.Bytes);

			ByteList empty = new ByteList();
			// Empty and blank strings add no bytes.
			empty.Append("", " ");
			Assert.Empty(empty);
		}

		[Fact]
		public void ByteListValuesAndEdits() {
			// Two bytes of 0x10 are followed by 0x20 and 0x30. The values read little-endian:
			// 0x1010 and 0x30201010. The checksum is 0x10+0x10+0x20+0x30 = 0x70.
			ByteList b = new ByteList(2, 0x10);
			b.Append(0x20, 0x30);
			Assert.Equal(0x1010, b.ToInt16());
			Assert.Equal(0x30201010, b.ToInt32());
			Assert.Equal(0x70, b.CheckSum);
			Assert.Equal(0x30, b.GetMax());
			// The two-argument indexer takes a start and a count; b[3, 2] runs past the end and
			// gives null rather than an exception.
			Assert.Equal(new byte[] { 0x10, 0x20 }, b[1, 2]);
			Assert.Null(b[3, 2]);

			// Writing 1, 2 from index 3 keeps the length at four, so only 1 lands and 0x30 is
			// replaced.
			b.Replace(3, 1, 2);
			Assert.Equal(new byte[] { 0x10, 0x10, 0x20, 1 }, b.Bytes);
			// The copy constructor gives independent storage: inverting the copy leaves b[0] at
			// 0x10.
			ByteList copy = new ByteList(b);
			copy.Invert();
			Assert.Equal(new byte[] { 1, 0x20, 0x10, 0x10 }, copy.Bytes);
			Assert.Equal(0x10, b[0]);

			// A start equal to the count is out of range, and a Replace with no bytes throws
			// ArgumentException.
			Assert.Throws<ArgumentOutOfRangeException>(() => b.Replace(4, 1));
			Assert.Throws<ArgumentException>(() => b.Replace(0));
			// Three bytes are too few for ToInt32, which yields 0 instead of throwing; FE FF reads
			// as 0xFFFE, which is -2.
			Assert.Equal(0, new ByteList(new byte[] { 1, 2, 3 }).ToInt32());
			Assert.Equal(-2, new ByteList("FE FF").ToInt16());
		}

		[Fact]
		public void ByteListSplitsIntoRows() {
			ByteList b = new ByteList("01 02 03 04 05");
			// Rows hold n bytes each and the last row may be short; a width of 0 puts everything
			// in one row.
			Assert.Equal(new[] { "01 02", "03 04", "05" }, b.HexDump(2));
			Assert.Equal(new[] { "01 02 03 04 05" }, b.HexDump(0));
			Assert.Equal(new[] { new byte[] { 1, 2, 3 }, new byte[] { 4, 5 } }, b.HexCodes(3));
			// The padded form fills the short last row with 0xFF; HexCodes2 also reverses that
			// row, to FF,5,4, while the full first row keeps its order.
			Assert.Equal(new[] { new byte[] { 1, 2, 3 }, new byte[] { 4, 5, 0xFF } }, b.HexCodes(3, 0xFF));
			Assert.Equal(new[] { new byte[] { 1, 2, 3 }, new byte[] { 0xFF, 5, 4 } }, b.HexCodes2(3, 0xFF));
		}

		[Fact]
		public void Sorting() {
			// Duplicates must survive, and Output is read only after Sort; the loop also covers
			// one element and both orders of two.
			QuickSort<int> qs = new QuickSort<int>(new[] { 5, 3, 9, 3, 1, 5, 5, 0 });
			qs.Sort();
			Assert.Equal(new[] { 0, 1, 3, 3, 5, 5, 5, 9 }, qs.Output);
			foreach (int[] a in new[] { new[] { 7 }, new[] { 2, 1 }, new[] { 1, 2 } }) {
				qs = new QuickSort<int>(a);
				qs.Sort();
				Assert.Equal(a.OrderBy(x => x), qs.Output);
			}

			ByteList b = new ByteList("03 01 02 01");
			// The descending sort works in place, and CommaText then shows the result with the
			// default space delimiter.
			b.Sort(ByteList.SortType.Descending);
			Assert.Equal("03 02 01 01", b.CommaText);
			Assert.Equal(new byte[] { 1, 1, 2, 3 }, ByteList.SortArray(ByteList.SortType.Ascending, new byte[] { 3, 1, 2, 1 }));
			Assert.Equal(new byte[] { 3, 2, 1, 1 }, ByteList.SortArray(ByteList.SortType.Descending, new byte[] { 3, 1, 2, 1 }));
			// SortIndex returns positions, not values: ascending over 9,3,5 gives 1 (3), 2 (5), 0
			// (9).
			Assert.Equal(new byte[] { 1, 2, 0 }, ByteList.SortIndex(ByteList.SortType.Ascending, new byte[] { 9, 3, 5 }));
			Assert.Equal(new byte[] { 0, 2, 1 }, ByteList.SortIndex(ByteList.SortType.Descending, new byte[] { 9, 3, 5 }));

			ByteList empty = new ByteList();
			empty.Sort(ByteList.SortType.Ascending);
			Assert.Empty(empty);

			// sorted input with runs of equal keys must not take quadratic time (nor recursion as deep as the list)
			Counted[] runs = Enumerable.Range(0, 4000).Select(i => new Counted(Math.Min(i, 2000))).ToArray();
			QuickSort<Counted> counted = new QuickSort<Counted>(runs);
			Counted.Calls = 0;
			counted.Sort();
			Assert.Equal(runs.Select(c => c.Value), counted.Output.Select(c => c.Value));
			Assert.InRange(Counted.Calls, 0, 200000);
		}

		/// <summary>
		/// Every CompareTo call bumps one static counter shared by all instances, so only a reset
		/// right before Sort isolates the count.
		/// </summary>
		class Counted : IComparable {
			public static int Calls;
			public readonly int Value;
			public Counted(int value) { Value = value; }
			public int CompareTo(object o) { Calls++; return Value.CompareTo(((Counted) o).Value); }
		}
	}
}
