/*
 * A List<byte> that reads and writes its contents as delimited two-digit hex text (CommaText), as
 * raw arrays (Bytes), or as fixed-width chunks for dumping. Most text work goes through CommaText:
 * Append(string) rebuilds the whole text and reparses it, ToString and HexDump() return it, and
 * ByteArrayToString passes data through a temporary list's Bytes. Delimiter is per-instance state
 * used by the getter, the setter and Append, so text must be parsed with the delimiter it was
 * written with. Sorting is done by QuickSort, and descending order is the ascending result
 * reversed.
 */
using System;
using System.Collections;

using Extensions.Converter;

namespace Extensions.Collections
{
	// Summary 説明なし
	public class ByteList : System.Collections.Generic.List<byte>
	{
		// Descending Ascending
		public enum SortType {Descending, Ascending};
		// デリミタ情報
		string delimiter = " ";

		// 標準のコンストラクタです。
		public ByteList(){}

		// 他のインスタンスをコピーします。
		public ByteList(ByteList baseByteList)
		{
			// 基底コンストラクタ
			this.AddRange( baseByteList.Bytes );
		}

		// byte配列からインスタンスを生成するコンストラクタです。
		public ByteList(byte[] byteArray)
		{
			// 基底コンストラクタ
			this.AddRange( byteArray );
		}

		// デリミタ付の文字列からインスタンスを生成するコンストラクタです。
		public ByteList( string s )
		{
			// The delimiter field initialiser has already run, so the string is parsed with the
			// default single space.
			CommaText = s;
		}

		// init で指定された値をcount個持つインスタンスを生成するコンストラクタです。
		public ByteList( int count, byte init )
		{
			// 基底コンストラクタ
			byte[] d = (byte[]) ArrayList.Repeat( init, count ).ToArray( typeof( byte ) );
			this.AddRange( d );
		}

		// デリミタにアクセスするプロパティです。
		public string Delimiter {
			get { return delimiter; }
			set { delimiter = value; }
		}

		// byte配列プロパティ
		public byte[] Bytes {
			// Returns a new array, so changing it does not change the list.
			get { return this.ToByteArray(); }
			set {
				// A zero-length array leaves the current contents untouched; a null array throws
				// inside the try and clears the list.
				try {
					// zero length byte array is not accepted.
					if( value.Length > 0 ) {
						this.Clear();
						this.AddRange( value );
					}
				} catch { this.Clear(); }
			}
		}

		// indexで指定された部分のbyte配列を返す
		public byte[] this[ int i, int j ]{
			get {
				// Returns j bytes starting at i, or null when fewer than j remain: with 5 bytes,
				// [3,2] gives bytes 3 and 4, but [3,3] gives null.
				if( this.Count - i >= j ) {
					byte[] b = new byte[j];
					for( int n = 0; n < j; n++ )
						b[n] = this[n + i];
					return b;
				} else {
					return null;
				}
			}
		}

		// デリミタ付の文字列プロパティです。
		public string CommaText {
			get {
				// Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0A FF" with
				// the default delimiter.
				return string.Join( delimiter, this.ToStringArray() );
			}

			set {
				// Parsing replaces the contents rather than merging. Each field from StringList is
				// read as hex, and a field that does not parse becomes 0 instead of being skipped,
				// so the byte count equals the field count.
				base.Clear();
				StringList strField = new StringList();
				strField.Delimiter = delimiter;
				strField.CommaText = value;
				byte convb = 0;

				for( int i = 0; i < strField.Count; i++ ) {
					// 文字列に変換できなかったときの処理
					try{
						convb = Convert.ToByte( strField[i], 16 );
					} catch { convb = 0; }
					this.Add( convb );
				}
			}
		}

		//=========//
		// メソッド //
		//=========//

		// string型をCommaTextに連結します。
		public void Append( params string[] str )
		{
			string tmp = string.Empty;

			if( str == null ) return;

			// Each argument is trimmed and joined with the delimiter, then appended to the current
			// text, and the whole list is reparsed through CommaText: a list 01 02 plus
			// Append("0a", " ff ") becomes 01 02 0A FF.
			foreach( string s in str ) {
				if( tmp == string.Empty ) {
					tmp = s.Trim( '\r', '\n', ' ', '\t' );
				} else {
					tmp = tmp + delimiter + s.Trim( '\r', '\n', ' ', '\t' );
				}
			}
			string buf = string.Empty;

			if( this.Count == 0 ){
				if( tmp != string.Empty ) buf = tmp;
			} else {
				if( tmp != string.Empty ) {
					buf = this.CommaText + delimiter + tmp;
				} else {
					buf = this.CommaText;
				}
			}

			this.CommaText = buf;
		}

