/*
 * Keeps strings in a list and converts them to and from a single text joined by a changeable
 * delimiter, which is a space by default.
 */
using System;
using System.Collections.Generic;

namespace Extensions.Collections
{
	// デリミタで区切られた文字列のリストです。
	public class StringList : List<string>
	{
		// デリミタ情報
		string delimiter = " ";

		// デリミタにアクセスするプロパティです。
		public string Delimiter {
			get { return delimiter; }
			set { delimiter = value; }
		}

		// デリミタ付の文字列プロパティです。空の要素は取り除きます。
		public string CommaText {
			get {
				return string.Join( delimiter, this.ToArray() );
			}

			set {
				base.Clear();
				// Empty pieces are dropped, so "a,,b" with delimiter "," yields two items, not
				// three.
				this.AddRange( value.Split( new string[] { delimiter }, StringSplitOptions.RemoveEmptyEntries ) );
			}
		}
	}
}
