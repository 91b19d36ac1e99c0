// Stand-in for the platform's share plug-in: it opens no share sheet and prints what would be shared.
using System;

public static class SocialNetworks
{
	public static void ShareURL(string title, string url)
	{
		Console.WriteLine("share: " + title + " " + url);
	}
}
