/*
 * Starts the game paced to the wall clock, then runs each line of standard input as a command. It
 * prints the non-empty results and the scene name whenever the scene changes.
 */
using System;
using UnityEngine;

// ゲームを動かす: 標準入力の一行ずつを操作として実行する
public static class Program
{
	// 引数: 省略できるデータの置き場所 (PlayerPrefs のファイル)
	public static void Main(string[] args)
	{
		Game.RealTime = true;
		Game.Start(args.Length > 0 ? args[0] : null);
		string scene = Application.loadedLevelName;
		Console.WriteLine("scene: " + scene);

		string line;
		while (!Game.Quit && (line = Console.ReadLine()) != null)
		{
			string output;
			try
			{
				output = Game.Run(line);
			}
			catch (Exception e)
			{
				// An exception becomes output text, and the loop keeps reading.
				output = "error: " + e;
			}
			if (output.Length > 0) Console.WriteLine(output);
			if (Application.loadedLevelName != scene)
			{
				scene = Application.loadedLevelName;
				Console.WriteLine("scene: " + scene);
			}
		}
		PlayerPrefs.Save();
	}
}
