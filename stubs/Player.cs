// The player: a short start that does Unity's part. It builds the scene, runs the frames about ten
// times a second, and turns keys typed in the terminal into key presses and button clicks.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Player {
	public static void BuildScene() {
		Scene.Load(new Dictionary<string, object> {
			{ "rowImages", 5 },
			{ "optionTexts", 4 },
			{ "rows", 10 },
			{ "ScorePanel", false },
			{ "WaitingPanel", false },
			{ "OutOfQuestionsPanel", false },
			{ "OurRowColor", new Color(1f, 0.8f, 0.2f, 1f) },
			{ "NotOurRowColor", new Color(1f, 1f, 1f, 1f) }
		}, typeof(GameController), typeof(Arena), typeof(ScoreStreaksUI), typeof(ScorePanel), typeof(ScoreReviewPanel), typeof(NumbersInput), typeof(OptionsInput));
	}

	public static void Main(string[] args) {
		BuildScene();
		Arena arena = Scene.Find<Arena>();
		OptionsInput optionsInput = Scene.Find<OptionsInput>();
		if (args.Length > 0) {
			Scene.Get<InputField>(arena, "nameInput").text = args[0];
		}
		Queue<ConsoleKeyInfo> typed = new Queue<ConsoleKeyInfo>();
		Stopwatch clock = Stopwatch.StartNew();
		bool paused = false;
		while (true) {
			Thread.Sleep(100);
			while (Console.KeyAvailable) {
				typed.Enqueue(Console.ReadKey(true));
			}
			ConsoleKeyInfo key = typed.Count > 0 ? typed.Dequeue() : default(ConsoleKeyInfo);
			List<KeyCode> keys = new List<KeyCode>();
			if (key.KeyChar == 'p') {
				paused = !paused;
				Console.WriteLine(paused ? "paused" : "resumed");
				Scene.Pause(paused);
			} else if (paused) {
				clock.Restart();
				continue;
			} else if (key.KeyChar == 's' || (key.KeyChar >= 'a' && key.KeyChar <= 'd' && optionsInput.gameObject.activeInHierarchy)) {
				Scene.Send(arena, "Click");
				if (key.KeyChar == 's') {
					Scene.Send(arena, "Skip");
				} else {
					Scene.Send(optionsInput, "Choose", key.KeyChar - 'a');
				}
			} else if (char.IsDigit(key.KeyChar)) {
				keys.Add(KeyCode.Alpha0 + (key.KeyChar - '0'));
			} else if (key.KeyChar == '-' || key.KeyChar == '.') {
				keys.Add(key.KeyChar == '-' ? KeyCode.Minus : KeyCode.Period);
			} else if (key.Key == ConsoleKey.Enter || key.Key == ConsoleKey.Backspace) {
				keys.Add(key.Key == ConsoleKey.Enter ? KeyCode.Return : KeyCode.Backspace);
			}
			float deltaTime = (float)clock.Elapsed.TotalSeconds;
			clock.Restart();
			Scene.Frame(deltaTime, keys.ToArray());
		}
	}
}
