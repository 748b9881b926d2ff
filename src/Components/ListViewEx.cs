/*
 * A ListView that raises a Scroll event when the window receives a horizontal or vertical scroll
 * message, starts label editing on F2, and guards label edits. Before an edit it remembers the
 * item's text. After the edit it cancels a label that another item already has, unless
 * AllowSameLabel is set. On losing focus, if the first selected item's text is empty, it gives
 * that item the remembered text or "No Name".
 */
using System;
using System.Windows.Forms;

namespace Extensions.Components
{
	// ListViewEx の概要の説明です。
	public class ListViewEx : ListView
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 使用されているリソースに対してクリーンアップを実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null) components.Dispose();

			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region スクロール検出用
		/// <summary>
		/// ListViewのスクロールバーの移動を処理するイベントデリゲート
		/// </summary>
		public delegate void ScrollEventHandler( ScrollDirections scrollDirection );

		/// <summary>
		/// ScrollEventHandlerデリゲートで用いられるスクロール方向です。
		/// </summary>
		public enum ScrollDirections
		{
			/// <summary>
			/// ListViewのスクロールバーが水平方向に移動しました
			/// </summary>
			Horizontal = 276,
			/// <summary>
			/// ListViewのスクロールバーが垂直方向に移動しました
			/// </summary>
			Vertical = 277
		}
			/// <summary>
			/// ListViewのスクロールバーが移動したときに発生します
			/// </summary>
			[System.ComponentModel.Category("Action"), System.ComponentModel.Description("スクロールバーが移動したときに発生します")]
				public event ScrollEventHandler Scroll;
		#endregion

		public ListViewEx(){
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();

			// Double buffering reduces flicker while the list repaints.
			this.SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
		}



		/// <summary>
		/// Label text captured in OnBeforeLabelEdit and used by OnLostFocus to restore an emptied
		/// label; until the first edit it stays empty.
		/// </summary>
		private string editText = string.Empty;
		// ItemLabelの多重化を許しません。
		private bool allowSameLabel = false;
		// ItemLabelの多重化へのアクセサです
		[System.ComponentModel.Category("Action"),System.ComponentModel.Description("Allow same item name")]
		public bool AllowSameLabel {
			get { return allowSameLabel; }
			set { allowSameLabel = value; }
		}

		// F2キーを入れてみる [_._]
		protected override void OnKeyUp( KeyEventArgs e )
		{
			// F2 on a focused item starts label editing only when LabelEdit is on, and that
			// keypress is never passed to base.OnKeyUp; other keys are.
			if( e.KeyCode == Keys.F2 && this.FocusedItem != null ){
				if( this.LabelEdit )
					this.FocusedItem.BeginEdit();
			} else {
				base.OnKeyUp( e );
			}
		}

		// スクロールを入れてみる [_._]
		protected override void WndProc( ref Message m )
		{
			// The enum values are the WM_HSCROLL and WM_VSCROLL message ids. Scroll fires before
			// the base handler runs, and every message still reaches base.WndProc.
			if( m.Msg == (int) ScrollDirections.Horizontal ){  // WM_HSCROLL
				if( Scroll != null )
					Scroll( ScrollDirections.Horizontal );
			} else if( m.Msg == (int) ScrollDirections.Vertical ){  // WM_VSCROLL
				if( Scroll != null )
					Scroll( ScrollDirections.Vertical );
			}
			base.WndProc( ref m );
		}


		// 編集前のラベルを覚えておきます
		protected override void OnBeforeLabelEdit( LabelEditEventArgs e )
		{
			editText = this.Items[e.Item].Text;
			base.OnBeforeLabelEdit( e );
		}

		// 多重化を許さないときは、他のItemと同じラベルを取り消します
		protected override void OnAfterLabelEdit( LabelEditEventArgs e )
		{
			// A null Label means no new text was committed, so nothing is checked. Otherwise a
			// case-sensitive match with any other item cancels the edit and keeps the old text.
			if( !allowSameLabel && e.Label != null ){
				foreach( ListViewItem item in this.Items ){
					if( item.Index != e.Item && item.Text == e.Label )
						e.CancelEdit = true;
				}
			}
			base.OnAfterLabelEdit( e );
		}

		protected override void OnLostFocus( EventArgs e )
		{
			if( this.SelectedIndices.Count != 0 ){
				if( this.Items[this.SelectedIndices[0]].Text == string.Empty ){
					if( editText == string.Empty ){
						this.Items[this.SelectedIndices[0]].Text = "No Name";
					} else {
						this.Items[this.SelectedIndices[0]].Text = editText;
					}
				}
			}
			base.OnLostFocus( e );
		}

	}
}
