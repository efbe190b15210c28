/*
 * Runs one live song. Initialize requests the song's stream, records the start time, empties the
 * note queue and starts the base dance. Each Update turns elapsed time into a beat using the
 * song's bpm, keeps a queue of random ABXY notes from the current beat to noteAhead beats ahead,
 * and plays an action clip with bursts at every dancer when a button is pressed. Update returns
 * true once the song's length has passed. Draw scrolls the notes into the action window and shows
 * music info and lyrics as the taskLive flags allow.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;

namespace TormeBex
{
	/// <summary>
	/// シーケンサ担当クラス（楽曲の進行・リズム・ダンスアクション）
	/// </summary>
	public class Sequencer
	{
		// ダンスのクリップ名（基本とＡＢＸＹ）
		private const string clipBase = "Dance";
		/// <summary>
		/// Index i pairs clipAction[i] with buttonAction[i]. The same A, B, X, Y order picks the
		/// note texture in Draw and the burst colour in Burst, and noteButton stores these indexes.
		/// </summary>
		private static readonly string[] clipAction = { "DanceA", "DanceB", "DanceX", "DanceY" };
		private static readonly InputButton[] buttonAction = { InputButton.A, InputButton.B, InputButton.X, InputButton.Y };
		// リズム表示（アクションウィンドウの位置、ノートの先読み拍数と間隔）
		private const int actionX = 64;
		private const int actionY = 64;
		private const int actionSize = 128;
		private const int noteAhead = 4;
		private const int noteSpace = 160;

		//インスタンス
		private MusicData musicData;
		private TimeSpan timeStart;			// 開始時刻
		private double beat;				// 現在の拍
		/// <summary>
		/// Beat number of noteButton[0], so noteButton[i] is the note for beat noteBeat + i.
		/// </summary>
		private int noteBeat;				// 先頭ノートの拍
		private List<int> noteButton = new List<int>();	// ノートのボタン（0:A 1:B 2:X 3:Y）
		private bool isAction;				// ダンスアクション中
		private Telop telop;				// 歌詞テロップ

		//初期化
		public void Initialize (GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
		{
			musicData = (MusicData)gameCore.musicLibrary.musicList[gameCore.taskLive.musicId];
			gameCore.taskLive.audioManager.RequestPlay(musicData.stream);
			timeStart = gameTime.TotalGameTime;
			beat = 0;
			noteBeat = 0;
			noteButton.Clear();
			isAction = false;
			gameCore.animationFunny.StartClip(gameCore.skinningFunny.AnimationClips[clipBase]);
			telop = new Telop();
			telop.SetString(string.Join("　", musicData.lyric));
		}

		//更新処理（楽曲の時間が過ぎたらtrue）
		public bool Update (GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
		{
			double time = (gameTime.TotalGameTime - timeStart).TotalSeconds;
			if (time >= musicData.time) {
				return true;
			}

			//ノートを先読みぶん補充して、過ぎたノートを消す
			beat = time * musicData.bpm / 60.0;
			// The queue is filled first and then trimmed. With bpm 120 at 1.0 s the beat is 2.0.
			// From an empty queue at noteBeat 0, notes are added until beats 0 to 6 are covered,
			// and the next loop drops beats 0 and 1, leaving noteBeat 2 with five notes. A note at
			// exactly the current beat stays until the beat passes it.
			while (noteBeat + noteButton.Count <= beat + noteAhead) {
				noteButton.Add(gameCore.random.Next(buttonAction.Length));
			}
			while (noteButton.Count > 0 && noteBeat < beat) {
				noteButton.RemoveAt(0);
				noteBeat++;
			}

			//ＡＢＸＹボタンでダンスアクション
			int stateDown = gameCore.taskLive.inputManager.GetStateDown();
			// Only the first pressed button in A, B, X, Y order acts: pressing A and X together
			// starts only DanceA.
			for (int i = 0; i < buttonAction.Length; i++) {
				if ((stateDown & (int)buttonAction[i]) != 0) {
					gameCore.animationFunny.StartClip(gameCore.skinningFunny.AnimationClips[clipAction[i]]);
					isAction = true;
					foreach (Dancer dancer in gameCore.taskLive.dancer) {
						Burst(gameCore, dancer.position, i);
					}
					break;
				}
			}

			//アニメーション（アクションが終わったら基本のダンスへ）
			AnimationPlayer animation = gameCore.animationFunny;
			// The end check runs before advancing. The frame whose step would reach the clip's
			// Duration switches back to the base dance instead, so the action clip is never
			// advanced past its end.
			if (isAction && animation.CurrentTime + gameTime.ElapsedGameTime >= animation.CurrentClip.Duration) {
				animation.StartClip(gameCore.skinningFunny.AnimationClips[clipBase]);
				isAction = false;
			} else {
				animation.Update(gameTime.ElapsedGameTime, true, Matrix.Identity);
			}

			telop.Update(gameCore);
			return false;
		}

		public void Draw (GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
		{
			//初期化前は何もしない
			if (telop == null) {
				return;
			}

			//リズム（アクションウィンドウへ拍に合わせてノートが流れる）
			if (gameCore.taskLive.dispRhythm) {
				Texture2D[] textureNote = { gameCore.textureNoteA, gameCore.textureNoteB, gameCore.textureNoteX, gameCore.textureNoteY };
				gameCore.drawManager.DrawSprite2D(graphics, content, gameCore.effectSprite2D, gameCore.textureActionWindow, actionX, actionY, actionSize, actionSize, 0, 0, gameCore.textureActionWindow.Width, gameCore.textureActionWindow.Height, Color.White, SpriteAttribute.None);
				for (int i = 0; i < noteButton.Count; i++) {
					Texture2D texture = textureNote[noteButton[i]];
					// Notes slide left at noteSpace pixels per beat. At beat 2.5, the note for
					// beat 3 is drawn at 64 + 0.5 × 160 = 144, and a note reaches actionX when its
					// beat arrives.
					int x = actionX + (int)((noteBeat + i - beat) * noteSpace);
					gameCore.drawManager.DrawSprite2D(graphics, content, gameCore.effectSprite2D, texture, x, actionY, actionSize, actionSize, 0, 0, texture.Width, texture.Height, Color.White, SpriteAttribute.None);
				}
			}

			//楽曲情報
			if (gameCore.taskLive.dispMusicInfo) {
				// Right-aligned at 1216 with 32-pixel glyphs, so a five-character title starts at
				// 1056.
				gameCore.drawManager.DrawText(graphics, content, gameCore.effectSprite2D, gameCore.textureFontJpSet, gameCore.fontDictionary, 1216 - musicData.music.Length * 32, 64, 32, 32, 0, Color.White, Color.White, musicData.music);
				gameCore.drawManager.DrawText(graphics, content, gameCore.effectSprite2D, gameCore.textureFontJpSet, gameCore.fontDictionary, 1216 - musicData.artist.Length * 32, 104, 32, 32, 0, Color.White, Color.White, musicData.artist);
			}

			//歌詞
			if (gameCore.taskLive.dispLyric) {
				telop.Draw(graphics, content, gameCore);
			}
		}

		//ボタンの色（A:緑 B:赤 X:青 Y:黄）の光とマジックサークルをダンサーから出す
		private void Burst (GameCore gameCore, Vector3 position, int button)
		{
			Texture2D[] textureLight = { gameCore.textureEnergyballG, gameCore.textureEnergyballR, gameCore.textureEnergyballB, gameCore.textureEnergyballY };
			Texture2D[] textureCircle = { gameCore.textureMagiccircleG, gameCore.textureMagiccircleR, gameCore.textureMagiccircleB, gameCore.textureMagiccircleY };
			// Up to eight lights are made. The loop stops early once the effect cache hands back
			// null, and the circle below is skipped the same way.
			for (int i = 0; i < 8; i++) {
				LiveObjectEffect_ID0000 light = (LiveObjectEffect_ID0000)gameCore.taskLive.liveObjectCacheEffect_ID0000.Get();
				if (light == null) {
					break;
				}
				light.Initialize(gameCore, position + new Vector3(0.0f, 100.0f, 0.0f), new Vector3(24.0f, 24.0f, 24.0f), 60, gameCore.random.Next(360), 150, 100, textureLight[button]);
				gameCore.taskLive.listEffect.Add(light);
			}
			LiveObjectEffect_ID0001 circle = (LiveObjectEffect_ID0001)gameCore.taskLive.liveObjectCacheEffect_ID0001.Get();
			if (circle != null) {
				circle.Initialize(gameCore, position + new Vector3(0.0f, 1.0f, 0.0f), new Vector3(100.0f, 100.0f, 100.0f), 60, textureCircle[button]);
				gameCore.taskLive.listEffect.Add(circle);
			}
		}
	}
}
