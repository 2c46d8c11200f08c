/*
 * Shows a message as a borderless window that does not take focus. StringUpdate truncates the text
 * and scales the font. It then either draws the text, with up to three outline strokes, into a
 * bitmap and traces its non-background pixels into a window region with
 * QuickCalculateGraphicsPath, or it falls back to an auto-sized label. Last, it applies topmost,
 * position, opacity and the hide timer. Every hide runs Recovery and parks the window at
 * 9999,9999, so one instance is reused by setting properties and calling StringUpdate again. A
 * right-click switches to a sizable window with an editable box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace window {
	/// <summary>
	/// FormString の概要の説明です。
	/// </summary>
	public class FormString:System.Windows.Forms.Form {
		/// <summary>
		/// True while the right-click editing mode is active; Recovery clears it, and a second
		/// right-click hides the window instead of entering the mode again.
		/// </summary>
		private bool					rightClicked	= false;
		/// <summary>
		/// Negated cursor offset captured on left-button down; MouseMove adds it so the grabbed
		/// point stays under the cursor while dragging.
		/// </summary>
		private System.Drawing.Point	mousePoint;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.Timer timer1;
		private System.Drawing.Point	_showPoint;
		private System.Drawing.Size		_showSize;
		private string					_text;
		private System.Drawing.Font		_font;
		private System.Drawing.Color	_foreColor;
		private System.Drawing.Color	_backColor;
		private int						_magnifications;
		private float					_borderWidth1;
		private float					_borderWidth2;
		private float					_borderWidth3;
		private System.Drawing.Color	_borderColor1;
		private System.Drawing.Color	_borderColor2;
		private System.Drawing.Color	_borderColor3;
		private bool					_enableBorder;
		private int						_type;
		private bool					_region;
		private bool					_topMost;
		private float					_opacity;
		private bool					_transparencyKey;
		private bool					_notClose	= false;
		private int						_timeLimit;
		private int						_layout;
		private int						_decoration;

		/// <summary>
		/// Total padding in pixels added to the measured text size, half on each side, leaving room
		/// inside the bitmap for outline strokes around the glyphs.
		/// </summary>
		private int						MARGIN					=   20;

		private int						_maxStringCount;
		private string					_soundFile;
		private int						_soundVolume;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormString() {
			//
			// Windows Form デザイナ サポートに必要です。
			//
			InitializeComponent();

			richTextBox1.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
		}

		public System.Drawing.Point	showPoint{
			get{
				return this._showPoint;
			}
			set{
				this._showPoint	=	value;
			}
		}
		public System.Drawing.Size	showSize{
			get{
				return this._showSize;
			}
			set{
				this._showSize	=	value;
			}
		}
		public string	text{
			get{
				return this._text;
			}
			set{
				this._text		=	value;
			}
		}
		public System.Drawing.Font	font{
			get{
				return this._font;
			}
			set{
				this._font		=	value;
			}
		}
		public System.Drawing.Color	foreColor{
			get{
				return this._foreColor;
			}
			set{
				this._foreColor	=	value;
			}
		}
		public System.Drawing.Color	backColor{
			get{
				return this._backColor;
			}
			set{
				this._backColor	=	value;
			}
		}
		/// <summary>
		/// Multiplier applied to the font size by every StringUpdate call.
		/// </summary>
		public int	magnifications{
			get{
				return this._magnifications;
			}
			set{
				this._magnifications	=	value;
			}
		}
		public float	borderWidth1{
			get{
				return this._borderWidth1;
			}
			set{
				this._borderWidth1	=	value;
			}
		}
		public float	borderWidth2{
			get{
				return this._borderWidth2;
			}
			set{
				this._borderWidth2	=	value;
			}
		}
		public float	borderWidth3{
			get{
				return this._borderWidth3;
			}
			set{
				this._borderWidth3	=	value;
			}
		}
		public System.Drawing.Color	borderColor1{
			get{
				return this._borderColor1;
			}
			set{
				this._borderColor1	=	value;
			}
		}
		public System.Drawing.Color	borderColor2{
			get{
				return this._borderColor2;
			}
			set{
				this._borderColor2	=	value;
			}
		}
		public System.Drawing.Color	borderColor3{
			get{
				return this._borderColor3;
			}
			set{
				this._borderColor3	=	value;
			}
		}
		public bool	enableBorder{
			get{
				return this._enableBorder;
			}
			set{
				this._enableBorder	=	value;
			}
		}
		/// <summary>
		/// Only the value 2 enables the opacity and transparency-key handling in LayeredReflect.
		/// </summary>
		public int	type{
			get{
				return this._type;
			}
			set{
				this._type	=	value;
			}
		}
		public bool	region{
			get{
				return this._region;
			}
			set{
				this._region	=	value;
			}
		}
		public bool	topMost{
			get{
				return this._topMost;
			}
			set{
				this._topMost	=	value;
			}
		}
		public float	opacity{
			get{
				return this._opacity;
			}
			set{
				this._opacity	=	value;
			}
		}
		public bool	transparencyKey{
			get{
				return this._transparencyKey;
			}
			set{
				this._transparencyKey	=	value;
			}
		}
		public bool	notClose{
			get{
				return this._notClose;
			}
			set{
				this._notClose	=	value;
			}
		}
		/// <summary>
		/// Hide delay in milliseconds; 0 leaves the timer off, so the window stays until hidden
		/// some other way.
		/// </summary>
		public int	timeLimit{
			get{
				return this._timeLimit;
			}
			set{
				this._timeLimit	=	value;
			}
		}
		/// <summary>
		/// Anchor inside the showPoint/showSize rectangle: 0 to 2 top row, 3 to 5 middle row, 6 and
		/// 7 bottom row (left, center, right), any other value bottom-right.
		/// </summary>
		public int	layout{
			get{
				return this._layout;
			}
			set{
				this._layout	=	value;
			}
		}
		/// <summary>
		/// 0 near, 1 center, 2 far horizontal alignment of the text lines.
		/// </summary>
		public int	decoration{
			get{
				return this._decoration;
			}
			set{
				this._decoration	=	value;
			}
		}
		/// <summary>
		/// Longest text shown before truncation; must not be negative, because string.Remove
		/// rejects a negative index.
		/// </summary>
		public int	maxStringCount{
			get{
				return this._maxStringCount;
			}
			set{
				this._maxStringCount	=	value;
			}
		}
		public string	soundFile{
			get{
				return this._soundFile;
			}
			set{
				this._soundFile	=	value;
			}
		}
		public int	soundVolume{
			get{
				return this._soundVolume;
			}
			set{
				this._soundVolume	=	value;
			}
		}
		/// <summary>
		/// Used only on the label path; values other than 1 and 2 leave the label's current
		/// alignment unchanged.
		/// </summary>
		private void DecorationTextReflect( int decoration ) {
			switch ( decoration ) {
				case 1:
					label1.TextAlign	=	ContentAlignment.TopCenter;
					break;
				case 2:
					label1.TextAlign	=	ContentAlignment.TopRight;
					break;
			}
			return;
		}
		/// <summary>
		/// The no-move, no-size and no-activate flags change only the Z order, so the window goes
		/// above non-topmost windows without taking focus; a false topMost changes nothing.
		/// </summary>
		private void TopMostReflect(){
			if( this.topMost ) Win32.User.SetWindowPos(this.Handle,Win32.User.HWND_TOPMOST ,0 ,0 ,0 ,0 ,Win32.User.SWP_NOMOVE|Win32.User.SWP_NOSIZE|Win32.User.SWP_NOACTIVATE);
			return;
		}
		/// <summary>
		/// Places the window so the traced text bounds line up with the chosen anchor. Centering
		/// and right or bottom alignment use the final window Size, so this must run after the size
		/// is set. The rectfGraphicsPath offsets remove the empty margin around the glyphs.
		/// Example, layout 4 with showPoint 100,100, showSize 640x480 and a 300x100 window: X =
		/// 100+320-150 = 270, Y = 100+240-50 = 290.
		/// </summary>
		private void LayoutReflect( Rectangle winRect, RectangleF rectfGraphicsPath ) {
			Rectangle	showRect	= ShowRectReflect();
			switch ( this.layout ) {
				case 0:
					// Example: path bounds starting at 12,9 give Location 88,91, so the first
					// drawn pixel lands exactly on showPoint 100,100.
					this.Location	=	new Point( showRect.Left - (int)rectfGraphicsPath.Left , showRect.Top - (int)rectfGraphicsPath.Top );
					break;
				case 1:
					showRect.X				= showRect.Left + showRect.Width / 2 - Size.Width / 2;
					this.Location			= new Point( showRect.Left , showRect.Top - (int)rectfGraphicsPath.Top);
					break;
				case 2:
					showRect.X				= showRect.Left + showRect.Width - Size.Width;
					// winRect.Width minus the path's right edge is the empty strip right of the
					// text; adding it pushes the text's right edge onto the anchor.
					this.Location			= new Point( showRect.Left + ( winRect.Width - (int)rectfGraphicsPath.Width - (int)rectfGraphicsPath.Left ), showRect.Top - (int)rectfGraphicsPath.Top );
					break;
				case 3:
					showRect.Y				=	showRect.Top + showRect.Height / 2 - Size.Height / 2;
					this.Location			=	new Point( showRect.Left - (int)rectfGraphicsPath.Left , showRect.Top );
					break;
				case 4:
					showRect.X				= showRect.Left + showRect.Width / 2 - Size.Width / 2;
					showRect.Y				= showRect.Top + showRect.Height / 2 - Size.Height / 2;
					 this.Location			= new Point( showRect.Left , showRect.Top);
					break;
				case 5:
					showRect.X				= showRect.Left + showRect.Width - Size.Width;
					showRect.Y				= showRect.Top + showRect.Height / 2 - Size.Height / 2;
					this.Location			= new Point( showRect.Left + ( winRect.Width - (int)rectfGraphicsPath.Width - (int)rectfGraphicsPath.Left ), showRect.Top);
					break;
				case 6:
					showRect.Y				= showRect.Top + showRect.Height - Size.Height;
					this.Location			= new Point( showRect.Left - (int)rectfGraphicsPath.Left , showRect.Top + ( winRect.Height - (int)rectfGraphicsPath.Height - (int)rectfGraphicsPath.Top ) );
					break;
				case 7:
					showRect.X				= showRect.Left + showRect.Width / 2 - Size.Width / 2;
					showRect.Y				= showRect.Top + showRect.Height - Size.Height;
					this.Location			= new Point( showRect.Left , showRect.Top + ( winRect.Height - (int)rectfGraphicsPath.Height - (int)rectfGraphicsPath.Top ));
					break;
				default:
					showRect.X				= showRect.Left + showRect.Width - Size.Width;
					showRect.Y				= showRect.Top + showRect.Height - Size.Height;
					this.Location			= new Point( showRect.Left + ( winRect.Width - (int)rectfGraphicsPath.Width - (int)rectfGraphicsPath.Left ), showRect.Top + ( winRect.Height - (int)rectfGraphicsPath.Height - (int)rectfGraphicsPath.Top ) );
					break;
			}
			return;
		}
		private Rectangle ShowRectReflect() {
			return new Rectangle( this.showPoint , this.showSize );
		}
		/// <summary>
		/// The timer fires once: its Tick hides the window, and the resulting Recovery disables it.
		/// Example: 100000 hides the window after 100 seconds.
		/// </summary>
		private void TimerReflect(){
			if( this.timeLimit != 0 ) {
				this.timer1.Interval = this.timeLimit;
				this.timer1.Enabled = true;
			}
		}
		/// <summary>
		/// With region on, every pixel painted in backColor also becomes see-through, on top of the
		/// region clipping.
		/// </summary>
		private void LayeredReflect(){
			if( this.type == 2 ) {
				this.Opacity = this.opacity;
				if( this.region ) this.TransparencyKey = this.backColor;
			}
		}

		/// <summary>
		/// Alignment only shifts lines within the measured width, so it is visible with multi-line
		/// text; unknown values fall back to Near.
		/// </summary>
		private StringFormat DecorationBorderingReflect(){
			StringFormat stringFormat = StringFormat.GenericDefault;
			switch ( this.decoration ) {
				case 0:
					stringFormat.Alignment		= StringAlignment.Near;
					break;
				case 1:
					stringFormat.Alignment		= StringAlignment.Center;
					break;
				case 2:
					stringFormat.Alignment		= StringAlignment.Far;
					break;
				default:
					stringFormat.Alignment		= StringAlignment.Near;
					break;
			}
			return stringFormat;
		}
		/// <summary>
		/// Builds the new font from the current one, so repeated StringUpdate calls compound. For
		/// example, 48 pt with magnification 2 becomes 96 and then 192. A magnification of 1 keeps
		/// the size, and the value must be positive because Font rejects a zero size.
		/// </summary>
		private void FontReflect(){
			this.font = new Font( this.font.Name , this.font.Size * this.magnifications , this.font.Style , this.font.Unit , this.font.GdiCharSet , this.font.GdiVerticalFont);
		}
		/// <summary>
		/// Text longer than the limit is cut to exactly maxStringCount characters, and a fixed
		/// marker suffix is appended. For example, 300 characters with a limit of 255 keeps the
		/// first 255. The text must not be null.
		/// </summary>
		private string MaxStringCountReflect(){
			return ( this.text.Length <= this.maxStringCount ) ? this.text : this.text.Remove( this.maxStringCount ) + "★切捨";
		}
		/// <summary>
		/// Returns the window to a blank 10x10 borderless state: it hides both controls, stops the
		/// timer and drops the region and image. It also clears the screen area with the same mask
		/// color that StringUpdate uses. It runs on every hide and before re-rendering from editing
		/// mode.
		/// </summary>
		private void Recovery(){
			label1.Visible					= false;
			rightClicked					= false;
			timer1.Enabled					= false;
			richTextBox1.Anchor				= AnchorStyles.Left | AnchorStyles.Top;
			richTextBox1.Visible			= false;
			richTextBox1.Size				= new Size( 0 , 54 );
			richTextBox1.Location			= new Point( 0 , 0 );
			label1.Size						= new Size( 0 , 12 );
			// Without clearing the old region, later size changes would stay clipped to the
			// previous text shape.
			this.Region						= null;
			FormBorderStyle					= FormBorderStyle.None;
			Graphics dc						= Graphics.FromHwnd( this.Handle );
			dc.Clear(Color.FromArgb(79,80,81));
			dc.Dispose();
			dc								= null;
			if( this.BackgroundImage != null ) this.BackgroundImage.Dispose();
			this.BackgroundImage			= null;
			Size							= new Size( 10 , 10 );
			return;
		}
		/// <summary>
		/// Rebuilds the whole window from the current properties; call it before Show and again
		/// after any property change.
		/// </summary>
		public void StringUpdate() {
			string				tempString = "";
			Rectangle			windowRect;
			GraphicsPath		windowGraphicsPath;
			Graphics			dc;
			StringFormat		stringFormat;
			SizeF				size;
			RectangleF			rect;
			SolidBrush			stringBrush;
			Color				maskColor;
			SolidBrush			maskBrush;
			Bitmap				bitmap;
			GraphicsPath		graphicsPath;
			SolidBrush			borderBrush1;
			SolidBrush			borderBrush2;
			SolidBrush			borderBrush3;
			Pen					borderPen1;
			Pen					borderPen2;
			Pen					borderPen3;

			// Editing mode leaves a sizable frame and a visible text box, which would distort the
			// new size and layout.
			if( rightClicked ) Recovery();
			// Stops a pending tick from the previous message hiding this one; TimerReflect
			// restarts it at the end.
			this.timer1.Enabled	=	false;

			tempString			= this.MaxStringCountReflect();
			this.FontReflect();
			windowRect				= new Rectangle();
			windowGraphicsPath		= new GraphicsPath();
			if( enableBorder || region ) {
				dc					= Graphics.FromHwnd( IntPtr.Zero );
				dc.SmoothingMode	= SmoothingMode.None;
				dc.InterpolationMode= InterpolationMode.Default;
				stringFormat		= DecorationBorderingReflect();
				// Lines wider than 2048 pixels wrap, which bounds the bitmap width.
				size				= dc.MeasureString( tempString , this.font , 2048 , stringFormat );
				// Example: text measured at 200x60 gives a 220x80 bitmap, with the text starting
				// at 10,10.
				rect				= new RectangleF( new PointF( MARGIN / 2 , MARGIN / 2 ) , size );
				windowRect			= new Rectangle( 0 , 0, (int)size.Width + MARGIN , (int)size.Height + MARGIN );
				stringBrush			= new SolidBrush( this.foreColor );
				// Every pixel not exactly this color counts as text, so text or border colors
				// equal to it vanish from the region.
				maskColor			= System.Drawing.Color.FromArgb(79,80,81);
				maskBrush			= new SolidBrush( maskColor );
				bitmap				= new Bitmap( (int)size.Width + MARGIN , (int)size.Height + MARGIN );
				dc.Dispose();
				dc					= Graphics.FromImage( bitmap );
				dc.SmoothingMode	= SmoothingMode.None;
				dc.InterpolationMode= InterpolationMode.Default;
				dc.FillRectangle( maskBrush , windowRect );
				dc.DrawString( tempString , font , stringBrush , rect , stringFormat );
				// The first trace covers the glyphs only; it is the shape the outline pens stroke.
				graphicsPath		= QuickCalculateGraphicsPath.Calculate(bitmap,maskColor);
				if( enableBorder ) {
					borderBrush1	= new SolidBrush( this.borderColor1 );
					borderBrush2	= new SolidBrush( this.borderColor2 );
					borderBrush3	= new SolidBrush( this.borderColor3 );
					borderPen1		= new Pen( borderBrush1 , borderWidth1 ); 
					borderPen2		= new Pen( borderBrush2 , borderWidth2 );
					borderPen3		= new Pen( borderBrush3 , borderWidth3 );
					// The bitmap is wiped again so the strokes go onto a clean background, and the
					// text is then redrawn on top of them.
					dc.FillRectangle( maskBrush , windowRect );
					// Strokes are drawn widest first and each is skipped unless it is wider than
					// the narrower ones, so every visible ring shows. For example, widths 2, 4 and
					// 6 draw pen 3, then pen 2, then pen 1. A width of 0 skips that stroke.
					if( borderWidth3 != 0 && borderWidth2 < borderWidth3 && borderWidth1 < borderWidth3 )
						dc.DrawPath( borderPen3 , graphicsPath );
					if( borderWidth2 != 0 && borderWidth1 < borderWidth2 )
						dc.DrawPath( borderPen2 , graphicsPath );
					if( borderWidth1 != 0 )
						dc.DrawPath( borderPen1 , graphicsPath );
					dc.DrawString( tempString , font , stringBrush , rect , stringFormat );
					borderPen1.Dispose();
					borderPen2.Dispose();
					borderPen3.Dispose();
					borderBrush1.Dispose();
					borderBrush2.Dispose();
					borderBrush3.Dispose();
				}
				dc.Dispose();
				stringBrush.Dispose();
				maskBrush.Dispose();
				stringFormat.Dispose();
				// The second trace includes the strokes, so the region and the layout bounds cover
				// the text plus its outline.
				windowGraphicsPath	= QuickCalculateGraphicsPath.Calculate(bitmap,maskColor);
				// Reshaping happens off-screen; LayoutReflect sets the real location afterwards.
				this.Location		= new Point( 9999 , 9999);
				windowRect			= new Rectangle( 0 , 0, bitmap.Width , bitmap.Height );
				if( this.BackgroundImage != null ) this.BackgroundImage.Dispose();
				this.BackgroundImage= bitmap;
				// An empty Region constructor gives an infinite region, so without region mode the
				// whole bitmap rectangle is shown.
				if( this.region ) {
					this.Region		= new Region( windowGraphicsPath );
				} else {
					this.Region		= new Region();
				}
				this.Width			= bitmap.Width;
				this.Height			= bitmap.Height;
				this.BackColor		= this.backColor;
			} else {
				// On this path windowRect and windowGraphicsPath stay empty, and the window takes
				// the auto-sized label's size.
				label1.Text				= tempString;
				this.DecorationTextReflect(this.decoration);
				label1.AutoSize			= true;
				label1.Font				= this.font;
				label1.ForeColor		= this.foreColor;
				label1.Visible			= true;
				Size					= new Size( label1.Size.Width , label1.Size.Height );
				label1.BackColor		= this.backColor;
			}
			// Size is final here, which LayoutReflect needs; opacity and the timer are applied
			// last.
			TopMostReflect();
			LayoutReflect( windowRect , windowGraphicsPath.GetBounds() );
			LayeredReflect();
			TimerReflect();
			return;
		}
		/// <summary>
		/// Show does not activate the window, so the floating text never takes focus from the
		/// active application.
		/// </summary>
		protected override bool ShowWithoutActivation {
			get {return true;}
		}
		/// <summary>
		/// Parks the window off-screen whenever it is hidden, so it never reappears at a stale
		/// position.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e) {
			if( !this.Visible) this.Location = new Point( 9999 , 9999);
			base.OnVisibleChanged(e);
		}
		private void timer1_Tick( object sender, EventArgs e ) {
			this.Visible = false;
		}

		/// <summary>
		/// With notClose set, a user's close only hides the window, keeping the instance reusable;
		/// other closes go through. The hide still triggers Recovery.
		/// </summary>
		private void FormString_FormClosing( object sender, FormClosingEventArgs e ) {
			e.Cancel = this.notClose && e.CloseReason == CloseReason.UserClosing;
			this.Visible = false;
		

		}

		private void FormString_MouseDown( object sender, MouseEventArgs e ) {
			if(e.Button == MouseButtons.Left){
				this.mousePoint= new Point(-e.X, -e.Y);
			}
			if (e.Button == MouseButtons.Right){
				if(!this.rightClicked){
					this.rightClicked = true;
					if(this.timer1.Enabled)this.timer1.Enabled = false;
					this.richTextBox1.Text = this.text;
					// The full text is measured with the box's font, so the widened window fits
					// the longest line.
					Graphics dc = Graphics.FromHwnd( IntPtr.Zero );
					SizeF size = dc.MeasureString( this.text , this.richTextBox1.Font );
					dc.Dispose();
					dc = null;
					// Height is the box font's line height times the line count, plus 17 pixels.
					this.richTextBox1.Height = this.richTextBox1.Font.Height * this.richTextBox1.Lines.Length + 17;
					this.richTextBox1.SelectAll();
					this.richTextBox1.Visible = true;
					int	 tempWidth	= this.Width;
					int	 tempHeight	= this.Height;
					int	 tempLeft	= this.Location.X;
					this.Location = new Point( 9999 , this.Location.Y );
					// Opacity, the transparency key and the region are dropped so the editing box
					// is fully visible and clickable.
					if( this.Opacity != 1 ) this.Opacity = 1;
					if( this.TransparencyKey != Color.Empty ) this.TransparencyKey = Color.Empty;
					if( this.Region != null ) this.Region = null;
					this.Width = 200;
					this.FormBorderStyle = FormBorderStyle.Sizable;
					// Switching to a sizable frame keeps the client width at 200, so gap is the
					// frame's horizontal thickness. Half of it is shifted left and up so the
					// client area stays near where the text was.
					int gap = this.Width - 200;
					this.Location = new Point( tempLeft - gap / 2 , this.Location.Y - gap / 2);
					// Example: an old 300x100 window with gap 16 becomes 316 wide and 116 plus the
					// box height tall, and the box sits at 0,100.
					this.Height = tempHeight + gap + this.richTextBox1.Height;
					if( tempWidth < size.Width ) this.Width = (int)size.Width + gap;
					else this.Width = tempWidth + gap;
					this.richTextBox1.Location = new Point( 0 , tempHeight );
					this.richTextBox1.Width = this.Width-gap;
					// Anchoring on all sides lets the box follow user resizing; Recovery restores
					// the Left and Top anchoring.
					this.richTextBox1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
					this.richTextBox1.Focus();
					this.richTextBox1.ScrollBars = RichTextBoxScrollBars.Both;
				}else{
					this.Visible = false;
				}
			}
		}
		private void FormString_MouseMove( object sender, MouseEventArgs e ) {
			if((e.Button & MouseButtons.Left) == MouseButtons.Left){
				// Example: a press at 30,10 followed by a move to 35,12 shifts the window by 5,2.
				this.SetDesktopLocation(this.Left+this.mousePoint.X+e.X,this.Top+this.mousePoint.Y+e.Y);
			}
		}
		/// <summary>
		/// Every route that hides the window ends in Recovery, so StringUpdate must run again
		/// before the next Show.
		/// </summary>
		private void FormString_VisibleChanged( object sender, EventArgs e ) {
			if(!this.Visible) this.Recovery();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.timer1 = new System.Windows.Forms.Timer( this.components );
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 0, 0 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 0, 12 );
			this.label1.TabIndex = 0;
			this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler( this.FormString_MouseMove );
			this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler( this.FormString_MouseDown );
			// 
			// richTextBox1
			// 
			this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox1.Font = new System.Drawing.Font( "MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)) );
			this.richTextBox1.Location = new System.Drawing.Point( 0, 0 );
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size( 0, 48 );
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = "";
			this.richTextBox1.Visible = false;
			this.richTextBox1.WordWrap = false;
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler( this.timer1_Tick );
			// 
			// FormString
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size( 10, 10 );
			this.ControlBox = false;
			this.Controls.Add( this.richTextBox1 );
			this.Controls.Add( this.label1 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormString";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.VisibleChanged += new System.EventHandler( this.FormString_VisibleChanged );
			this.MouseDown += new System.Windows.Forms.MouseEventHandler( this.FormString_MouseDown );
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.FormString_FormClosing );
			this.MouseMove += new System.Windows.Forms.MouseEventHandler( this.FormString_MouseMove );
			this.ResumeLayout( false );
			this.PerformLayout();
		}


	}

	/// <summary>
	/// Traces a bitmap row by row into a path of one-pixel-tall rectangles, one per run of pixels
	/// whose color differs from the key. A run still open at the row's end is closed at the bitmap
	/// width. Example: key, key, text, text, text, key gives rectangle 2,row,3,1. The key must come
	/// from FromArgb, as StringUpdate's does, because Color equality also compares named-color
	/// state.
	/// </summary>
	public class QuickCalculateGraphicsPath {

		public static unsafe GraphicsPath Calculate(Bitmap bitmap,Color key){
			GraphicsPath		path	= new GraphicsPath();
			int					left	= -1;
			Color				col		= Color.Empty;

			int					width	= bitmap.Width;
			int					height	= bitmap.Height;

			// The 24-bit read-only copy drops alpha, so only RGB is compared.
			System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(
				new Rectangle(0, 0, width, height),
				System.Drawing.Imaging.ImageLockMode.ReadOnly,
				System.Drawing.Imaging.PixelFormat.Format24bppRgb
				);
			// Padding bytes at the end of each row. Example: width 5 uses 15 bytes, so a stride of
			// 16 leaves 1 byte to skip.
			int padding				= bitmapData.Stride - width * 3;
			byte* pixel				= (byte*)bitmapData.Scan0;

			for( int top = 0 ; top < height ; top ++ ) {
				for( int x = 0 ; x < width ; x ++ ) {
					// The 24-bit format stores each pixel as blue, green, red.
					int		blue		= *pixel;
					int		green		= *(pixel + 1);
					int		red			= *(pixel + 2);
					col					= Color.FromArgb( red, green , blue );
					if (col == key && left != -1){
						path.AddRectangle(new Rectangle(left, top, x - left, 1));
						left = -1;
					}
					if (col != key && left == -1){
						left = x;
					}
					pixel				= pixel + 3;
				}
				if ( left != -1 ){
					path.AddRectangle(new Rectangle(left, top, width - left, 1));
					left = -1;
				}
				pixel					= pixel + padding;
			}
			bitmap.UnlockBits(bitmapData);
			return path;
		}
	}

	public class Win32 {
		public Win32() {}
		public class User {
		public const int	SWP_NOMOVE      = 0x2;		//移動しない
		public const int	SWP_NOSIZE      = 0x1;		//サイズ変更をしない
		public const int	SWP_NOACTIVATE  = 0x0010;	//アクティブ化をしない
		[System.Runtime.InteropServices.DllImport("user32", EntryPoint="SetWindowPos")]
		public static extern int	SetWindowPos(IntPtr hwnd , IntPtr hwndInsertAfter , int x , int y , int cx , int cy , int wFlags);//ウィンドウのサイズ、Ｚオーダーおよび位置を変更する

		/// <summary>
		/// Passed as the insert-after handle, it puts the window above all non-topmost windows.
		/// </summary>
		public static IntPtr HWND_TOPMOST {
			get { return new IntPtr(-1); }
		}

	}
	}

}
