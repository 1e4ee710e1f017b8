/*
 * Starts the application by passing control to AppHost.Run on an STA thread.
 */
using System;

internal static class Program
{
	[STAThread()]
	private static void Main()
	{
		AppHost.Run();
	}
}
