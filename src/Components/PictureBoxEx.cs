/*
 * Draws the PictureBox image inside its own rectangle, which the user can zoom with the mouse
 * wheel and drag with Ctrl and the left button. The mouse handlers only update shared state: the
 * zoom percentage and its ratio, the drag start point, and prevCorner, where the last drag ended.
 * They then call ResizeAndMove, which derives imageRect from that state and repaints. Fix mode
 * turns off both drag and zoom.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.ComponentModel;

namespace Extensions.Components {

	public class PictureBoxEx : PictureBox {

		private Rectangle imageRect;
		private bool drawFlag = false;
		private float ratio = 1.0f;
		private int updownCount = 100;
		private Point ptStart = Point.Empty;
		private Point ptEnd = Point.Empty;
		private Point prevCorner = Point.Empty;
		private System.ComponentModel.IContainer components = null;

		public string ImageFile {
			get { return imageFile; }
			// Only an existing file is loaded, and loading resets zoom to 100% and the corner to
			// the origin. If FromFile throws, the catch leaves the earlier image and view as they
			// were.
			set {
				if (File.Exists(value)) {
					try {
						this.Image = System.Drawing.Image.FromFile(value);
						imageRect = new Rectangle(0, 0, this.Image.Width - 1, this.Image.Height - 1);
						ratio = 1.0f;
						prevCorner.X = 0;
						prevCorner.Y = 0;
						updownCount = 100;
						imageFile = value;
						ResizeAndMove(Point.Empty);
						this.Invalidate();
					} catch {
						;
					}
				}
			}
		}
		private string imageFile = string.Empty;

		public enum Modes {
			Move,
			Fix
		}

		[Category("Design"), Description("コントロールの編集モードを切り換えます。Fixでコントロールが動かなくなります")]
		public Modes Mode {
			get { return this.mode; }
			set { this.mode = value; }
		}
		private Modes mode = Modes.Move;

		public int GridSize {
			get { return gridSize; }
			set { gridSize = value; }
		}
		private int gridSize = 8;

		#region コンストラクタ

		public PictureBoxEx() : base() {
			InitializeComponent();
		}
		public PictureBoxEx(IContainer container) : base() {
			container.Add(this);
			InitializeComponent();
		}
		#endregion コンストラクタ

		#region イベント

		protected override void OnMouseDown(MouseEventArgs e) {
			if (mode == Modes.Fix) {
				base.OnMouseDown(e);
				return;
			}
			if (Image == null) {
				return;
			}
			
			if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Control) {
				if (false == drawFlag) {
					ptStart = e.Location;
					drawFlag = true;
					ptEnd = Point.Empty;
				} else {
					if (ptEnd != Point.Empty) {
						Point p = new Point();
						p.X = ptEnd.X - ptStart.X;
						p.Y = ptEnd.Y - ptStart.Y;
						ResizeAndMove(p);
					}
					ptEnd = e.Location;
					drawFlag = false;
				}
			}

			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			drawFlag = false;
			// Any button release ends the drag and stores the current corner as the base for the
			// next drag's offset.
			prevCorner.X = imageRect.Left;
			prevCorner.Y = imageRect.Top;

			base.OnMouseUp(e);
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			this.Cursor = Cursors.Default;
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			if (false == drawFlag) {
				base.OnMouseMove(e);
				return;
			}

			ptEnd = e.Location;
			
			// ptEnd - ptStart = div
			Point div = new Point();
			div.X = ptEnd.X - ptStart.X;
			div.Y = ptEnd.Y - ptStart.Y;
			if (Control.ModifierKeys == Keys.Control) {
				// Integer division truncates toward zero, so with GridSize 8 an offset of 19 snaps
				// to 16 and -19 to -16; a GridSize of 0 throws DivideByZeroException.
				div.X = (div.X / gridSize) * gridSize;
				div.Y = (div.Y / gridSize) * gridSize;
			}
			ResizeAndMove(div);
			base.OnMouseMove(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e) {
			if (mode == Modes.Fix) {
				return;
			}
			if (Image == null) {
				return;
			}
			if (e.Delta > 0) {
				// updownCount is a percentage kept between 5 and 500 in steps of 5. From 100, one
				// notch up gives 105 and a ratio of 1.05.
				updownCount += 5;
				if (updownCount > 500) {
					updownCount = 500;
				}
			} else {
				updownCount -= 5;
				if (updownCount < 5) {
					updownCount = 5;
				}
			}
			ratio = updownCount * 0.01f;
			ResizeAndMove(Point.Empty);
			base.OnMouseWheel(e);
		}

		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e) {
			base.OnPreviewKeyDown(e);
			if (e.KeyCode == Keys.ControlKey) {
				this.Cursor = Cursors.SizeNESW;
			}
		}

		protected override void OnKeyUp(KeyEventArgs e) {
			base.OnKeyUp(e);
			this.Cursor = Cursors.Default;
		}

		protected override void OnPaint(PaintEventArgs pe) {
			if (this.Image != null) {
				// base.OnPaint is not called, so the image is drawn only scaled into imageRect.
				pe.Graphics.DrawImage(this.Image, imageRect);
			}
		}

		#endregion イベント

		/// <summary>
		/// 対象画像、およびコンポーネント（自分自身）のサイズを変更する
		/// </summary>
		/// <param name="e">マウスによってドラッグされた画像の移動量</param>
		public void ResizeAndMove(Point e) {
			// Size always follows ratio: a 200-pixel-wide image at 1.05 rounds to 210. Image must
			// be non-null here.
			imageRect.Width = (int)Math.Round(this.Image.Width * ratio);
			imageRect.Height = (int)Math.Round(this.Image.Height * ratio);

			// An empty offset puts the image back at prevCorner; otherwise the offset is added, so
			// a drag of (16, -8) from (10, 10) draws at (26, 2).
			if (e != Point.Empty) {
				Point corner = new Point(
					prevCorner.X + e.X,
					prevCorner.Y + e.Y);
				imageRect.X = corner.X;
				imageRect.Y = corner.Y;
			} else {
				imageRect.X = prevCorner.X;
				imageRect.Y = prevCorner.Y;
			}
			this.Invalidate();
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
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // PictureBoxEx
            // 
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion コンポーネント デザイナで生成されたコード 
	}
}
