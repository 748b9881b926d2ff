/*
 * Keeps string-keyed values in insertion order on top of NameObjectCollectionBase and adds
 * position-based editing. Lookups call the base methods directly. Insert, RemoveAt, every Swap
 * overload and the ToFirst/ToLast helpers all work the same way: they copy the entries into a new
 * temporary collection in the wanted order, then Clear this instance and AddRange the copy back.
 * Positional reads go through the int indexer, which fills one shared DictionaryEntry field, so
 * every read overwrites it and callers get a copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;

namespace Extensions.Collections {
	/// <summary>
	/// 順序付きの名前/値コレクション。
	/// 文字列のキーで参照する。
	/// 内容の入れ替えが可能。
	/// </summary>
	public class NameObjectCollection : NameObjectCollectionBase {
		/// <summary>
		/// Scratch value reused by the int indexer. DictionaryEntry is a struct, so each get
		/// returns a copy, and changing that copy never alters the stored entry.
		/// </summary>
		private System.Collections.DictionaryEntry dictionaryEntry = new DictionaryEntry();

		#region コンストラクタ
		public NameObjectCollection() : base() {
		}
		public NameObjectCollection(NameObjectCollection collection) : base() {
			// Appends the source entries in their order; a null argument fails in AddRange when it
			// reads values.Count.
			AddRange(collection);
		}

		/// <summary>
		/// Ordered Dictionaryとして動作するインスタンスを生成する
		/// </summary>
		/// <param name="d">キーと値のペアを持つ双方向Enumerationable</param>
		/// <param name="bReadOnly">読み取り専用かどうか？</param>
		public NameObjectCollection(System.Collections.IDictionary d, bool bReadOnly) : base() {
			// Each key is cast to string, so a dictionary with non-string keys throws
			// InvalidCastException here; the order of entries follows the dictionary's own
			// enumeration.
			foreach (DictionaryEntry pair in d) {
				this.BaseAdd((string)pair.Key, pair.Value);
			}
			// Read-only is switched on only after filling, because BaseAdd on a read-only
			// collection throws NotSupportedException.
			this.IsReadOnly = bReadOnly;
		}
		#endregion コンストラクタ

		#region Indexer
		/// <summary>
		/// 指定したインデックスの要素を参照する
		/// </summary>
		public DictionaryEntry this[int index] {
			get {
				// Index must lie in 0..Count-1, or the base methods throw.
				dictionaryEntry.Key = this.BaseGetKey(index);
				dictionaryEntry.Value = this.BaseGet(index);
				return dictionaryEntry;
			}
		}
		/// <summary>
		/// キーを文字列で指定して要素を参照する
		/// </summary>
		public object this[string key] {
			// An absent key reads as null; the setter replaces the first entry with that key, or
			// appends a new entry when none exists.
			get { return this.BaseGet(key); }
			set { this.BaseSet(key, value); }
		}
		#endregion Indexer


		#region プロパティ
		/// <summary>
		/// Keyコレクションを持つ配列を返す
		/// </summary>
		public string[] AllKeys {
			get {
				return this.BaseGetAllKeys();
			}
		}

		/// <summary>
		/// Keyコレクションを持つ配列を逆順に並び替えて返す
		/// </summary>
		public string[] InvertedAllKeys {
			get {
				// Reverses a copy and leaves the collection's own order untouched: keys a, b, c
				// come back as c, b, a.
				List<string> keys = new List<string>();
				keys.AddRange(this.BaseGetAllKeys());
				keys.Reverse();
				return keys.ToArray();
			}
		}
		/// <summary>
		/// Valueコレクションを持つ配列を返す
		/// </summary>
		public Array AllValues {
			get {
				return this.BaseGetAllValues();
			}
		}

		/// <summary>
		/// Valueコレクションを持つ配列を逆順に並び替えて返す
		/// </summary>
		public Array InvertedAllValues {
			get {
				List<object> values = new List<object>();
				values.AddRange(this.BaseGetAllValues());
				values.Reverse();
				return values.ToArray();
			}
		}

		/// <summary>
		/// Valueコレクションを持つ配列を返す
		/// </summary>
		public string[] AllStringValues {
			get {
				// The base call creates the array with element type string, which is what makes
				// this cast valid.
				return (string[])this.BaseGetAllValues(typeof(string));
			}
		}
		/// <summary>
		/// Hashキーを持っているかを返す
		/// </summary>
		public bool HasKeys {
			get {
				return this.BaseHasKeys();
			}
		}
		#endregion プロパティ

		#region メソッド
		/// <summary>
		/// 静的な名前付きオブジェクトを要素に追加する
		/// </summary>
		/// <param name="key">名前</param>
		/// <param name="value">値</param>
		public void Add(string key, object value) {
			BaseAdd(key, value);
		}
		/// <summary>
		/// インスタンスをDictionaryEntryで追加する
		/// </summary>
		public void Add(DictionaryEntry entry) {
			BaseAdd((string)entry.Key, entry.Value);
		}
		/// <summary>
		/// 指定したキーをもつ要素を削除する
		/// </summary>
		/// <param name="key">削除するキー</param>
		public void Remove(string key) {
			BaseRemove(key);
		}

		/// <summary>
		/// 指定したインデックスの要素を削除する
		/// </summary>
		/// <param name="index">削除するインデックス</param>
		public void Remove(int index) {
			BaseRemoveAt(index);
		}

		/// <summary>
		/// 要素をすべて削除する
		/// </summary>
		public void Clear() {
			BaseClear();
		}
		/// <summary>
		/// コレクションにキーを含んでいるかを返す
		/// </summary>
		/// <param name="key">検索するキー</param>
		public bool Contains(string key) {
			bool b = false;
			// The empty string is rejected up front even if an entry has that key; otherwise this
			// is a linear scan over a fresh key array.
			if (key == string.Empty) {
				return false;
			}
			foreach (string s in this.AllKeys) {
				if (s == key) {
					b = true;
					break;
				}
			}
			return b;
		}
		/// <summary>
		/// 与えられたキーのインデックスを返す
		/// </summary>
		/// <param name="key">検索するキー</param>
		public int IndexOf(string key) {
			// Returns the position of the first matching key, or -1 when none matches.
			int n = -1;
			for (int i = 0; i < this.Count; i++) {
				if (this[i].Key as string == key) {
					n = i;
					break;
				}
			}
			return n;
		}
		/// <summary>
		/// コレクションを追加する
		/// </summary>
		/// <param name="values">追加するコレクション</param>
		public void AddRange(NameObjectCollection values) {
			for (int i = 0; i < values.Count; i++) {
				this.Add(values[i]);
			}
		}
		/// <summary>
		/// 指定されたインデックスに、動的に生成された要素を挿入する。
		/// </summary>
		/// <param name="index">挿入するインデックス</param>
		/// <param name="value">挿入する要素</param>
		public void Insert(int index, DictionaryEntry value) {
			// Valid positions are 0..Count-1, so Insert cannot target Count; appending goes
			// through Add.
			if (index >= this.Count || index < 0) {
				throw new ArgumentOutOfRangeException(
					"int index",
					string.Format(
						"{0}: index number is smaller than 0 or bigger than this.Count.",
						MethodBase.GetCurrentMethod().Name
					)
				);
			}
			// Rebuild: the entries before index, then value, then the rest. For a, b, c, Insert(1,
			// x) gives a, x, b, c.
			NameObjectCollection col = new NameObjectCollection();
			for (int i = 0; i < index; i++) {
				col.Add(this[i]);
			}
			col.Add(value);
			for (int i = index; i < this.Count; i++) {
				col.Add(this[i]);
			}
			// Clearing must wait until the copy is complete, because the loops above read from
			// this instance.
			this.Clear();
			this.AddRange(col);
		}
		/// <summary>
		/// 指定されたインデックスの要素を削除する
		/// </summary>
		/// <param name="index">削除するインデックス</param>
		public void RemoveAt(int index) {
			if (index >= this.Count || index < 0) {
				throw new ArgumentOutOfRangeException(
					"int index",
					string.Format(
						"{0}: index number is smaller than 0 or bigger than this.Count.",
						MethodBase.GetCurrentMethod().Name
					)
				);
			}
			NameObjectCollection col = new NameObjectCollection();
			for (int i = 0; i < index; i++) {
				col.Add(this[i]);
			}
			// Starting at index + 1 skips the removed entry: RemoveAt(1) on a, b, c leaves a, c.
			for (int i = index + 1; i < this.Count; i++) {
				col.Add(this[i]);
			}
			this.Clear();
			this.AddRange(col);
		}
		/// <summary>
		/// 指定したインデックスの既に生成された要素と置き換える。
		/// </summary>
		/// <param name="index">置き換えるイインデックス</param>
		/// <param name="value">置き換える要素</param>
		public void Swap(int index, DictionaryEntry value) {
			if (index >= this.Count || index < 0) {
				throw new ArgumentOutOfRangeException(
					"int index",
					string.Format(
						"{0}: index number is smaller than 0 or bigger than this.Count.",
						MethodBase.GetCurrentMethod().Name
					)
				);
			}
			NameObjectCollection col = new NameObjectCollection();
			for (int i = 0; i < index; i++) {
				col.Add(this[i]);
			}
			// value takes the slot at index and the loop resumes after it, so Count stays the same
			// even when the new key differs.
			col.Add(value);
			for (int i = index + 1; i < this.Count; i++) {
				col.Add(this[i]);
			}
			this.Clear();
			this.AddRange(col);
		}

		/// <summary>
		/// 指定した文字列から参照できる生成済の要素と置き換える
		/// </summary>
		/// <param name="key">置き換えるコレクションに付けられた文字列</param>
		/// <param name="value">置き換える要素</param>
		public void Swap(string key, DictionaryEntry value) {
			NameObjectCollection col = new NameObjectCollection();
			// Puts value wherever a key equals key and copies the other entries by name; with no
			// match, the rebuilt collection equals the old one.
			foreach (string k in this.AllKeys) {
				if (k == key) {
					col.Add(value);
				} else {
					col.Add(k, this[k]);
				}
			}
			this.Clear();
			this.AddRange(col);
		}

		/// <summary>
		/// 指定した参照元インデックスの要素と参照先インデックスの要素を入れ替える
		/// </summary>
		/// <param name="src">入れ替え元インデックス</param>
		/// <param name="dest">入れ替え先のインデックス</param>
		public void Swap(int src, int dest) {
			if (src > this.Count || dest > this.Count) {
				throw new ArgumentOutOfRangeException(MethodBase.GetCurrentMethod().Name);
			}
			// Both pairs are read before rebuilding. Swap(0, 2) on a, b, c gives c, b, a, and src
			// equal to dest leaves the order unchanged.
			DictionaryEntry srcPair = (this[src]);
			DictionaryEntry destPair = (this[dest]);
			NameObjectCollection col = new NameObjectCollection();
			for (int i = 0; i < this.Count; i++) {
				if (i == src) {
					col.Add(destPair);
				} else if (i == dest) {
					col.Add(srcPair);
				} else {
					col.Add(this[i]);
				}
			}
			this.Clear();
			this.AddRange(col);
		}

		/// <summary>
		/// 指定され参照元から参照できる要素と参照先が参照できる要素をを入れ替える
		/// </summary>
		/// <param name="src">入れ替え元参照名</param>
		/// <param name="dest">入れ替え先参照名</param>
		public void Swap(string src, string dest) {
			// Both keys must be present. Whole key/value pairs are exchanged: a:1, b:2, c:3 with
			// Swap("a", "c") becomes c:3, b:2, a:1.
			if (!this.Contains(src) || !this.Contains(dest)) {
				throw new ArgumentOutOfRangeException(MethodBase.GetCurrentMethod().Name);
			}
			NameObjectCollection col = new NameObjectCollection();
			foreach (string s in this.AllKeys) {
				if (s == src) {
					col.Add(dest, this[dest]);
				} else if (s == dest) {
					col.Add(src, this[src]);
				} else {
					col.Add(s, this[s]);
				}
			}
			this.Clear();
			this.AddRange(col);
		}
		/// <summary>
		/// 指定したインデックスのオブジェクトを最後にする。
		/// </summary>
		/// <param name="index">インデックス</param>
		public void ToLast(int index) {
			// An exchange, not a shift: ToLast(0) on a, b, c gives c, b, a, not b, c, a.
			Swap(index, Count - 1);
		}
		/// <summary>
		/// 指定した文字列を参照して、コレクション内の要素を最後の要素となるように位置を替える。
		/// </summary>
		/// <param name="src">文字列キー</param>
		public void ToLast(string src) {
			// Reads the current last key and swaps by name, so an empty collection throws here and
			// a missing src makes Swap throw.
			DictionaryEntry pair = this[Count - 1];
			string destKey = (string)pair.Key;
			Swap(src, destKey);
		}
		/// <summary>
		/// 指定したインデックスの要素を最初にする。
		/// </summary>
		/// <param name="index">インデックス</param>
		public void ToFirst(int index) {
			// Likewise an exchange with position 0: ToFirst(2) on a, b, c gives c, b, a.
			Swap(index, 0);
		}
		/// <summary>
		/// 指定した文字列を参照して、コレクション内の要素を最初の要素となるように位置を替える。
		/// </summary>
		/// <param name="src">文字列キー</param>
		public void ToFirst(string src) {
			// Reading this[0] needs at least one entry; the exchange then happens by key, as in
			// ToLast(string).
			DictionaryEntry pair = this[0];
			string first = (string)pair.Key;
			Swap(src, first);
		}

		/// <summary>
		/// 指定した文字列を参照して、キー名を置き換える。
		/// </summary>
		/// <param name="src">置き換え元のキーの文字列名</param>
		/// <param name="dest">置き換え先のキーの文字列名</param>
		public bool SwapKey(string src, string dest) {
			try {
				// Renames in place: the entry keyed src is replaced by a pair with key dest and
				// the same value, and it keeps its position. Any exception is reported as false
				// instead of being thrown.
				DictionaryEntry dest_kvp = new DictionaryEntry(dest, this[src]);
				Swap(src, dest_kvp);
			} catch {
				return false;
			}
			return true;
		}
		#endregion メソッド
	}
}
