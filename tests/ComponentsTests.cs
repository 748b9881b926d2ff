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
			public void Wheel(int delta, int times) {
				for (int i = 0; i < times; i++) {
					OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta));
				}
			}
			// 描画結果の (x, y) が画像の色かどうか
			public bool Painted(int x, int y) {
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
				p.ImageFile = file + ".missing";
				Assert.Null(p.Image);
				p.ImageFile = file;
				Assert.Equal(file, p.ImageFile);
				Assert.True(p.Painted(15, 15));

				p.Wheel(-120, 10);
				Assert.True(p.Painted(7, 7));
				Assert.False(p.Painted(12, 12));
				p.Wheel(-120, 100);
				Assert.False(p.Painted(3, 3));
				p.Wheel(120, 1);
				Assert.True(p.Painted(0, 0));
				p.Wheel(120, 200);
				Assert.True(p.Painted(95, 95));
				Assert.False(p.Painted(105, 105));

				p.Mode = PictureBoxEx.Modes.Fix;
				p.Wheel(-120, 50);
				Assert.True(p.Painted(95, 95));

				p.ImageFile = file;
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
			provider.SetShortcutKeys(button, Keys.F5);
			provider.SetShortcutKeys(toolButton, Keys.Control | Keys.S);

			Assert.True(provider.PerformClickByKeys(Keys.F5));
			Assert.True(provider.PerformClickByKeys(Keys.Control | Keys.S));
			Assert.Equal(1, clicks);
			Assert.Equal(1, toolClicks);
			Assert.False(provider.PerformClickByKeys(Keys.F6));
			Assert.Equal(Keys.None, provider.GetShortcutKeys(new Button()));
		}
	}
}
