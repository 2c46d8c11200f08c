/*
 * A test window whose button sets every display property on a new FormString, builds it with
 * StringUpdate and shows it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace window {
	public partial class Form1: Form {
		public Form1() {
			InitializeComponent();
		}

		private void button1_Click( object sender, EventArgs e ) {
			FormString test = new FormString();
			test.showPoint = new Point(100,100);
			test.showSize = new Size(640,480);
			test.text = "うんち！";
			test.font = new System.Drawing.Font("MS UI Gothic",48,FontStyle.Bold,GraphicsUnit.Point,((byte)(128)));
			test.foreColor = Color.Green;
			test.backColor = Color.Black;
			test.magnifications = 1;
			test.borderWidth1 = 0;
			test.borderWidth2 = 0;
			test.borderWidth3 = 0;
			test.borderColor1 = Color.Black;
			test.borderColor2 = Color.Black;
			test.borderColor3 = Color.FromArgb(255,Color.White);
			test.enableBorder = true;
			test.type = 2;
			test.region = true;
			test.topMost = true;
			test.opacity = 0.5f;
			test.timeLimit = 100000;
			test.layout = 0;
			test.decoration = 0;
			test.maxStringCount = 255;
			test.soundFile = "";
			// StringUpdate reads all the properties set above, so it must run after them and
			// before Show; otherwise the window has no size, image or position.
			test.StringUpdate();
			test.Show();

		}
	}
}
