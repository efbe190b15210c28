/*
 * Drives the game with scripted pad input from the setting screen into a live and checks the
 * recorded sound cues, drawn models, on-screen text and live state. Each test builds a GameRun
 * from a script string. Assertions then read its logged lines, its Screen and Text captures by
 * index, or fields of gameCore. Most scripts start with the shared prefixes ToLive or
 * ToManualLive, so any change to the setting menu's layout affects nearly every test. Camera tests
 * compare view matrices from separate runs, so they rely on the same script always giving the same
 * result.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using TormeBex;
using Xunit;

namespace FunnyDancing.Tests
{
	/// <summary>
	/// ライブの試験（設定画面からライブスタート）
	/// </summary>
	public class LiveTests
	{
		/// <summary>
		/// Script prefix that ends inside the live; each test appends commands such as screen or
		/// wait after it.
		/// </summary>
		private static readonly string ToLive = GameRun.ToSetting + GameRun.Choose(8) + GameRun.Next;
		// オートカメラなしでライブへ
		private static readonly string ToManualLive = GameRun.ToSetting + GameRun.Choose(4) + GameRun.Press("DPadDown") + GameRun.Press("A") + GameRun.Choose(4) + GameRun.Next;

		[Fact]
		public void LivePlaysTheSongAndDrawsHallDancersAndShadows()
		{
			// The trailing screen command adds the capture that Screen(0) reads, and Assert.Single
			// requires the music cue exactly once.
			GameRun run = new GameRun(ToLive + "screen\n");
			Assert.Single(run.lines, "cue play music_01");
			var screen = run.Screen(0);
			Assert.Contains("model TextureMap texture_hall_sky 1", screen);
			// Three shadow models and three head models must be drawn.
			Assert.Equal(3, screen.Count(line => line == "model ShadowMap texture_shadow 1"));
			Assert.Equal(3, screen.Count(line => line == "model Funny texture_funny_head 1"));
		}

		[Fact]
		public void ChosenCostumesDressTheDancers()
		{
			// The expected order shows that only the middle dancer takes the changed head texture,
			// while the other two keep the default one.
			GameRun run = new GameRun(GameRun.ToSetting + GameRun.Choose(2) + GameRun.Press("DPadDown", 3) + GameRun.Press("A") + GameRun.Choose(6) + GameRun.Next + "screen\n", trial: false);
			Assert.Equal(new[] { "model Funny texture_funny_head 1", "model Funny texture_sizu_head 1", "model Funny texture_funny_head 1" }, run.Screen(0).Where(line => line.StartsWith("model Funny")));
		}

		[Fact]
		public void ActionButtonDancesAndBurstsInItsColour()
		{
			GameRun run = new GameRun(ToLive + "X\nscreen\n");
			var screen = run.Screen(0);
			// The press must produce 24 energy-ball models and 3 magic circles, which is eight
			// balls for each circle.
			Assert.Equal(24, screen.Count(line => line == "model Lightning texture_EnergyballB 1"));
			Assert.Equal(3, screen.Count(line => line == "model Lightning texture_magiccircleB 1"));
			// Assert.Same requires the very clip object from the clip table, not just an equal
			// one.
			Assert.Same(run.gameCore.skinningFunny.AnimationClips["DanceX"], run.gameCore.animationFunny.CurrentClip);
		}

		[Fact]
		public void EffectsReturnToTheirCachesAndTheDanceToItsBase()
		{
			GameRun run = new GameRun(ToLive + GameRun.Press("A") + "wait 61\nscreen\n");
			Assert.DoesNotContain(run.Screen(0), line => line.StartsWith("model Lightning"));
			TaskLive live = run.gameCore.taskLive;
			Assert.Empty(live.listEffect);
			// Both caches must be back at 512 entries, so every effect taken from them has been
			// returned; a leak would leave a lower count.
			Assert.Equal(512, live.liveObjectCacheEffect_ID0000.listLiveObjectCache.Count);
			Assert.Equal(512, live.liveObjectCacheEffect_ID0001.listLiveObjectCache.Count);
			Assert.Same(run.gameCore.skinningFunny.AnimationClips["Dance"], run.gameCore.animationFunny.CurrentClip);
		}

		/// <summary>
		/// Each call replays its script from the start in a fresh run, so two views can be compared
		/// independently.
		/// </summary>
		private static Matrix View(string script)
		{
			return new GameRun(script).gameCore.taskLive.matrixView;
		}

		[Fact]
		public void ManualCameraPicksViewsWithTheDPadAndMovesWithinRanges()
		{
			// Waiting 400 or 10 steps gives the same view, so the manual camera does not move
			// without input.
			Matrix front = View(ToManualLive + "wait 400\n");
			Assert.Equal(front, View(ToManualLive + "wait 10\n"));
			Assert.NotEqual(front, View(ToManualLive + GameRun.Press("DPadRight")));
			// 100 and 200 thumb steps give the same matrix, so the movement stops at a range limit
			// before the hundredth step.
			Matrix moved = View(ToManualLive + string.Concat(Enumerable.Repeat("LeftThumb=1,1\n", 100)));
			Assert.NotEqual(front, moved);
			Assert.Equal(moved, View(ToManualLive + string.Concat(Enumerable.Repeat("LeftThumb=1,1\n", 200))));
		}

		[Fact]
		public void AutoCameraChangesViewsByItselfAndIgnoresThePad()
		{
			// The runs with pad input must match a run that only waited, so the input leaves the
			// auto camera unchanged.
			Matrix first = View(ToLive + "wait 12\n");
			Assert.NotEqual(first, View(ToLive + "wait 400\n"));
			Assert.Equal(first, View(ToLive + "wait 10\n" + GameRun.Press("DPadRight")));
			Assert.Equal(first, View(ToLive + "wait 10\nLeftThumb=1,1\nLeftThumb=1,1\n"));
		}

		[Fact]
		public void RhythmMusicInfoAndLyricShowOnlyWhenOn()
		{
			GameRun on = new GameRun(ToLive + "screen\n");
			Assert.Contains(on.Screen(0), line => line.StartsWith("quad Sprite2D texture_actionwindow "));
			Assert.Contains(on.Screen(0), line => line.StartsWith("quad Sprite2D texture_note_"));
			// Title, artist and lyric must appear as one newline-joined block in the first text
			// capture.
			Assert.Contains("少しの笑顔\nほしのあかり\n♪　少しの笑顔　♪　（歌詞はここに流れます）", on.Text(0));

			// Three entries are changed with the same Choose, DPadDown, A pattern before Next.
			string allOff = GameRun.ToSetting + GameRun.Choose(5) + GameRun.Press("DPadDown") + GameRun.Press("A")
				+ GameRun.Choose(1) + GameRun.Press("DPadDown") + GameRun.Press("A") + GameRun.Choose(1) + GameRun.Press("DPadDown") + GameRun.Press("A")
				+ GameRun.Choose(1) + GameRun.Next + "screen\n";
			GameRun off = new GameRun(allOff);
			Assert.DoesNotContain(off.Screen(0), line => line.Contains("texture_actionwindow") || line.Contains("texture_note_"));
			// With all three off, the text capture must be completely empty, not merely missing
			// the lyric.
			Assert.Equal("", off.Text(0));
		}

		[Fact]
		public void AfterTheSongsTimeTheMusicStopsAndSettingComesBack()
		{
			// Five DPadDown presses from the first entry pick the song whose cue is music_06.
			string sixth = GameRun.ToSetting + GameRun.Choose(0) + GameRun.Press("DPadDown", 5) + GameRun.Press("A") + GameRun.Choose(8);
			GameRun run = new GameRun(sixth + "wait 7400\nscreen\nwait 200\nscreen\n", trial: false);
			int play = System.Array.IndexOf(run.lines, "cue play music_06");
			int stop = System.Array.IndexOf(run.lines, "cue stop music_06");
			int[] screens = Enumerable.Range(0, run.lines.Length).Where(i => run.lines[i].StartsWith("screen ")).ToArray();
			// The cues and captures must come in the order play, first screen, stop, second
			// screen: still live after 7400 steps, but stopped 200 steps later.
			Assert.True(play >= 0 && play < screens[0] && screens[0] < stop && stop < screens[1]);
			Assert.Contains("model Funny texture_funny_head 1", run.Screen(0));
			// The second capture must show a line beginning with ミュージック, which means the setting
			// screen is back.
			Assert.StartsWith("ミュージック", run.Text(1).Split('\n').First(line => line.StartsWith("ミ")));
		}
	}
}
