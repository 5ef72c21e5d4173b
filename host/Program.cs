// The short example that does Unity's part: starts the game, then runs frames from typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using bririlin.unity.ui;

static class Program
{
	// DoJa key codes as bits
	static readonly Dictionary<string, int> Keys = new Dictionary<string, int> {
		{ "left", 1 << 16 }, { "up", 1 << 17 }, { "right", 1 << 18 }, { "down", 1 << 19 },
		{ "enter", 1 << 20 }, { "soft1", 1 << 21 }, { "soft2", 1 << 22 },
		{ "0", 1 << 0 }, { "1", 1 << 1 }, { "2", 1 << 2 }, { "3", 1 << 3 }, { "4", 1 << 4 },
		{ "5", 1 << 5 }, { "6", 1 << 6 }, { "7", 1 << 7 }, { "8", 1 << 8 }, { "9", 1 << 9 },
		{ "*", 1 << 10 }, { "#", 1 << 11 },
	};

	const string HELP = "commands: up down left right enter soft1 soft2 0-9 * # [N frames held] | wait N | tap X Y | quit";

	/// <summary>
	/// Arguments are read in pairs, so a lone trailing flag is ignored. Any unknown flag prints
	/// usage and returns 1 before a server is started.
	/// </summary>
	static int Main(string[] args)
	{
		// arguments win over the environment
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
			// Each flag overwrites the matching environment variable, so a value given on the
			// command line replaces one set before launch.
			case "--save": Environment.SetEnvironmentVariable("KAITEN_SAVE_DIR", args[i + 1]); break;
			case "--server": Environment.SetEnvironmentVariable("KAITEN_SERVER", args[i + 1]); break;
			case "--lang": Environment.SetEnvironmentVariable("KAITEN_LANG", args[i + 1]); break;
			case "--newest": Environment.SetEnvironmentVariable("KAITEN_NEWEST_VERSION", args[i + 1]); break;
			default:
				Console.WriteLine("usage: Host [--save DIR] [--server URL] [--lang CODE] [--newest N]");
				return 1;
			}
		}

		// no server given: start the stand-in on loopback
		server.GameServer gameServer = null;
		// Only when KAITEN_SERVER is unset or empty is a local GameServer started; its address is
		// then written back to KAITEN_SERVER, so everything after this point sees a server address
		// either way.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("KAITEN_SERVER"))) {
			string newest = Environment.GetEnvironmentVariable("KAITEN_NEWEST_VERSION");
			// Up to two comma-separated scores are read, and any part that is missing or fails to
			// parse stays 0. For example "120" gives {120, 0}, "a,5" gives {0, 5}, and any parts
			// past the second are ignored.
			string held = Environment.GetEnvironmentVariable("KAITEN_HELD_SCORES") ?? "0,0";
			string[] heldParts = held.Split(',');
			long[] scores = new long[2];
			for (int i = 0; i < 2 && i < heldParts.Length; i++) {
				long.TryParse(heldParts[i].Trim(), out scores[i]);
			}
			// When KAITEN_NEWEST_VERSION is unset, the game's own APPLI_VERSION is used; a
			// non-numeric value makes int.Parse throw.
			gameServer = new server.GameServer(Path.Combine(AppContext.BaseDirectory, "data"),
				string.IsNullOrEmpty(newest) ? main.AppData.APPLI_VERSION : int.Parse(newest), scores);
			gameServer.Start();
			Environment.SetEnvironmentVariable("KAITEN_SERVER", gameServer.address_);
		}

		// The finally block stops the local server on every exit: quit, end of input, no form
		// left, or an exception.
		try {
			var app = new main.MainApp();
			app.Start();
			// One frame runs before the first print so there are drawn texts to show; if no form
			// is left, the program ends with 0.
			app.Frame();
			if (!PrintScreen(app)) {
				return 0;
			}

			string line;
			while ((line = Console.ReadLine()) != null) {
				// Empty entries are dropped, so "right   12" is read the same as "right 12".
				string[] cmd = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (cmd.Length == 0) {
					continue;
				}
				int n, x, y;
				if (cmd[0] == "quit") {
					break;
				} else if (Keys.ContainsKey(cmd[0]) && (cmd.Length == 1 || cmd.Length == 2 && int.TryParse(cmd[1], out n))) {
					// "right 12": the key held for 12 frames
					for (int i = 0; i < (cmd.Length == 2 ? int.Parse(cmd[1]) : 1); i++) {
						// "right 12" clicks the key and runs a frame twelve times. A count of 0 or
						// less clicks nothing but still runs the release frame.
						Canvas.GetInstance().KeyClick(Keys[cmd[0]]);
						app.Frame();
					}
					app.Frame(); // released
				} else if (cmd[0] == "wait" && cmd.Length == 2 && int.TryParse(cmd[1], out n)) {
					// The wait stops early once the form stack is empty, and a count of 0 or less
					// runs no frames but still prints the screen.
					for (int i = 0; i < n && form.FormManager.GetInstance().GetFormCount() > 0; i++) {
						app.Frame();
					}
				} else if (cmd[0] == "tap" && cmd.Length == 3 && int.TryParse(cmd[1], out x) && int.TryParse(cmd[2], out y)) {
					// The tap is applied to the touch areas drawn in the previous frame, and the
					// two frames that follow let the form react and then see the release.
					surface.GameView.GetInstance().Tap(x, y);
					app.Frame();
					app.Frame(); // released
				} else {
					Console.WriteLine(HELP);
					// Skipping PrintScreen here means bad input does not redraw the screen.
					continue;
				}
				// The loop also ends at end of input, because ReadLine returns null there.
				if (!PrintScreen(app)) {
					break;
				}
			}
		} finally {
			if (gameServer != null) {
				gameServer.Stop();
			}
		}
		return 0;
	}

	// prints the last frame's texts; false when no form is left
	static bool PrintScreen(IApplication app)
	{
		// The "----" line separates one screen's texts from the next. After printing, the method
		// returns false when no form is left, and the caller uses that to stop.
		Console.WriteLine("----");
		foreach (string text in app.GetGraphics().GetTexts()) {
			Console.WriteLine(text);
		}
		if (form.FormManager.GetInstance().GetFormCount() == 0) {
			Console.WriteLine("(no form left)");
			return false;
		}
		return true;
	}
}
