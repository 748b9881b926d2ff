/*
 * Clips a Panel to a circle, square or ellipse by rebuilding its Region whenever ShapeType is set
 * or the size changes.
 */
using System;
using System.Drawing;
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

		[Category("Design"), Description("コントロールの形を切り換えます。Circle, Square, Oval")]
		public Shapes ShapeType {
			get { return this.shapeType; }
			set {
				this.shapeType = value;
				SetRegion();
			}
		}
		private Shapes shapeType = Shapes.Circle;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// SetRegion runs in the constructor, so the default circle applies before any resize.
		/// </summary>
		public Shape() {
			InitializeComponent();
			SetRegion();
		}

		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);
			SetRegion();
		}

		/// <summary>
		/// ShapeType の形でコントロールの領域を設定する
		/// </summary>
		private void SetRegion() {
			// Circle and Square use the shorter side from the top-left corner, so a 100×60 panel
			// becomes a 60×60 shape, while Oval fills the full 100×60 bounds. Anything outside the
			// path is neither drawn nor hit-tested.
			int side = Math.Min(Width, Height);
			GraphicsPath path = new GraphicsPath();
			if (shapeType == Shapes.Circle) {
				path.AddEllipse(0, 0, side, side);
			} else if (shapeType == Shapes.Square) {
				path.AddRectangle(new Rectangle(0, 0, side, side));
			} else {
				path.AddEllipse(0, 0, Width, Height);
			}
			this.Region = new Region(path);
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
