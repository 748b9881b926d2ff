using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Extensions.Components {
	public class Shape : Panel {

		public enum Shapes {
			Circle,
			Square,
			Oval
		}

		private System.ComponentModel.IContainer components = null;

		public Shape() {
			InitializeComponent();
		}

		#region コンポの破棄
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
		#endregion コンポの破棄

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
