/*
 * Tests the FormString text popup on the test thread, both opened through Form1's button and built
 * directly. NewPopup fills in the fields StringUpdate reads; each test changes some of them, calls
 * StringUpdate and Show, and then checks size, location, region, label, background image or timer.
 * Reflection reaches the private timer1 field and the protected mouse handlers, so both of those
 * names must match FormString's members. Region bounds are measured against the background image,
 * so those checks need the bitmap path. The last test calls QuickCalculateGraphicsPath.Calculate
 * on a small bitmap with no form at all.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using window;
using Xunit;

public class FormStringTests {
	/// <summary>
	/// The color that the corner pixel of the popup bitmap is expected to have and that Calculate
	/// leaves out of the path; every pixel of another color counts as inside.
	/// </summary>
	static readonly Color MaskColor = Color.FromArgb( 79, 80, 81 );

	/// <summary>
	/// A popup with what StringUpdate reads set, as Form1 sets it: bitmap path with a traced
	/// region, topmost, layout 0 at 100,100 in 640x480, and no timer.
	/// </summary>
	static FormString NewPopup( string text ) {
		FormString popup = new FormString();
		popup.showPoint = new Point( 100, 100 );
		popup.showSize = new Size( 640, 480 );
		popup.text = text;
		popup.font = new Font( "MS UI Gothic", 24, FontStyle.Bold );
		popup.foreColor = Color.Green;
		popup.backColor = Color.Black;
		// The magnification multiplies the font on every StringUpdate, so 1 keeps it at 24.
		popup.magnifications = 1;
		popup.borderColor1 = Color.Black;
		popup.borderColor2 = Color.Black;
		popup.borderColor3 = Color.White;
		popup.enableBorder = true;
		popup.region = true;
		// 255 is large enough that "abc" and "abcdef" stay uncut unless a test lowers it.
		popup.maxStringCount = 255;
		popup.topMost = true;
		return popup;
	}

	static Timer Timer( FormString popup ) {
		// If timer1 is renamed, GetField returns null and this throws NullReferenceException
		// instead of failing an assertion.
		return (Timer)typeof( FormString ).GetField( "timer1", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( popup );
	}

	static void Raise( FormString popup, string handler, MouseButtons button, int x, int y ) {
		// The handler is looked up on Control, and Invoke dispatches virtually, so FormString's
		// override runs; x and y are client coordinates.
		typeof( Control ).GetMethod( handler, BindingFlags.NonPublic | BindingFlags.Instance )
			.Invoke( popup, new object[] { new MouseEventArgs( button, 1, x, y, 0 ) } );
	}

	static RectangleF RegionBounds( FormString popup ) {
		// Region.GetBounds needs a Graphics, and the bounds come back in client coordinates, so
		// adding Left and Top gives screen positions.
		using( Graphics g = Graphics.FromImage( popup.BackgroundImage ) ) {
			return popup.Region.GetBounds( g );
		}
	}

	[Fact]
	public void Form1ButtonShowsTheGlyphShapedPopup() {
		using( Form1 form = new Form1() ) {
			form.Show();
			Button button1 = form.Controls.OfType<Button>().Single();
			Assert.True( button1.Visible );
			button1.PerformClick();
			// The click opens the popup synchronously, so exactly one FormString is open by now.
			using( FormString popup = Application.OpenForms.OfType<FormString>().Single() ) {
				Ui.Pump( 100 );
				Assert.True( popup.Visible );
				Assert.Equal( "うんち！", popup.text );
				Assert.Equal( 48f, popup.font.Size );
				Assert.True( popup.font.Bold );
				Bitmap image = (Bitmap)popup.BackgroundImage;
				Assert.Equal( image.Size, popup.Size );
				RectangleF bounds = RegionBounds( popup );
				// Layout 0 puts the top left of the traced text, not of the form, at showPoint.
				Assert.Equal( new Point( 100, 100 ), new Point( popup.Left + (int)bounds.Left, popup.Top + (int)bounds.Top ) );
				// The region holds the green glyphs and leaves out the mask color around them.
				Point glyph = Enumerable.Range( 0, image.Width * image.Height )
					.Select( i => new Point( i % image.Width, i / image.Width ) )
					.First( p => image.GetPixel( p.X, p.Y ).ToArgb() == Color.Green.ToArgb() );
				Assert.True( popup.Region.IsVisible( glyph ) );
				Assert.Equal( MaskColor.ToArgb(), image.GetPixel( 0, 0 ).ToArgb() );
				Assert.False( popup.Region.IsVisible( 0, 0 ) );
				Assert.Equal( 0.5, popup.Opacity, 2 );
				Assert.True( Timer( popup ).Enabled );
				Assert.Equal( 100000, Timer( popup ).Interval );
			}
		}
	}

	[Fact]
	public void LabelPathWithoutBorderAndRegionElseBitmapPath() {
		using( FormString popup = NewPopup( "abc" ) ) {
			Label label = popup.Controls.OfType<Label>().Single();
			// The label path is taken only when both enableBorder and region are false.
			popup.enableBorder = false;
			popup.region = false;
			popup.StringUpdate();
			popup.Show();
			Assert.True( label.Visible );
			Assert.Equal( "abc", label.Text );
			Assert.Equal( label.Size, popup.Size );
			Assert.Null( popup.BackgroundImage );

			// Turning the border on with region still off is enough to switch to the bitmap path,
			// which hides the label.
			popup.enableBorder = true;
			popup.Hide();
			popup.StringUpdate();
			Assert.False( label.Visible );
			Assert.Equal( popup.BackgroundImage.Size, popup.Size );
		}
	}

	[Fact]
	public void OutlineStrokesWidenTheTracedRegion() {
		using( FormString popup = NewPopup( "abc" ) ) {
			popup.StringUpdate();
			RectangleF glyphs = RegionBounds( popup );
			Image glyphImage = popup.BackgroundImage;
			// Widening any outline stroke should grow the traced region past the plain glyphs on
			// all four sides.
			popup.borderWidth1 = 2;
			popup.borderWidth2 = 4;
			popup.borderWidth3 = 6;
			popup.StringUpdate();
			RectangleF outlined = RegionBounds( popup );
			// The replaced bitmap is released, so reusing one popup does not pile up bitmaps.
			Assert.Throws<ArgumentException>( () => glyphImage.Width );
			Assert.True( outlined.Left < glyphs.Left && outlined.Right > glyphs.Right );
			Assert.True( outlined.Top < glyphs.Top && outlined.Bottom > glyphs.Bottom );
		}
	}

	[Fact]
	public void LayoutAnchorsTheTextInsideTheShowRectangle() {
		using( FormString popup = NewPopup( "abc" ) ) {
			popup.layout = 0;
			popup.StringUpdate();
			RectangleF bounds = RegionBounds( popup );
			Assert.Equal( new Point( 100, 100 ), new Point( popup.Left + (int)bounds.Left, popup.Top + (int)bounds.Top ) );

			// Layout 4 centres the form on the show rectangle, whose centre is (420, 340).
			popup.layout = 4;
			popup.StringUpdate();
			Assert.Equal( new Point( 100 + 320 - popup.Width / 2, 100 + 240 - popup.Height / 2 ), popup.Location );

			// Layout 8 puts the bottom right of the traced text at the show rectangle's bottom
			// right, 100 + 640 and 100 + 480.
			popup.layout = 8;
			popup.StringUpdate();
			bounds = RegionBounds( popup );
			Assert.Equal( new Point( 740, 580 ), new Point( popup.Left + (int)bounds.Width + (int)bounds.Left, popup.Top + (int)bounds.Height + (int)bounds.Top ) );
		}
	}

	[Fact]
	public void MaxStringCountCutsLongTextAndMarksIt() {
		using( FormString popup = NewPopup( "abcdef" ) ) {
			Label label = popup.Controls.OfType<Label>().Single();
			popup.enableBorder = false;
			popup.region = false;
			popup.maxStringCount = 3;
			popup.StringUpdate();
			// The text is cut to maxStringCount characters and then marked.
			Assert.Equal( "abc★切捨", label.Text );

			// Text exactly at the limit is left unmarked, so cutting only happens when the text is
			// longer.
			popup.text = "abc";
			popup.StringUpdate();
			Assert.Equal( "abc", label.Text );
		}
	}

	[Fact]
	public void MagnificationCompoundsOnEveryUpdate() {
		using( FormString popup = NewPopup( "abc" ) ) {
			popup.font = new Font( "MS UI Gothic", 10 );
			popup.magnifications = 2;
			popup.StringUpdate();
			// The stored font is replaced, so the next update doubles again: 10, then 20, then 40.
			Assert.Equal( 20f, popup.font.Size );
			popup.StringUpdate();
			Assert.Equal( 40f, popup.font.Size );
		}
	}

	[Fact]
	public void TimeLimitHidesAndRecovers() {
		using( FormString popup = NewPopup( "abc" ) ) {
			popup.timeLimit = 200;
			popup.StringUpdate();
			popup.Show();
			Image shown = popup.BackgroundImage;
			Assert.True( Timer( popup ).Enabled );
			// Waits up to 5 seconds for the 200 ms limit to hide the popup; afterwards it must be
			// shrunk, moved off-screen, stopped and have its bitmap disposed.
			Ui.PumpUntil( () => !popup.Visible, 5000 );
			Assert.False( popup.Visible );
			Assert.Equal( new Size( 10, 10 ), popup.Size );
			Assert.Equal( new Point( 9999, 9999 ), popup.Location );
			Assert.False( Timer( popup ).Enabled );
			Assert.Null( popup.BackgroundImage );
			Assert.Throws<ArgumentException>( () => shown.Width );
		}
	}

	[Fact]
	public void MouseEditsHidesAndDragsAndCloseOnlyHides() {
		using( FormString popup = NewPopup( "abc" ) ) {
			popup.StringUpdate();
			popup.Show();
			RichTextBox box = popup.Controls.OfType<RichTextBox>().Single();
			// A first right click opens the editor with a sizable border; a second one hides the
			// popup and the editor and removes the border again.
			Raise( popup, "OnMouseDown", MouseButtons.Right, 5, 5 );
			Assert.True( box.Visible );
			Assert.Equal( "abc", box.Text );
			Assert.Equal( FormBorderStyle.Sizable, popup.FormBorderStyle );
			Raise( popup, "OnMouseDown", MouseButtons.Right, 5, 5 );
			Assert.False( popup.Visible );
			Assert.False( box.Visible );
			Assert.Equal( FormBorderStyle.None, popup.FormBorderStyle );

			// The popup is hidden now, so it has to be updated and shown again before the drag.
			popup.StringUpdate();
			popup.Show();
			Point start = popup.Location;
			Raise( popup, "OnMouseDown", MouseButtons.Left, 30, 10 );
			Raise( popup, "OnMouseMove", MouseButtons.Left, 35, 12 );
			// A left press at (30, 10) followed by a move to (35, 12) moves the form by the same
			// (5, 2).
			Assert.Equal( new Point( start.X + 5, start.Y + 2 ), popup.Location );

			// With notClose set, Close only hides the form, which stays usable for another update
			// and show.
			popup.notClose = true;
			popup.Close();
			Assert.False( popup.Visible );
			Assert.False( popup.IsDisposed );
			popup.StringUpdate();
			popup.Show();
			Assert.True( popup.Visible );
		}
	}

	[Fact]
	public void CalculateTracesOneRectanglePerRunClosingOpenRunsAtTheEdge() {
		// Row 0 is green at x = 2..4; row 1 is green at x = 4..5, running up to the right edge.
		using( Bitmap bitmap = new Bitmap( 6, 2 ) ) {
			for( int x = 0; x < 6; x++ ) {
				bitmap.SetPixel( x, 0, x >= 2 && x <= 4 ? Color.Green : MaskColor );
				bitmap.SetPixel( x, 1, x >= 4 ? Color.Green : MaskColor );
			}
			using( GraphicsPath path = QuickCalculateGraphicsPath.Calculate( bitmap, MaskColor ) ) {
				// Each run gives one rectangle clockwise from (start, y) to (end + 1, y + 1), runs
				// in different rows are not merged, and the run that is still open at the edge is
				// closed at x = 6.
				Assert.Equal( new[] {
					new PointF( 2, 0 ), new PointF( 5, 0 ), new PointF( 5, 1 ), new PointF( 2, 1 ),
					new PointF( 4, 1 ), new PointF( 6, 1 ), new PointF( 6, 2 ), new PointF( 4, 2 ) }, path.PathPoints );
			}
		}
	}
}
