// A plain stand-in of the share sheet: nothing is shared here; the call prints what it was handed.
using System;

public static class SocialNetworks {
	public static void ShareURL(string title, string url) { Console.WriteLine("share: " + title + " " + url); }
}
