/*
 * xUnit tests that drive the whole game through pad scripts with GameRun. They check the text and
 * sprites drawn at screen markers, console lines such as cues and marketplace requests, and
 * GameCore fields. They cover the start screen, title, credits, quitting, trial and full content,
 * the setting panel and starting a live.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using TormeBex;
using Xunit;

namespace FunnyDancing.Tests
{
	/// <summary>
	/// 起動・タイトル・設定の試験（プログラムの最初からパッドスクリプトで動かす）
	/// </summary>
	public class GameTests
	{
		private const string Next = GameRun.Next;
		private static string Press(string button, int count = 1) { return GameRun.Press(button, count); }
		private static string Choose(int n) { return GameRun.Choose(n); }
		private static readonly string ToSetting = GameRun.ToSetting;
		/// <summary>
		/// Title menu as drawn for signed-in pad one in trial mode, with the marketplace hint
		/// first.
		/// </summary>
		private const string Title = "X Button : Show Marketplace\nスタート\nクレジット\n終了";

		[Fact]
		public void StartScreenShowsTitleAndPressAnyButton()
		{
			GameRun run = new GameRun("screen\n");
			Assert.Equal("screen 1", run.lines[0]);
			Assert.StartsWith("quad Sprite2D texture_title 0,0 1280,720", run.Screen(0)[0]);
			Assert.Equal("PRESS ANY BUTTON", run.Text(0));
			// One font quad per character of "PRESS ANY BUTTON", spaces included, gives 16.
			Assert.Equal(16, run.Screen(0).Count(line => line.Contains(" texture_xnafont ")));
		}

		[Fact]
		public void AnyPadOpensTitleAndBecomesTheControllingPlayer()
		{
			// Pad three opens the title, pad one's A then changes nothing, and pad three's A
			// reaches the setting panel. Pad three is not signed in, so the title has no
			// marketplace line.
			GameRun run = new GameRun("3:B\n" + Next + "screen\n" + Press("A") + Next + "screen\n" + Press("3:A") + Next + "screen\n");
			Assert.Equal(PlayerIndex.Three, run.gameCore.currentPlayerIndex);
			Assert.Equal("スタート\nクレジット\n終了", run.Text(0));
			Assert.Equal(run.Text(0), run.Text(1));
			Assert.Contains("\nミュージック\nコスチューム（中央）\n", run.Text(2));
		}

		[Fact]
		public void CreditsOpenWithAAndCloseWithAOnly()
		{
			// Credits open from the second title item. B leaves them shown, and only A returns to
			// the title.
			GameRun run = new GameRun("A\n" + Next + Press("DPadDown") + Press("A") + "screen\n" + Press("B") + "screen\n" + Press("A") + "screen\n");
			string[] credits = run.Text(0).Split('\n');
			Assert.Equal(16, credits.Length);
			Assert.Equal("ファニーダンシング 制作スタッフ", credits[1]);
			Assert.Equal("　ほしぞら工房", credits[15]);
			Assert.Equal(run.Text(0), run.Text(1));
			Assert.Equal(Title, run.Text(2));
		}

		[Fact]
		public void QuitEndsTheRunAndDisposesAudio()
		{
			// Choosing the third item, 終了, ends the game before the screen frame, so no screen
			// line is ever printed.
			GameRun run = new GameRun("A\n" + Next + Press("DPadDown", 2) + Press("A") + Next + "screen\n");
			Assert.DoesNotContain(run.lines, line => line.StartsWith("screen"));
			Assert.True(GameRun.Field<AudioEngine>(run.gameCore, "audioEngine").IsDisposed);
			Assert.True(GameRun.Field<SoundBank>(run.gameCore, "soundBank").IsDisposed);
		}

		[Fact]
		public void EndOfInputClosesTheWindowAndDisposesAudio()
		{
			// The script runs out after three frames, which closes the window with nothing drawn.
			GameRun run = new GameRun("wait 3\n");
			Assert.Empty(run.lines);
			Assert.True(GameRun.Field<AudioEngine>(run.gameCore, "audioEngine").IsDisposed);
			Assert.True(GameRun.Field<WaveBank>(run.gameCore, "waveBank").IsDisposed);
		}

		[Fact]
		public void TrialShowsMarketplaceHintOnlyForASignedInPlayer()
		{
			const string script = Next + "screen\n" + "X\n\n" + Next + "screen\n";
			GameRun signedIn = new GameRun("A\n" + script);
			Assert.Contains("X Button : Show Marketplace", signedIn.Text(0));
			Assert.Single(signedIn.lines, "marketplace One");
			Assert.Equal(signedIn.Text(0), signedIn.Text(1));

			// Pad two is not among the signed-in gamers, so there is no hint and X requests no
			// marketplace.
			GameRun notSignedIn = new GameRun("2:A\n" + script.Replace("X\n", "2:X\n"));
			Assert.DoesNotContain("Marketplace", notSignedIn.Text(0));
			Assert.DoesNotContain(notSignedIn.lines, line => line.StartsWith("marketplace"));

			GameRun full = new GameRun("A\n" + script, trial: false);
			Assert.DoesNotContain("Marketplace", full.Text(0));
			Assert.DoesNotContain(full.lines, line => line.StartsWith("marketplace"));
		}

		[Fact]
		public void MusicListHoldsOneSongInTrialAndSixInFull()
		{
			GameRun trial = new GameRun(ToSetting + Choose(0) + "screen\n");
			string[] text = trial.Text(0).Split('\n');
			Assert.Equal("少しの笑顔", text[text.Length - 1]);
			Assert.Equal("タイトルへ戻る", text[text.Length - 2]);

			// Five downs from the first song select the sixth, so musicId is 5.
			GameRun full = new GameRun(ToSetting + Choose(0) + "screen\n" + Press("DPadDown", 5) + Press("A") + "screen\n", trial: false);
			text = full.Text(0).Split('\n');
			Assert.Equal(new[] { "少しの笑顔", "魔法の国のｌｏｖｅ　ｌｅｔｔｅｒ", "パラレルワールド", "恋色のメロディー", "ｌｉｔｔｌｅ　ｆａｎｔａｓｙ", "陽の当たる明日" }, text.Skip(text.Length - 6));
			Assert.Contains("■ミュージック\n　陽の当たる明日\n■アーティスト\n　ほしのあかり\n", full.Text(1));
			Assert.Equal(5, full.gameCore.taskLive.musicId);
		}

		[Fact]
		public void CostumeListHoldsOneInTrialAndFiveInFull()
		{
			GameRun trial = new GameRun(ToSetting + Choose(1) + "screen\n");
			string[] text = trial.Text(0).Split('\n');
			Assert.Equal("ファニー☆フォックス・ピンク", text[text.Length - 1]);
			Assert.Equal("タイトルへ戻る", text[text.Length - 2]);

			// Choose(2) opens the left costume list. The fourth costume lands in materialSetNo[1],
			// in the order center, left, right.
			GameRun full = new GameRun(ToSetting + Choose(2) + "screen\n" + Press("DPadDown", 3) + Press("A") + "screen\n", trial: false);
			text = full.Text(0).Split('\n');
			Assert.Equal(new[] { "ファニー☆フォックス・ピンク", "ファニー☆フォックス・グリーン", "ファニー☆フォックス・イエロー", "ｆｅａｔ．星野　灯", "ｆｅａｔ．ＲＹＯ" }, text.Skip(text.Length - 5));
			Assert.Contains("　中央：ファニー☆フォックス・ピンク\n　左　：ｆｅａｔ．星野　灯\n　右　：ファニー☆フォックス・ピンク\n", full.Text(1));
			Assert.Equal(new[] { 0, 3, 0 }, full.gameCore.taskLive.materialSetNo);
		}

		[Fact]
		public void OnOffSettingsReachThePanelAndTheLive()
		{
			// After a choice the cursor stays on that item, so each later Choose(1) moves one
			// lower. Items 4 to 7 are the auto camera and the three display switches, and each is
			// set to its second entry.
			GameRun run = new GameRun(ToSetting + Choose(4) + Press("DPadDown") + Press("A") + Choose(1) + Press("DPadDown") + Press("A")
				+ Choose(1) + Press("DPadDown") + Press("A") + Choose(1) + Press("DPadDown") + Press("A") + "screen\n");
			Assert.Contains("■オートカメラ\n　なし\n■表示設定\n　リズム　：なし\n　楽曲情報：なし\n　歌詞　　：なし", run.Text(0));
			TaskLive live = run.gameCore.taskLive;
			Assert.False(live.autoCamera || live.dispRhythm || live.dispMusicInfo || live.dispLyric);
		}

		[Fact]
		public void CancelClosesASubListUnchangedAndTheCursorStopsAtTheEnds()
		{
			// B closes the list with auto camera still on. Twenty downs stop on the last item,
			// back to title. From the setting panel, three ups stop on the music item.
			GameRun run = new GameRun(ToSetting + Choose(4) + Press("DPadDown") + Press("B") + "screen\n"
				+ Press("DPadDown", 20) + Press("A") + Next + "screen\n" + Press("A") + Next + Press("DPadUp", 3) + Press("A") + "screen\n");
			Assert.Contains("■オートカメラ\n　あり\n", run.Text(0));
			Assert.DoesNotContain("あり\nなし", run.Text(0));
			Assert.True(run.gameCore.taskLive.autoCamera);
			Assert.Equal(Title, run.Text(1));
			Assert.EndsWith("少しの笑顔", run.Text(2));
		}

		[Fact]
		public void SettingTelopScrolls()
		{
			GameRun run = new GameRun(ToSetting + "screen\nwait 9\nscreen\n");
			// The telop row is found by its y of 643. The two screens are ten frames apart, nine
			// waits plus the second screen, and x must drop by 10.
			string first = run.Screen(0).First(line => line.Contains(",643 "));
			string later = run.Screen(1).First(line => line.Contains(",643 "));
			Assert.Equal(int.Parse(first.Split(' ')[3].Split(',')[0]) - 10, int.Parse(later.Split(' ')[3].Split(',')[0]));
			Assert.StartsWith("ファニーダンシングの世界へようこそ！", run.Text(1).Split('\n').First(line => line.StartsWith("ファ")));
		}

		[Fact]
		public void BackToTitleAndLiveStart()
		{
			// Choose(9) returns to the title. After re-entering, Choose(8) counts from the music
			// item again and starts the live, which plays the first song's cue and draws the hall
			// sky.
			GameRun run = new GameRun(ToSetting + Choose(9) + Next + "screen\n" + Press("A") + Next + Choose(8) + Next + "screen\n");
			Assert.Equal(Title, run.Text(0));
			Assert.Contains("cue play music_01", run.lines);
			Assert.Contains("model TextureMap texture_hall_sky 1", run.Screen(1));
		}
	}
}
