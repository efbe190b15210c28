/*
 * Runs Game1 from the start with a given pad script and trial flag, captures all console output as
 * lines, and exposes GameCore read by reflection. Screen(n) slices the lines printed after the
 * n-th screen marker. Text(n) turns that slice's font quads back into characters. The pad script,
 * trial flag and console are static, so each run sets and restores them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using FunnyDancing;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using TormeBex;
using Xunit;

// 静的な状態（パッド、体験版、標準出力）を共有するので並列に走らせない
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FunnyDancing.Tests
{
	/// <summary>
	/// 試験用：パッドスクリプトでゲームを最初から動かし、出力と GameCore を取る
	/// </summary>
	public class GameRun
	{
		// 各操作のパッドスクリプト（ボタンを押して離す、タスク切り替えとフェードを待つ）
		public const string Next = "wait 130\n";
		/// <summary>
		/// Each press is the button's line followed by an empty one, so the button is held for one
		/// frame and released on the next: Press("A", 2) is "A\n\nA\n\n".
		/// </summary>
		public static string Press(string button, int count = 1)
		{
			return string.Concat(Enumerable.Repeat(button + "\n\n", count));
		}
		// タイトルを経て設定画面へ
		public static readonly string ToSetting = "A\n" + Next + Press("A") + Next;
		// 設定メインの n 番目を選ぶ（カーソルはミュージックにある）
		public static string Choose(int n)
		{
			return Press("DPadDown", n) + Press("A") + "wait 2\n";
		}

		public string[] lines;
		public GameCore gameCore;

		public GameRun(string script, bool trial = true)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Guide.SimulateTrialMode = trial;
			GamePad.SetScript(new StringReader(script));
			Console.SetOut(output);
			try {
				using (Game1 game = new Game1()) {
					// Read by reflection before Run, so the state can still be inspected after the
					// game is disposed.
					gameCore = (GameCore)typeof(Game1).GetField("gameCore", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
					game.Run();
				}
			} finally {
				// Restored in finally, so a throwing run does not leave console capture or the
				// trial flag set for the next test.
				Console.SetOut(console);
				Guide.SimulateTrialMode = true;
			}
			lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// n 番目（0から）の screen のあとに描かれたもの
		/// </summary>
		public List<string> Screen(int n)
		{
			int start = Enumerable.Range(0, lines.Length).Where(i => lines[i].StartsWith("screen ")).ElementAt(n);
			return lines.Skip(start + 1).TakeWhile(line => !line.StartsWith("screen ")).ToList();
		}

		/// <summary>
		/// n 番目の screen に描かれた文字（字形の quad を字に戻す、行ごと）
		/// </summary>
		public string Text(int n)
		{
			StringBuilder text = new StringBuilder();
			string y = null;
			foreach (string[] quad in Screen(n).Select(line => line.Split(' ')).Where(quad => quad[0] == "quad" && quad[2].StartsWith("texture_xnafont"))) {
				string[] uv = quad[5].Split(',');
				float u = float.Parse(uv[0], CultureInfo.InvariantCulture) - 1.5f;
				float v = float.Parse(uv[1], CultureInfo.InvariantCulture) - 1.5f;
				// Plain-font glyphs sit in a grid of 24 by 40 cells, ten per row, starting at the
				// space. For example, u 48 and v 80 give ' ' + 22, which is '6'. Other font
				// textures are looked up in font by the texture name past its first 19 characters,
				// followed by u and v.
				string glyph = quad[2] == "texture_xnafont" ? ((char)(' ' + (int)(v / 40) * 10 + (int)(u / 24))).ToString() : font[quad[2].Substring(19) + "," + u.ToString(CultureInfo.InvariantCulture) + "," + v.ToString(CultureInfo.InvariantCulture)];
				string glyphY = quad[3].Split(',')[1];
				// A new line starts whenever a glyph's y differs from the previous glyph's.
				text.Append(y == null || y == glyphY ? "" : "\n").Append(glyph);
				y = glyphY;
			}
			return text.ToString();
		}

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		// フォント辞書（テクスチャ番号,u,v → 字）
		private static readonly Dictionary<string, string> font = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Content/res/xml_xnafont_jp.xml"), LoadOptions.PreserveWhitespace)
			.Descendants("Item").ToDictionary(item => item.Element("Value").Value, item => item.Element("Key").Value);
	}
}
