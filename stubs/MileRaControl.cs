// Stand-in for the native movie player plug-in: it plays no video and prints a line instead.
using System;

public static class MileRaControl
{
	public static void PlayMovie()
	{
		Console.WriteLine("movie played");
	}
}
