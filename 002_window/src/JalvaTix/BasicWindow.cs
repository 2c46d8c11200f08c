/*
 * Defines a Windows Forms window whose constructor sets a 640 by 480 drawable area and the title
 * text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTix
{
	public class BasicWindow : Form
	{
		public BasicWindow()
		{
			ClientSize = new Size(640, 480);
			Text = "JalvaTix - First Windows Application";
		}
	}
}