		// パラメータ配列をbyte配列としてAppendします。
		public void Append( params byte[] b )
		{
			for( int i = 0; i < b.Length; i++ )
				this.Add( b[i] );
		}

		// 指定されたインデックスからsを上書きします。
		public void Replace( int index, params byte[] b )
		{
			if( index >= this.Count ) throw new ArgumentOutOfRangeException( "int index" );
			if( b.Length == 0 ) throw new ArgumentException( "Length of params byte[] b is 0.");

			// Overwrites in place without growing the list. With 5 bytes, index 3 and four new
			// bytes, only b[0] and b[1] land at positions 3 and 4, and the rest are dropped.
			int range = this.Count - index;
			if( range > b.Length ) range = b.Length;

			for( int i = 0; i < range; i++ )
				this[i + index] = b[i];
		}

		// Appendの逆。ByteArray -> column(byte) ごとでCommaTextに分割して返す
		// column が 0 の場合は、全部を返す
		public System.Collections.Generic.IEnumerable<String> HexDump( int column )
		{
			// Column 0 means one chunk holding the whole list; an empty list yields nothing.
			if( column == 0 ) column = this.Count;

			int[] tmp = new int[2];
			tmp[0] = 0;
			tmp[1] = 0;
			int count = this.Count;

			// tmp[0] is the chunk start and tmp[1] its length, and the last chunk may be shorter:
			// 10 bytes in columns of 4 give chunks of 4, 4 and 2.
			for( ; tmp[0] < count; tmp[0] += tmp[1] ){
				tmp[1] = count - tmp[0];
				if( tmp[1] > column ) tmp[1] = column;
				yield return ByteArrayToString( this[tmp[0],tmp[1]] );
			}
			yield break;
		}

		// Appendの逆。Commaテキスト形式の16進数に変換する
		public string HexDump()
		{
			return this.CommaText;
		}

		// Appendの逆。byte配列 -> column(byte) ごとで byte配列で分割して返す
		// column が 0 の場合は、全部を返す
		public System.Collections.Generic.IEnumerable<byte[]> HexCodes( int column )
		{
			if( column == 0 ) column = this.Count;

			int[] tmp = new int[2];
			tmp[0] = 0;
			tmp[1] = 0;
			int count = this.Count;

			for( ; tmp[0] < count; tmp[0] += tmp[1] ){
				tmp[1] = count - tmp[0];
				if( tmp[1] > column ) tmp[1] = column;
				yield return this[tmp[0],tmp[1]];
			}
			yield break;
		}

		// Appendの逆。byte配列 -> column(byte) ごとで byte配列で分割して返す
		// column が 0 の場合は、全部を返す
		public System.Collections.Generic.IEnumerable<byte[]> HexCodes( int column, byte filldata )
		{
			if( column == 0 ) column = this.Count;

			int[] tmp = new int[2];
			tmp[0] = 0;
			tmp[1] = 0; // 文字数
			int count = this.Count;
			byte[] ret;

			// Full chunks are returned as they are. A shorter final chunk is padded at the end
			// with filldata, so 10 bytes in columns of 4 end with {b8, b9, fill, fill}.
			for( ; tmp[0] < count; tmp[0] += tmp[1] ){
				tmp[1] = count - tmp[0];
				if( tmp[1] > column ) {
					tmp[1] = column;
					yield return this[tmp[0],tmp[1]];
					continue;
				}

				ret = new byte[column];
				for( int j = 0; j < tmp[1]; j++ ) ret[j] = this[tmp[0] + j];
				for( int j = tmp[1]; j < column; j++ ) ret[j] = filldata;

				yield return ret;
				continue;
			}
			yield break;
		}

		// Appendの逆。byte配列 -> column(byte) ごとで byte配列で分割して返す
		// column が 0 の場合は、全部を返す
		public System.Collections.Generic.IEnumerable<byte[]> HexCodes2( int column, byte filldata )
		{
			if( column == 0 ) column = this.Count;

			int[] tmp = new int[2];
			tmp[0] = 0;
			tmp[1] = 0; // 文字数
			int count = this.Count;
			byte[] ret;

			for( ; tmp[0] < count; tmp[0] += tmp[1] ){
				tmp[1] = count - tmp[0];
				// A short final chunk is written backwards from the last slot and padded at the
				// front: remaining {A, B} with column 4 gives {fill, fill, B, A}. Full chunks keep
				// their order.
				if( tmp[1] < column ){
					ret = new byte[column];
					for( int j = 0; j < tmp[1]; j++ ) ret[column - 1 - j] = this[tmp[0] + j];
					for( int j = tmp[1]; j < column; j++ ) ret[column - 1 - j] = filldata;
					yield return ret;
					continue;
				}
				tmp[1] = column;
				yield return this[tmp[0],tmp[1]];
				continue;
			}
			yield break;
		}

