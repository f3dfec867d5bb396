// Starts the game at its first scene and plays it from standard input, one line a step.
using System;
using UnityEngine;

public static class Program {

	public static void Main () {
		UnityEngine.Random.seed = 1;
		Scenes.Register();
		Engine.LoadLevel("MainMenu");
		Session session = new Session();
		Console.Write(Report.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
			if (session.Run(line))
				Console.Write(Report.Screen());
	}
}
