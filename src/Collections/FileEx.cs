/*
 * Offers directory and file-name helpers. CopyDirectory mirrors a source tree recursively and
 * copies a file only when the destination file is missing or older. GetFileList walks a tree
 * through RecursiveGetFileList, which appends to the static FileList. Each GetFileList call clears
 * that list first and returns a copy of it. The remaining methods take the last name from a path,
 * check for invalid characters and shorten long paths.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Extensions.IO {
	/// <summary>
	/// ファイルに対する追加機能を提供する静的クラス
	/// </summary>
	public class FileEx {
		/// <summary>
		/// 指定したディレクトリ以下のファイルを再帰的にコピーする
		/// </summary>
		/// <param name="srcDir">コピー元のディレクトリ名</param>
		/// <param name="destDir">コピー先のディレクトリ名</param>
		public static void CopyDirectory(string srcDir, string destDir) {
			//コピー先ディレクトリがなければ作成する
			if (Directory.Exists(destDir) == false) {
				// Attributes are copied only when the directory is newly created, not when it
				// already exists.
				Directory.CreateDirectory(destDir);
				//属性もコピー
				File.SetAttributes(destDir, File.GetAttributes(srcDir));
			}

			//ディレクトリの末尾に'\\'をつける
			if (destDir[destDir.Length - 1] != Path.DirectorySeparatorChar)
				destDir = destDir + Path.DirectorySeparatorChar;

			//コピー元のディレクトリ以下のディレクトリをコピーする（再帰を使用）
			string[] dirs = Directory.GetDirectories(srcDir);
			foreach (string dir in dirs) {
				// The destination subfolder reuses the source folder's last name.
				CopyDirectory(dir, destDir + Path.GetFileName(dir));
			}

			//コピー元のディレクトリにあるファイルをコピー
			string[] files = Directory.GetFiles(srcDir);
			foreach (string file in files) {
				//同名ファイルが存在していたら、コピー元が新しい場合のみ上書きする
				string tmpFile = destDir + Path.GetFileName(file);
				// An existing file is overwritten only when the source's last write time is later;
				// equal or older ones are kept.
				if (File.Exists(tmpFile)) {
					DateTime srcDT = File.GetLastWriteTime(file);
					DateTime destDT = File.GetLastWriteTime(tmpFile);
					if (srcDT > destDT)
						File.Copy(file, tmpFile, true);
				} else {
					File.Copy(file, tmpFile, true);
				}
			}
		}

		public static List<string> FileList {
			get { return fileList; }
			set { fileList = value; }
		}
		/// <summary>
		/// Shared by every caller and filled by RecursiveGetFileList, so its contents are valid
		/// only until the next GetFileList call.
		/// </summary>
		private static List<string> fileList = new List<string>();
		private static void RecursiveGetFileList(string path, string filepattern) {
			string[] file_list = System.IO.Directory.GetFiles(path, filepattern);
			FileList.AddRange(file_list);
			// ディレクトリリストを作る
			string[] dir_list = System.IO.Directory.GetDirectories(path);
			foreach (string subFolder in dir_list) {
				RecursiveGetFileList(subFolder, filepattern);
			}
		}

		/// <summary>
		/// 指定したディレクトリ以下のファイルリストを再帰的に取得して配列で返す。
		/// </summary>
		/// <param name="path">指定するディレクトリ名</param>
		/// <param name="filepattern">列挙したいファイル名パターン</param>
		/// <returns>ファイル名パスを持つ配列</returns>
		public static string[] GetFileList(string path, string filepattern) {
			// Clearing first keeps results from a previous call from accumulating.
			FileList.Clear();
			RecursiveGetFileList(path, filepattern);
			string[] files = new string[FileList.Count];
			// Copying gives the caller an array independent of the shared list.
			FileList.CopyTo(files);
			return files;
		}

		/// <summary>
		/// 指定したディレクトリ以下の全てのファイルリストを再帰的に取得して配列で返す。
		/// </summary>
		/// <param name="path">ディレクトリ名</param>
		/// <returns>ファイル名パスを持つ配列</returns>
		public static string[] GetFileList(string path) {
			FileList.Clear();
			RecursiveGetFileList(path, "*.*");
			string[] files = new string[FileList.Count];
			FileList.CopyTo(files);
			return files;
		}

		/// <summary>
		/// 最後にPathを区切っている文字列を取得する。
		/// </summary>
		/// <param name="path">候補になるファイル</param>
		/// <returns>Pathから取得したファイル名</returns>
		public static string GetLastFileName(string path) {
			// GetFileName returns an empty string for a path ending in a separator, so trailing
			// separators are trimmed: "C:\a\b\" gives "b". The path must be non-empty.
			if (path[path.Length - 1] == System.IO.Path.DirectorySeparatorChar) {
				path = path.TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar });
			}
			return System.IO.Path.GetFileName(path);
		}

		/// <summary>
		/// ファイル名に利用できないファイル名が使われているかどうかを判断する
		/// </summary>
		/// <param name="s">調べるファイル名文字列</param>
		/// <returns>結果</returns>
		public static int IsValidFileName(string s) {
			// The result has three states: 0 for null or empty, -1 when any invalid character
			// occurs, and 1 otherwise.
			if (s == null) {
				return 0;
			}
			if (s == string.Empty) {
				return 0;
			}
			char[] invalidchars = System.IO.Path.GetInvalidFileNameChars();
			int result = 1;
			foreach (char c in invalidchars) {
				if (s.IndexOf(c) >= 0) {
					result = -1;
					break;
				}
			}
			return result;
		}


		/// <summary>
		/// ファイル名の文字列を短い文字数で表すように変換する
		/// </summary>
		/// <param name="filename">フルパスメソドなど</param>
		/// <param name="count">短くする文字列位置（8以上でないとつじつまが合わなくなる）</param>
		/// <returns>「c:\\...\\Windows\\addins」のように短縮されたテキスト</returns>
		public static string OmitFileName(string filename, int count) {
			if (count < 8) {
				throw new ArgumentException();
			}

			if (filename.Length <= count) {
				return filename;
			}
			string[] paths = filename.Split(System.IO.Path.DirectorySeparatorChar);
			string separator = System.IO.Path.DirectorySeparatorChar.ToString();
			string head = paths[0] + separator + "..." + separator;
			string tail = string.Empty;
			// Whole segments are added from the end. For "c:\Windows\addins\foo\bar.txt" with
			// count 10, the tail is first "bar.txt" (7 characters), then "foo\bar.txt" (11), which
			// stops the loop. The result is "c:\...\foo\bar.txt".
			for (int i = paths.Length - 1; i > 0; i--) {
				if (i == paths.Length - 1) {
					tail = paths[i];
				} else {
					tail = paths[i] + separator + tail;
				}
				// The segment that passes count is still kept, so the tail can be longer than
				// count.
				if (tail.Length > count) {
					break;
				}
			}
			string result = head + tail;
			// When every segment was taken, the result is just the filename with "..." and a
			// separator inserted, so the original is returned.
			if (result.Length == filename.Length + 4) {
				return filename;
			}
			return result;
		}
	}
}