		public override string ToString()
		{
			return CommaText;
		}
		// デリミタによって区切られた文字列配列を取得します。
		public string[] ToStringArray()
		{
			string[] retStr = new string[this.Count];
			for( int i = 0; i < this.Count; i++ )
				retStr[i] = string.Format( "{0:X2}", this[i] );
			return retStr;
		}

		// 2バイト未満の場合は 0、先頭 2バイトを int 型に変換します。
		public int ToInt16()
		{
			int ret = 0;
			// Byte 0 is the low byte, and the short cast makes the result signed, so FF FF gives
			// -1.
			if( this.Count >= 2 )
				ret = (short) ( (this[1] << 8) + this[0] );
			return ret;
		}

		// 4バイト未満の場合は 0、先頭 4バイトを int 型に変換します。
		public int ToInt32()
		{
			int ret = 0;
			// Byte 0 is the lowest byte, so 01 00 00 00 gives 1.
			if( this.Count >= 4 )
				ret = (this[3] << 24) + (this[2] << 16) + (this[1] << 8) + this[0];
			return ret;
		}

		// バイト配列型に変換します。
		public byte[] ToByteArray()
		{
			return  ToArray();
		}

		// バイト配列を CommaText 形式にして返します。
		static public string ByteArrayToString( params byte[] data )
		{
			// The Bytes setter ignores an empty array, so empty input yields an empty string.
			ByteList b = new ByteList();
			b.Bytes = data;
			return b.CommaText;
		}

		// チェックサムのプロパティを取得します。
		public byte CheckSum {
			get {
				byte cs = 0;
				// Byte addition wraps, so the result is the sum modulo 256: F0 + 20 gives 10.
				for( int i = 0; i < this.Count; i++ ) cs += this[i];
				return cs;
			}
		}

		// 最大値を取得します。
		public byte GetMax()
		{
			// Starting at 0 means an empty list also returns 0.
			byte max = 0;

			for( int i = 0; i < this.Count; i ++ ) {
				if( this[i] > max )
				max = this[i];
			}

			return max;
		}

		// Sort パスのインデックスが欲しかったので、こんなものを 更に [-_-;]
		// この 関数は遅いので使わないように
		static public byte[] SortIndex( SortType t, byte[] b )
		{
			byte work = 0;
			byte[] ret = new byte[b.Length];
			// ret starts as 0,1,2,… and is swapped together with b, so each entry ends as the
			// original position of the value now in that slot. b itself is sorted in place.
			for( int i = 0; i < b.Length; i++ ) ret[i] = (byte) i;

			// ソート交換法
			for( int i = 0; i < b.Length - 1; i++ ) {
				// Ascending on {30, 10, 20} swaps twice, leaving b as {10, 20, 30} and returning
				// {1, 2, 0}.
				for( int j = i + 1; j < b.Length; j++ ) {
					if( t == SortType.Ascending ) {
						if( b[i] > b[j] ) {
							work = b[j]; b[j] = b[i]; b[i] = work;
							work = ret[j]; ret[j] = ret[i]; ret[i] = work;
						}
					} else {
						if( b[i] < b[j] ) {
							work = b[j]; b[j] = b[i]; b[i] = work;
							work = ret[j]; ret[j] = ret[i]; ret[i] = work;
						}
					}
				}
			}

			return ret;
		}

		// クイックソートすげ~,Sortで [_._]
		static public byte[] SortArray( SortType t, byte[] b )
		{
			// QuickSort works on its own copy, so b is left unchanged; for descending order the
			// ascending result is reversed by InvertArray.
			Extensions.Collections.QuickSort<byte> qs = new Extensions.Collections.QuickSort<byte>( b );
			qs.Sort();

			if( t == SortType.Ascending ){
				return qs.Output;
			} else {
				return ByteConverter.InvertArray( qs.Output );
			}
		}

		// バブルソートにしてたけど、もう遅いからやめてー。の幻聴
		public void Sort( SortType t )
		{
			// Sorts a copy, writes it back through Bytes, then reverses for descending order. An
			// empty list stays empty because Bytes ignores zero-length input.
			Extensions.Collections.QuickSort<byte> qs = new Extensions.Collections.QuickSort<byte>( this.Bytes );
			qs.Sort();
			this.Bytes = qs.Output;

			if( t == SortType.Descending ) this.Invert();
		}

		// 値を反転させます。
		public void Invert()
		{
			byte tmp;
			// Swaps mirrored pairs up to the midpoint, so the middle element of an odd-length list
			// stays where it is.
			for( int i = 0; i < this.Count / 2; i++ ) {
				tmp = this[this.Count -1 -i];
				this[this.Count - 1 - i] = this[i];
				this[i] = tmp;
			}
		}

		public bool Contains( byte data ){
			return base.Contains( data );
		}
	}
}
