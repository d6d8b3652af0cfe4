// Stand-in for the share plug-in: prints what would be shared.
using System;
using UnityEngine;

public static class AndroidSocialGate {
	public static void ShareTwitterGif (string path, string text)
	{
		Console.WriteLine ("share: " + text + " (image " + path + ")");
	}

	public static void StartShareIntent (string caption, string message, Texture2D texture, string filter)
	{
		string image = texture == null ? "no image" : "image " + texture.width + "x" + texture.height;
		Console.WriteLine ("share: " + message + " (" + image + ")");
	}
}
