/*
 * Builds a demo window holding a zoomable picture box, a list view with label editing, an oval
 * shape and a button, and sends each key release through a ShortcutKeyProvider so that F5 can
 * click the button. Main passes the first command-line argument as the image path, or null when
 * there is none.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Extensions.Components;

namespace Extensions.Example {
	/// <summary>
	/// Extensions のコントロールを並べたサンプル。
	/// 使い方: Example.exe [画像ファイル]
	/// </summary>
	public class ExampleForm : Form {
		private ShortcutKeyProvider shortcutKeyProvider = new ShortcutKeyProvider();

		public ExampleForm(string imageFile) {
			this.Text = "Extensions Example";
			this.ClientSize = new Size(600, 360);
			// Lets the form's OnKeyUp see keys even while a child control has focus, so F5 works
			// anywhere in the window.
			this.KeyPreview = true;

			// ホイールで拡大縮小、Ctrl+ドラッグで移動（ホイールを受けるためにフォーカスを渡す）
			PictureBoxEx pictureBox = new PictureBoxEx();
			pictureBox.Bounds = new Rectangle(10, 10, 300, 300);
			pictureBox.BorderStyle = BorderStyle.FixedSingle;
			pictureBox.MouseEnter += delegate { pictureBox.Focus(); };
			if (imageFile != null) {
				pictureBox.ImageFile = imageFile;
			}

			// F2でラベルを編集、同じラベルは許さない
			ListViewEx listView = new ListViewEx();
			listView.Bounds = new Rectangle(320, 10, 270, 150);
			listView.View = View.List;
			listView.LabelEdit = true;
			listView.AllowSameLabel = false;
			listView.Items.Add("apple");
			listView.Items.Add("orange");
			listView.Items.Add("pear");

			Shape shape = new Shape();
			shape.Bounds = new Rectangle(320, 170, 270, 100);
			shape.ShapeType = Shape.Shapes.Oval;
			shape.BackColor = Color.SteelBlue;

			// F5でクリック
			Button button = new Button();
			button.Bounds = new Rectangle(320, 280, 120, 30);
			button.Text = "Click (F5)";
			// The closure keeps this counter across clicks, so after two clicks the title ends
			// "clicked 2".
			int clicks = 0;
			button.Click += delegate {
				clicks++;
				this.Text = "Extensions Example: clicked " + clicks;
			};
			shortcutKeyProvider.SetShortcutKeys(button, Keys.F5);

			this.Controls.AddRange(new Control[] { pictureBox, listView, shape, button });
		}

		protected override void OnKeyUp(KeyEventArgs e) {
			// KeyData carries the modifier flags as well as the key, so Shift+F5 is a different
			// value from F5.
			shortcutKeyProvider.PerformClickByKeys(e.KeyData);
			base.OnKeyUp(e);
		}

		[STAThread]
		static void Main(string[] args) {
			// With no arguments this passes null, and the constructor then leaves ImageFile unset.
			Application.Run(new ExampleForm(args.Length > 0 ? args[0] : null));
		}
	}
}
