/*
 * Shows a BasicWindow, pumps its messages for 100 ms, and checks that it is visible with a 640x480
 * client area and the expected title.
 */
using System.Drawing;
using JalvaTix;
using Xunit;

public class BasicWindowTests {
	[Fact]
	public void OpensTitled640x480() {
		using( BasicWindow window = new BasicWindow() ) {
			window.Show();
			Ui.Pump( 100 );
			Assert.True( window.Visible );
			Assert.Equal( new Size( 640, 480 ), window.ClientSize );
			Assert.Equal( "JalvaTix - First Windows Application", window.Text );
		}
	}
}
