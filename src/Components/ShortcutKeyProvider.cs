/*
 * Lets the Windows Forms designer attach a ShortcutKeys value to each Button and ToolStripButton,
 * and clicks the matching control from code later. The designer uses CanExtend to pick those
 * controls and the Get/Set pair to read and store values in a dictionary keyed by control. At run
 * time the form passes its key data to PerformClickByKeys, which clicks a control registered with
 * exactly those keys.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace Extensions.Components {
	/// <summary>
	/// shortcutKeys にコントロールとショートカットキーのペアを持つ
	/// ShortcutKeys プロパティを Button と ToolStripButton に対して提供する
	/// コンポーネント。
	/// ShortcutKeys プロパティの値とOnKeyUp()の引数を比較し、
	/// OnKeyUp()メソッド内でPerformClickByKeys()メソッドを呼び出すことで
	/// 任意のキーコードに対しコントロールのクリックイベントを実行できる。
	/// </summary>
	[ProvideProperty("ShortcutKeys", typeof(MarshalByRefObject))]
	[Category("Extensions")]
	public class ShortcutKeyProvider : Component, IExtenderProvider {
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Keyed by MarshalByRefObject, a common base of Button and ToolStripButton, which the
		/// ProvideProperty attribute also names.
		/// </summary>
		Dictionary<MarshalByRefObject, Keys> shortcutKeys = new Dictionary<MarshalByRefObject, Keys>();

		#region コンストラクタ
		public ShortcutKeyProvider() : base() {
			InitializeComponent();
		}
		public ShortcutKeyProvider(System.ComponentModel.IContainer container) : base() {
			container.Add(this);
			InitializeComponent();
		}
		#endregion コンストラクタ

		#region IExtenderProvider のメンバ

		bool IExtenderProvider.CanExtend(object extendee) {
			if (extendee is Button || extendee is ToolStripButton) {
				return true;
			} else {
				return false;
			}
		}
		#endregion IExtenderProvider のメンバ

		/// <summary>
		/// Controls that were never set report Keys.None, the same as the DefaultValue, so the
		/// designer leaves them out of generated code.
		/// </summary>
		[DefaultValue(typeof(Keys), "None")]
		public Keys GetShortcutKeys(MarshalByRefObject ctrl) {
			if (shortcutKeys.ContainsKey(ctrl)) {
				return shortcutKeys[ctrl];
			} else {
				return Keys.None;
			}
		}

		/// <param name="ctrl">ショートカットキーを設定するコントロール</param>
		/// <param name="value">値</param>
		public void SetShortcutKeys(MarshalByRefObject ctrl, Keys value) {
			if (shortcutKeys.ContainsKey(ctrl)) {
				shortcutKeys[ctrl] = value;
			} else {
				shortcutKeys.Add(ctrl, value);
			}
		}

		/// <summary>
		/// 特定のキーコードに対して制御対象のボタンコントロールを実行する。
		/// フォームのKeyUpイベントハンドラ内で使用すること。
		/// 普通はショートカットキーが割り当てられたコントロールに対して使われる。
		/// </summary>
		/// <param name="keyData">実行するEventArgs.KeyDataを指定する。</param>
		/// <returns>登録されているコントロールがクリックされた時にtrue、そうでない時にfalseを返す</returns>
		public bool PerformClickByKeys(Keys keyData) {
			// keyData must match the stored value exactly, modifiers included, so Keys.Control |
			// Keys.S does not match Keys.S. At most one control is clicked per call, even when
			// several share the keys.
			if (!shortcutKeys.ContainsValue(keyData)) {
				return false;
			}

			foreach (KeyValuePair<MarshalByRefObject, Keys> pair in shortcutKeys) {
				if (pair.Value == keyData) {
					if (pair.Key is Button) {
						((Button)pair.Key).PerformClick();
						return true;
					}
					if (pair.Key is ToolStripButton) {
						((ToolStripButton)pair.Key).PerformClick();
						return true;
					}
				}
			}
			return false;
		}

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード 

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
		}
		#endregion コンポーネント デザイナで生成されたコード 
	}
}
