// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework.Input): four pads played from a script, one line a frame (standard input by default).
using System;
using System.Globalization;
using System.IO;

namespace Microsoft.Xna.Framework.Input
{
	// The names are the pad script's button names.
	[Flags]
	public enum Buttons
	{
		A = 1 << 0,
		B = 1 << 1,
		X = 1 << 2,
		Y = 1 << 3,
		Start = 1 << 4,
		Back = 1 << 5,
		LeftShoulder = 1 << 6,
		RightShoulder = 1 << 7,
		LeftStick = 1 << 8,
		RightStick = 1 << 9,
		DPadUp = 1 << 10,
		DPadDown = 1 << 11,
		DPadLeft = 1 << 12,
		DPadRight = 1 << 13,
	}

	public struct GamePadThumbSticks
	{
		internal GamePadThumbSticks(Vector2 left)
		{
			Left = left;
		}

		public Vector2 Left { get; private set; }
	}

	public struct GamePadState
	{
		Buttons held;

		internal GamePadState(Buttons held, Vector2 leftThumb)
		{
			this.held = held;
			ThumbSticks = new GamePadThumbSticks(leftThumb);
		}

		public GamePadThumbSticks ThumbSticks { get; private set; }

		public bool IsButtonDown(Buttons button)
		{
			return (held & button) == button;
		}
	}

	// Script lines: button names and LeftThumb=x,y, each optionally prefixed 2: 3: or 4: for pads two to four;
	// an empty line is a frame with nothing held; "wait N" is N such frames; "screen" is one that is also a screen frame.
	public static class GamePad
	{
		static TextReader script;
		static GamePadState[] pads = new GamePadState[4];
		static int waiting;

		public static GamePadState GetState(PlayerIndex playerIndex)
		{
			return pads[(int)playerIndex];
		}

		public static void SetScript(TextReader reader)
		{
			script = reader;
			pads = new GamePadState[4];
			waiting = 0;
		}

		// Moves to the next frame; false when the script has no more (the window closes).
		internal static bool NextFrame(out bool screen)
		{
			screen = false;
			pads = new GamePadState[4];
			while (waiting == 0)
			{
				string line = (script ?? Console.In).ReadLine();
				if (line == null)
					return false;
				string[] tokens = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (tokens.Length == 2 && tokens[0] == "wait")
				{
					waiting = int.Parse(tokens[1], CultureInfo.InvariantCulture);
					continue;
				}
				screen = tokens.Length == 1 && tokens[0] == "screen";
				if (!screen)
					Hold(tokens);
				return true;
			}
			waiting--;
			return true;
		}

		static void Hold(string[] tokens)
		{
			Buttons[] held = new Buttons[4];
			Vector2[] thumbs = new Vector2[4];
			foreach (string token in tokens)
			{
				int pad = 0;
				string name = token;
				if (token.Length > 2 && token[1] == ':' && token[0] >= '2' && token[0] <= '4')
				{
					pad = token[0] - '1';
					name = token.Substring(2);
				}
				if (name.StartsWith("LeftThumb=", StringComparison.Ordinal))
				{
					string[] xy = name.Substring("LeftThumb=".Length).Split(',');
					thumbs[pad] = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
				}
				else if (Enum.IsDefined(typeof(Buttons), name))
					held[pad] |= (Buttons)Enum.Parse(typeof(Buttons), name);
				else
					throw new FormatException("unknown pad script token: " + token);
			}
			for (int i = 0; i < 4; i++)
				pads[i] = new GamePadState(held[i], thumbs[i]);
		}
	}
}
