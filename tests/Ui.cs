using System;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Runs the message loop of the test thread until the condition holds or the time is up.
/// </summary>
static class Ui {
	public static void PumpUntil( Func<bool> condition, int milliseconds ) {
		DateTime end = DateTime.Now.AddMilliseconds( milliseconds );
		while( !condition() && DateTime.Now < end ) {
			Application.DoEvents();
			Thread.Sleep( 10 );
		}
	}

	public static void Pump( int milliseconds ) {
		PumpUntil( () => false, milliseconds );
	}
}
