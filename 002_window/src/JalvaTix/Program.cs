/*
 * Main shows one BasicWindow and runs its message loop, returning when that window closes.
 */
using System.Windows.Forms;

namespace JalvaTix
{
	static class Program
	{
		static void Main() 
		{ 
			Application.Run(new BasicWindow()); 
		}
	}
}
