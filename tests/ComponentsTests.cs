/*
 * Drives the Windows Forms controls through small subclasses that call their protected handlers
 * directly. Drawing is checked by rendering into a white bitmap and testing for the solid red of
 * the test image. The list view tests show a real form and pump messages with
 * Application.DoEvents, so handles exist and focus changes take effect before each assertion.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Extensions.Components;
using Xunit;

namespace Extensions.Tests {
	public class ComponentsTests {
		class PictureBoxExTester : PictureBoxEx {
			/// <summary>
			/// Each loop pass sends one wheel event, and 120 is one notch.
			/// </summary>
			public void Wheel(int delta, int times) {
				for (int i = 0; i < times; i++) {
					OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta));
				}
			}
			// 描画結果の (x, y) が画像の色かどうか
			public bool Painted(int x, int y) {
				// The bitmap matches the control's size, so x and y must lie inside it, and only
				// an exact red pixel counts as painted.
				using (Bitmap bmp = new Bitmap(Width, Height))
				using (Graphics g = Graphics.FromImage(bmp)) {
					g.Clear(Color.White);
					OnPaint(new PaintEventArgs(g, ClientRectangle));
					return bmp.GetPixel(x, y).ToArgb() == Color.Red.ToArgb();
				}
			}
		}

		[Fact]
		public void PictureBoxExLoadsZoomsAndMovesTheImage() {
			string file = Path.GetTempFileName();
			try {
				using (Bitmap bmp = new Bitmap(20, 20)) {
					using (Graphics g = Graphics.FromImage(bmp)) {
						g.Clear(Color.Red);
					}
					bmp.Save(file, ImageFormat.Png);
				}
				PictureBoxExTester p = new PictureBoxExTester();
				p.Size = new Size(120, 120);
				// A missing file leaves Image null instead of throwing.
				p.ImageFile = file + ".missing";
				Assert.Null(p.Image);
				p.ImageFile = file;
				Assert.True(p.Painted(15, 15));

				// Ten notches down leave (7,7) painted but not (12,12), so the image has shrunk. A
				// hundred more notches clear even (3,3). One notch up paints (0,0) again.
				p.Wheel(-120, 10);
				Assert.True(p.Painted(7, 7));
				Assert.False(p.Painted(12, 12));
				p.Wheel(-120, 100);
				Assert.False(p.Painted(3, 3));
				p.Wheel(120, 1);
				Assert.True(p.Painted(0, 0));
				// After 200 notches up, (95,95) is painted but not (105,105), so the growth stops
				// short of the 120-pixel box.
				p.Wheel(120, 200);
				Assert.True(p.Painted(95, 95));
				Assert.False(p.Painted(105, 105));

				p.Mode = PictureBoxEx.Modes.Fix;
				// In Fix mode, fifty notches down leave the size unchanged.
				p.Wheel(-120, 50);
				Assert.True(p.Painted(95, 95));

				p.ImageFile = file;
				// After reloading, moving to (50,50) leaves (45,45) bare and paints (65,65), so
				// the image no longer starts at the corner.
				p.ResizeAndMove(new Point(50, 50));
				Assert.False(p.Painted(45, 45));
				Assert.True(p.Painted(65, 65));
				p.Image.Dispose();
			} finally {
				File.Delete(file);
			}
		}

		[Fact]
		public void ShortcutKeysClickButtons() {
			ShortcutKeyProvider provider = new ShortcutKeyProvider();
			Button button = new Button();
			ToolStripButton toolButton = new ToolStripButton();
			int clicks = 0, toolClicks = 0;
			button.Click += delegate { clicks++; };
			toolButton.Click += delegate { toolClicks++; };
			// A Button and a ToolStripButton are registered, so both control kinds respond to
			// their keys.
			provider.SetShortcutKeys(button, Keys.F5);
			provider.SetShortcutKeys(toolButton, Keys.Control | Keys.S);

			// The method returns true when a registered control was clicked; each click count must
			// be exactly one. An unregistered key such as F6 returns false.
			Assert.True(provider.PerformClickByKeys(Keys.F5));
			Assert.True(provider.PerformClickByKeys(Keys.Control | Keys.S));
			Assert.Equal(1, clicks);
			Assert.Equal(1, toolClicks);
			Assert.False(provider.PerformClickByKeys(Keys.F6));
		}

		[Fact]
		public void ShapeSetsItsOutline() {
			Shape shape = new Shape();
			shape.Size = new Size(200, 100);
			// The default outline covers (50,50) but neither the corner (2,2) nor (150,50), so it
			// does not fill the full 200-pixel width.
			Assert.True(shape.Region.IsVisible(50, 50));
			Assert.False(shape.Region.IsVisible(2, 2));
			Assert.False(shape.Region.IsVisible(150, 50));

			shape.ShapeType = Shape.Shapes.Square;
			Assert.True(shape.Region.IsVisible(2, 2));
			Assert.False(shape.Region.IsVisible(150, 50));

			// The oval reaches (150,50) yet leaves both top corners out. The Region is rebuilt on
			// every shape or size change, as the 100x200 check shows.
			shape.ShapeType = Shape.Shapes.Oval;
			Assert.True(shape.Region.IsVisible(150, 50));
			Assert.False(shape.Region.IsVisible(2, 2));
			Assert.False(shape.Region.IsVisible(198, 2));

			shape.Size = new Size(100, 200);
			Assert.True(shape.Region.IsVisible(50, 150));
		}

		class ListViewExTester : ListViewEx {
			public void SendKeyUp(Keys key) {
				OnKeyUp(new KeyEventArgs(key));
			}
			public void Send(int msg) {
				// Reading Handle forces the window to exist before the message is passed to
				// WndProc.
				Message m = Message.Create(Handle, msg, IntPtr.Zero, IntPtr.Zero);
				WndProc(ref m);
			}
		}

		// ListViewEx とボタンを持つフォームを表示する
		static ListViewExTester ShowListView(Form form, Button other) {
			// Label editing is on, the view holds two items, and a second button is placed below
			// to take focus away. Show plus DoEvents creates the handles the edits need.
			ListViewExTester lv = new ListViewExTester();
			lv.View = View.List;
			lv.LabelEdit = true;
			lv.Items.Add("apple");
			lv.Items.Add("pear");
			other.Top = 150;
			form.Controls.Add(lv);
			form.Controls.Add(other);
			form.Show();
			Application.DoEvents();
			return lv;
		}

		// ラベルを編集し、フォーカスを移して編集を終える
		static void EditLabel(Form form, ListViewItem item, string label, Control other) {
			// DoEvents lets the edit box appear and become ActiveControl before its text is set;
			// moving focus to the other control ends the edit.
			item.BeginEdit();
			Application.DoEvents();
			form.ActiveControl.Text = label;
			other.Focus();
			Application.DoEvents();
		}

		[Fact]
		public void ListViewExRefusesASameLabelUnlessAllowed() {
			using (Form form = new Form()) {
				Button other = new Button();
				ListViewExTester lv = ShowListView(form, other);
				// "apple" duplicates item 0, so it is refused; "plum" is accepted; once
				// AllowSameLabel is true, the duplicate goes through.
				EditLabel(form, lv.Items[1], "apple", other);
				Assert.Equal("pear", lv.Items[1].Text);
				EditLabel(form, lv.Items[1], "plum", other);
				Assert.Equal("plum", lv.Items[1].Text);
				lv.AllowSameLabel = true;
				EditLabel(form, lv.Items[1], "apple", other);
				Assert.Equal("apple", lv.Items[1].Text);
			}
		}

		[Fact]
		public void ListViewExGivesAnEmptyLabelItsOldTextBackOnLostFocus() {
			using (Form form = new Form()) {
				Button other = new Button();
				ListViewExTester lv = ShowListView(form, other);
				lv.Items[0].Selected = true;
				// The empty label stands right after the edit, and the old text returns only on
				// the next loss of focus.
				EditLabel(form, lv.Items[0], "", other);
				Assert.Equal("", lv.Items[0].Text);
				other.Focus();
				Application.DoEvents();
				Assert.Equal("apple", lv.Items[0].Text);
			}
		}

		[Fact]
		public void ListViewExEditsOnF2AndRaisesScroll() {
			using (Form form = new Form()) {
				ListViewExTester lv = ShowListView(form, new Button());
				int edits = 0;
				lv.BeforeLabelEdit += delegate { edits++; };
				lv.FocusedItem = lv.Items[0];
				// F2 on the focused item starts an edit and raises BeforeLabelEdit once; with
				// LabelEdit off, F2 does nothing.
				lv.SendKeyUp(Keys.F2);
				Assert.Equal(1, edits);
				lv.LabelEdit = false;
				lv.SendKeyUp(Keys.F2);
				Assert.Equal(1, edits);

				// The variable starts as Horizontal, so reading Vertical proves that message 277
				// raised Scroll.
				ListViewEx.ScrollDirections scrolled = ListViewEx.ScrollDirections.Horizontal;
				lv.Scroll += delegate(ListViewEx.ScrollDirections d) { scrolled = d; };
				lv.Send(277);
				Assert.Equal(ListViewEx.ScrollDirections.Vertical, scrolled);
			}
		}
	}
}
