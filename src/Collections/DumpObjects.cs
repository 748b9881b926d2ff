/*
 * Builds plain-text listings of an object's public members by reflection; Dump joins the method
 * listing and then the property listing into one string. Each member gets its own line, and each
 * property line also shows that property's current value on the given instance.
 */
using System;
using System.Reflection;
using System.Text;

namespace Extensions.Collections {
	/// <summary>
	/// メソッドやプロパティなどのオブジェクトを列挙するクラス
	/// </summary>
	public class DumpObjects {


		/// <summary>
		/// メソッド名とプロパティ名を列挙する
		/// </summary>
		/// <param name="o">対象となるオブジェクト</param>
		/// <returns>メソッド・プロパティ列挙文字列</returns>
		public static string Dump(object o) {
			return DumpMethods(o) + DumpProperties(o);
		}

		/// <summary>
		/// クラスのメソッドを文字列で返します
		/// </summary>
		/// <param name="o">対象となるオブジェクト</param>
		/// <returns>メソッド一覧</returns>
		public static string DumpMethods(object o) {
			StringBuilder sb = new StringBuilder();
			// Takes the runtime type, so a derived instance lists its own members too; a null
			// argument throws here.
			Type target = o.GetType();
			// Public methods include inherited ones and property accessors such as get_X, and each
			// overload appears as its own line.
			MethodInfo[] info = target.GetMethods();
			foreach (MethodInfo method in info) {
				sb.AppendLine(method.Name);
			}
			return sb.ToString();
		}

		/// <summary>
		/// クラスのプロパティを文字列で返します
		/// </summary>
		/// <param name="o">対象となるオブジェクト</param>
		/// <returns>プロパティ一覧</returns>
		public static string DumpProperties(object o) {
			StringBuilder sb = new StringBuilder();
			Type target = o.GetType();
			PropertyInfo[] info = target.GetProperties();
			foreach (PropertyInfo property in info) {
				// Indexers need arguments, so they are skipped; reading them with null arguments
				// would fail.
				if (property.GetIndexParameters().Length == 0)
					sb.AppendLine(property.Name + "=" + property.GetValue(o, null));
			}
			return sb.ToString();
		}

	}
}
