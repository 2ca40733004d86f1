// Stands in for the Unity player's executable: options on the command line, a person's commands on stdin.
using System;

namespace UnityPlayer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Player player = new Player(args);
			string line;
			while (!player.Quitted && (line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Console.Write(player.Do(line));
			}
			// 입력이 끝나면 종료와 같다.
			if (!player.Quitted) Console.Write(player.Do("quit"));
		}
	}
}
