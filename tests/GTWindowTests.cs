using System.Drawing;
using System.Windows.Forms;
using JalvaTix;
using Xunit;

public class GTWindowTests {
	/// <summary>
	/// Seen from z = 6 with a 45 degree view, the apex (0,1,0) lands about 96 pixels above the
	/// centre of the 640x480 client area and the base ends about 97 pixels left and right of it.
	/// </summary>
	[Fact]
	public void ShowsAWhiteTriangleOnDarkSlateBlue() {
		// OnPaint invalidates at once, so DoEvents never runs dry; a message loop as in
		// Program.Main runs instead, and a timer reads the screen after a second and closes it.
		int white = Color.White.ToArgb();
		int blue = Color.DarkSlateBlue.ToArgb();
		Size clientSize = Size.Empty;
		Bitmap screen = null;
		using( GTWindow window = new GTWindow() )
		using( Timer timer = new Timer() ) {
			timer.Interval = 1000;
			timer.Tick += delegate {
				timer.Stop();
				Rectangle client = window.RectangleToScreen( window.ClientRectangle );
				clientSize = client.Size;
				screen = new Bitmap( client.Width, client.Height );
				using( Graphics g = Graphics.FromImage( screen ) ) {
					g.CopyFromScreen( client.Location, Point.Empty, client.Size );
				}
				window.Close();
			};
			timer.Start();
			Application.Run( window );
		}
		using( screen ) {
			Assert.Equal( new Size( 640, 480 ), clientSize );
			Assert.Equal( white, screen.GetPixel( 320, 200 ).ToArgb() );
			Assert.Equal( white, screen.GetPixel( 250, 236 ).ToArgb() );
			Assert.Equal( blue, screen.GetPixel( 5, 5 ).ToArgb() );
			Assert.Equal( blue, screen.GetPixel( 320, 120 ).ToArgb() );
			Assert.Equal( blue, screen.GetPixel( 320, 260 ).ToArgb() );
			Assert.Equal( blue, screen.GetPixel( 200, 236 ).ToArgb() );
		}
	}
}
