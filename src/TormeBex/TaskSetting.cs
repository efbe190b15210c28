/*
 * Runs a settings menu whose choices are written into gameCore.taskLive before the game switches
 * to that task or to taskTitle. Start builds a main menu, a summary text panel and pop-up lists
 * for the song, each dancer's costume and three on/off options, all wired to Message through one
 * UserInterfaceBridge, and then fills the summary. Each Ok in a pop-up stores the chosen row into
 * taskLive and rebuilds the summary. Update samples input and drives the UI. When Message has
 * recorded the start or back-to-title command in uiCommand, Update names the next task to the task
 * manager and returns ExitTask to begin the fade-out.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace TormeBex
{
		/// <summary>
		/// 設定メインリストのコマンド（リストの並び順）
		/// </summary>
		public enum EnumCommand
		{
				/// <summary>
				/// The order must match the Put calls on uiMain in Start, because Message compares
				/// the chosen row index against these values.
				/// </summary>
				Music,
				CostumeCenter,
				CostumeLeft,
				CostumeRight,
				AutoCamera,
				DispRhythm,
				DispMusicInfo,
				DispLyric,
				Battle,
				Title,
		}

		/// <summary>
		/// ダンサーの並び
		/// </summary>
		public enum EnumMember
		{
				/// <summary>
				/// Used as indices into gameCore.taskLive.materialSetNo; Message derives the same
				/// 0, 1 and 2 by subtracting CostumeCenter from the menu row.
				/// </summary>
				Center,
				Left,
				Right,
		}

		/// <summary>
		/// Start must run before Update or Draw, since it assigns gameCore, telop and the widgets
		/// those methods use.
		/// </summary>
		public class TaskSetting : TaskBase
		{
				// 入力管理
				public InputManager inputManager = new InputManager();

				// バック復帰する
				private bool isExit = false;

				// UI操作管理
				private int uiCommand = -1;
				/// <summary>
				/// Every widget is registered here in Start and the list is cleared in End, so each
				/// visit to the screen starts with a fresh set instead of piling up copies.
				/// </summary>
				private List<UserInterfaceBase> uiList = new List<UserInterfaceBase>();

				// テロップ
				private string stringTelop = "ファニーダンシングの世界へようこそ！歌とダンスが大好きなきつねの女の子が住む世界「フェザーテイルランド」でリズムに乗って楽しく踊りましょう！　　　操作方法…ＡＢＸＹボタン：ダンスアクション　十字キー：カメラ切り替え　左スティック：カメラ移動";
				/// <summary>
				/// Horizontal position passed to DrawText for the telop string in Draw.
				/// </summary>
				private int telopDisp;
				private int telopMax;

				// UIコスチュームID
				private int uiCostumeId;

				// UIブリッジ
				private UserInterfaceBridge uiBridge;

				// UIメイン
				private UserInterfaceList uiMain;
				// UI設定
				private UserInterfaceText uiSetting;

				// UIミュージック
				private UserInterfaceList uiMusic;

				// UIオートカメラ
				private UserInterfaceList uiCamera;

				// UI表示リズム
				private UserInterfaceList uiDispRhythm;

				// UI表示楽曲情報
				private UserInterfaceList uiDispMusicInfo;

				// UI表示歌詞
				private UserInterfaceList uiDispLyric;

				/// <summary>
				/// コスチューム
				/// </summary>
				private UserInterfaceList uiCostume;

				// テロップ
				private Telop telop;

				// ゲームコア
				private GameCore gameCore;

				/// <summary>
				/// 開始通知
				/// </summary>
				public void Start(GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
				{
						// Start runs on every entry to this task, so per-visit state such as
						// isExit and uiCommand is reset here rather than relying on field
						// initialisers.
						isExit = false;

						telopDisp = 1280;
						telopMax = -3840;

						this.gameCore = gameCore;

						// 入力管理初期化
						inputManager.Initialize(gameCore.currentPlayerIndex);

						// ミュージックライブラリ初期化
						gameCore.musicLibrary.Initialize(gameCore);

						// コスチュームライブラリ初期化
						gameCore.costumeLibrary.Initialize(gameCore);

						// UI操作管理
						uiCommand = -1;
						// Every widget reports through this bridge to Message, which sets
						// uiCommand for Update to act on.
						uiBridge = new UserInterfaceBridge(Message);

						// UIメイン
						uiMain = new UserInterfaceList();
						uiMain.SetOwner(uiBridge);
						uiMain.SetRect(112, 48, 472, 448);
						// The main menu is the only widget shown at the start; the pop-up lists
						// below begin hidden with status None and are shown from Message.
						uiMain.SetStatus(UserInterfaceStatus.Show);
						uiMain.SetTextMode(UserInterfaceList.TextMode.FontDictionary);
						// There are ten entries, one per EnumCommand value, in the same order.
						uiMain.Put("ミュージック");
						uiMain.Put("コスチューム（中央）");
						uiMain.Put("コスチューム（左）");
						uiMain.Put("コスチューム（右）");
						uiMain.Put("オートカメラ");
						uiMain.Put("リズム表示");
						uiMain.Put("楽曲情報表示");
						uiMain.Put("歌詞表示");
						uiMain.Put("ライブスタート");
						uiMain.Put("タイトルへ戻る");

						// UI設定
						uiSetting = new UserInterfaceText();
						uiSetting.SetOwner(uiBridge);
						uiSetting.SetStatus(UserInterfaceStatus.Show);
						uiSetting.SetTextMode(UserInterfaceText.TextMode.FontDictionary);
						uiSetting.SetRect(528, 68, 1176, 612);

						// UIミュージック
						uiMusic = new UserInterfaceList();
						uiMusic.SetOwner(uiBridge);
						uiMusic.SetStatus(UserInterfaceStatus.None);
						uiMusic.SetTextMode(UserInterfaceList.TextMode.FontDictionary);
						uiMusic.SetRect(184, 128, 1024, 384);
						// There is one row per song, so a row index is also the musicId that
						// Message stores.
						foreach (MusicData item in gameCore.musicLibrary.musicList) {
								uiMusic.Put(item.music);
						}

						// UIオートカメラ
						uiCamera = new UserInterfaceList();
						uiCamera.SetOwner(uiBridge);
						uiCamera.SetStatus(UserInterfaceStatus.None);
						uiCamera.SetTextMode(UserInterfaceList.TextMode.FontDictionary);
						uiCamera.SetRect(184, 248, 384, 360);
						// Message maps row 0 to true and row 1 to false; the three lists below use
						// the same pair.
						uiCamera.Put("あり");
						uiCamera.Put("なし");

						// UI表示リズム
						uiDispRhythm = new UserInterfaceList();
						uiDispRhythm.SetOwner(uiBridge);
						uiDispRhythm.SetStatus(UserInterfaceStatus.None);
						uiDispRhythm.SetTextMode(UserInterfaceList.TextMode.FontDictionary);
						uiDispRhythm.SetRect(184, 284, 384, 396);
						uiDispRhythm.Put("あり");
						uiDispRhythm.Put("なし");

						// UI表示楽曲情報
						uiDispMusicInfo = new UserInterfaceList();
						uiDispMusicInfo.SetOwner(uiBridge);
						uiDispMusicInfo.SetStatus(UserInterfaceStatus.None);
						uiDispMusicInfo.SetTextMode(UserInterfaceList.TextMode.FontDictionary);
						uiDispMusicInfo.SetRect(184, 320, 384, 432);
						uiDispMusicInfo.Put("あり");
						uiDispMusicInfo.Put("なし");

						// UI表示歌詞
						uiDispLyric = new UserInterfaceList();
						uiDispLyric.SetOwner(uiBridge);
						uiDispLyric.SetStatus(UserInterfaceStatus.None);
						uiDispLyric.SetTextMode(UserInterfaceList.TextMode.FontDictionary);
						uiDispLyric.SetRect(184, 356, 384, 468);
						uiDispLyric.Put("あり");
						uiDispLyric.Put("なし");

						// UIコスチューム
						uiCostume = new UserInterfaceList();
						uiCostume.SetOwner(uiBridge);
						uiCostume.SetStatus(UserInterfaceStatus.None);
						uiCostume.SetTextMode(UserInterfaceList.TextMode.FontDictionary);
						uiCostume.SetRect(184, 168, 704, 388);
						// There is one row per costume, so a row index is the material set number
						// stored for a dancer.
						foreach (CostumeData item in gameCore.costumeLibrary.costumeList) {
								uiCostume.Put(item.name);
						}

						// UIリスト登録
						uiList.Add(uiMain);
						uiList.Add(uiSetting);
						uiList.Add(uiMusic);
						uiList.Add(uiCostume);
						uiList.Add(uiCamera);
						uiList.Add(uiDispRhythm);
						uiList.Add(uiDispMusicInfo);
						uiList.Add(uiDispLyric);

						// UI有効化
						UserInterfaceManager.Active(uiList, uiMain);

						// テロップ
						telop = new Telop();
						telop.SetString(stringTelop);

						// 設定更新
						UpdateSetting();
				}

				/// <summary>
				/// 終了通知
				/// </summary>
				public void End(GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
				{
						// UI後始末
						uiList.Clear();
				}

				/// <summary>
				/// 更新処理
				/// </summary>
				/// <remarks>
				/// TaskReturnVal.Noneなら継続、TaskReturnVal.ExitTaskならタスク終了。
				/// </remarks>
				public TaskReturnVal Update(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
				{
						// 入力サンプリング
						inputManager.Update();

						// ガイド表示中ガード
						if (Guide.IsVisible) {
								// While the system guide is up, input is still sampled, but the
								// telop, the exit check and the UI are all frozen for that frame.
								return TaskReturnVal.None;
						}

						// テロップ
						telop.Update(gameCore);

						// 終了操作
						if (!isExit) {
								// isExit makes the switch happen once. After ExitTask is returned,
								// later frames neither return it again, which would restart the
								// manager's fade-out, nor feed input to the UI during the fade.
								if (uiCommand == 0) {
										isExit = true;
										// The next task must be set before ExitTask is returned,
										// since the manager starts it when the fade-out ends.
										gameCore.taskManager.SetNextTask(gameCore.taskLive);
										return TaskReturnVal.ExitTask;
								} else if (uiCommand == 1) {
										isExit = true;
										gameCore.taskManager.SetNextTask(gameCore.taskTitle);
										return TaskReturnVal.ExitTask;
								}

								// 更新
								UserInterfaceManager.Update(gameTime, graphics, content, soundBank, gameCore, inputManager, uiList);
						}

						return TaskReturnVal.None;
				}

				/// <summary>
				/// 描画処理
				/// </summary>
				public void Draw(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
				{
						// トップカラーと背景
						gameCore.drawManager.DrawSprite2D(graphics, content, gameCore.effectSprite2D, gameCore.textureMusicselect, 0, 0, 1280, 720, 0, 0, 1024, 1024, Color.Gray, SpriteAttribute.None);

						// テロップ
						telop.Draw(graphics, content, gameCore);
						// The same string is also drawn here directly at x = telopDisp and y = 640
						// with 32-pixel glyphs.
						gameCore.drawManager.DrawText(graphics, content, gameCore.effectSprite2D, gameCore.textureFontJpSet, gameCore.fontDictionary, telopDisp, 640, 32, 32, 0, Color.White, Color.White, stringTelop);

						// UI描画
						UserInterfaceManager.Draw(gameTime, graphics, content, soundBank, gameCore, uiList);

						// フェード処理
						if (gameCore.taskManager.GetStatus () != TaskManagerStatus.None) {
								// The fade overlay goes last so it darkens everything drawn above
								// it; a GetFadeParam of 0.5 gives 127.5, which the byte cast
								// truncates to alpha 127.
								byte param = (byte)(gameCore.taskManager.GetFadeParam () * 255);
								gameCore.drawManager.DrawFade (graphics, content, gameCore.effectColor, new Color (0, 0, 0, param));
						}
				}

				/// OnExiting通知
				public void OnExiting()
				{
				}

				/// <summary>
				/// メッセージ受信
				/// </summary>
				/// <param name='message'>
				/// 種別
				/// </param>
				/// <param name='param1'>
				/// パラメータ１
				/// </param>
				/// <param name='param2'>
				/// パラメータ２
				/// </param>
				public void Message(UserInterfaceMessage message, UserInterfaceBase userinterface, int param1, int param2)
				{
						// メインコマンド
						if (userinterface == uiMain) {
								// Only an Ok command from the main menu acts; Cursor, Cancel and
								// other messages from it fall through with no effect.
								if (message == UserInterfaceMessage.Command && param1 == (int)UserInterfaceCommand.Ok) {
										// ミュージック
										if (param2 == (int)EnumCommand.Music) {
												uiMusic.SetStatus(UserInterfaceStatus.Show);
												// Each pop-up is made visible before it is
												// activated; closing it later sets its status back
												// to None and activates uiMain again.
												UserInterfaceManager.Active (uiList, uiMusic);
												return;
										} else if (param2 == (int)EnumCommand.CostumeCenter) {
												// Turns the menu row into a dancer index:
												// CostumeCenter 1, CostumeLeft 2 and CostumeRight 3
												// give 0, 1 and 2, matching EnumMember.
												uiCostumeId = param2 - (int)EnumCommand.CostumeCenter;					// コスチュームID設定
												uiCostume.SetStatus(UserInterfaceStatus.Show);
												UserInterfaceManager.Active (uiList, uiCostume);
												return;
										} else if (param2 == (int)EnumCommand.CostumeLeft) {
												uiCostumeId = param2 - (int)EnumCommand.CostumeCenter;					// コスチュームID設定
												uiCostume.SetStatus(UserInterfaceStatus.Show);
												UserInterfaceManager.Active (uiList, uiCostume);
												return;
										} else if (param2 == (int)EnumCommand.CostumeRight) {
												uiCostumeId = param2 - (int)EnumCommand.CostumeCenter;					// コスチュームID設定
												uiCostume.SetStatus(UserInterfaceStatus.Show);
												UserInterfaceManager.Active (uiList, uiCostume);
												return;
										} else if (param2 == (int)EnumCommand.AutoCamera) {
												uiCamera.SetStatus(UserInterfaceStatus.Show);
												UserInterfaceManager.Active (uiList, uiCamera);
												return;
										} else if (param2 == (int)EnumCommand.DispRhythm) {
												uiDispRhythm.SetStatus(UserInterfaceStatus.Show);
												UserInterfaceManager.Active (uiList, uiDispRhythm);
												return;
										} else if (param2 == (int)EnumCommand.DispMusicInfo) {
												uiDispMusicInfo.SetStatus(UserInterfaceStatus.Show);
												UserInterfaceManager.Active (uiList, uiDispMusicInfo);
												return;
										} else if (param2 == (int)EnumCommand.DispLyric) {
												uiDispLyric.SetStatus(UserInterfaceStatus.Show);
												UserInterfaceManager.Active (uiList, uiDispLyric);
												return;
										} else if (param2 == (int)EnumCommand.Battle) {
												// Start and back-to-title only record the choice
												// here; Update performs the switch on its next call.
												uiCommand = 0;
												return;
										} else if (param2 == (int)EnumCommand.Title) {
												uiCommand = 1;
												return;
										}
								}
						// ミュージック
						} else if (userinterface == uiMusic) {
								if (message == UserInterfaceMessage.Command) {
										if (param1 == (int)UserInterfaceCommand.Ok) {
												// The row index is used directly as the music ID,
												// which UpdateSetting then uses to index musicList.
												gameCore.taskLive.musicId = param2;															// ミュージックID設定
												uiMusic.SetStatus(UserInterfaceStatus.None);
												UserInterfaceManager.Active (uiList, uiMain);
												UpdateSetting();
												return;
										} else if (param1 == (int)UserInterfaceCommand.Cancel) {
												// Cancel hides the pop-up and returns to the main
												// menu without touching taskLive, so the summary
												// needs no rebuild.
												uiMusic.SetStatus(UserInterfaceStatus.None);
												UserInterfaceManager.Active (uiList, uiMain);
												return;
										}
								}
						// オートカメラ
						} else if (userinterface == uiCamera) {
								if (message == UserInterfaceMessage.Command) {
										if (param1 == (int)UserInterfaceCommand.Ok) {
												// Row 0 sets the flag and row 1 clears it; any other
												// row leaves the flag unchanged but still closes the
												// list.
												if (param2 == 0) {
														gameCore.taskLive.autoCamera = true;
												} else if (param2 == 1) {
														gameCore.taskLive.autoCamera = false;
												}
												uiCamera.SetStatus(UserInterfaceStatus.None);
												UserInterfaceManager.Active (uiList, uiMain);
												UpdateSetting();
												return;
										} else if (param1 == (int)UserInterfaceCommand.Cancel) {
												uiCamera.SetStatus(UserInterfaceStatus.None);
												UserInterfaceManager.Active (uiList, uiMain);
												return;
										}
								}
						// 表示リズム
						} else if (userinterface == uiDispRhythm) {
								if (message == UserInterfaceMessage.Command) {
										if (param1 == (int)UserInterfaceCommand.Ok) {
												// This uses the same row-to-flag mapping as the
												// camera list, here for the rhythm display.
												if (param2 == 0) {
														gameCore.taskLive.dispRhythm = true;
												} else if (param2 == 1) {
														gameCore.taskLive.dispRhythm = false;
												}
												uiDispRhythm.SetStatus(UserInterfaceStatus.None);
												UserInterfaceManager.Active (uiList, uiMain);
												UpdateSetting();
												return;
										} else if (param1 == (int)UserInterfaceCommand.Cancel) {
												uiDispRhythm.SetStatus(UserInterfaceStatus.None);
												UserInterfaceManager.Active (uiList, uiMain);
												return;
										}
								}
						// 表示楽曲情報
						} else if (userinterface == uiDispMusicInfo) {
								if (message == UserInterfaceMessage.Command) {
										if (param1 == (int)UserInterfaceCommand.Ok) {
												if (param2 == 0) {
														gameCore.taskLive.dispMusicInfo = true;
												} else if (param2 == 1) {
														gameCore.taskLive.dispMusicInfo = false;
												}
												uiDispMusicInfo.SetStatus(UserInterfaceStatus.None);
												UserInterfaceManager.Active (uiList, uiMain);
												UpdateSetting();
												return;
										} else if (param1 == (int)UserInterfaceCommand.Cancel) {
												uiDispMusicInfo.SetStatus(UserInterfaceStatus.None);
												UserInterfaceManager.Active (uiList, uiMain);
												return;
										}
								}
						// 表示歌詞
						} else if (userinterface == uiDispLyric) {
								if (message == UserInterfaceMessage.Command) {
										if (param1 == (int)UserInterfaceCommand.Ok) {
												if (param2 == 0) {
														gameCore.taskLive.dispLyric = true;
												} else if (param2 == 1) {
														gameCore.taskLive.dispLyric = false;
												}
												uiDispLyric.SetStatus(UserInterfaceStatus.None);
												UserInterfaceManager.Active (uiList, uiMain);
												UpdateSetting();
												return;
										} else if (param1 == (int)UserInterfaceCommand.Cancel) {
												uiDispLyric.SetStatus(UserInterfaceStatus.None);
												UserInterfaceManager.Active (uiList, uiMain);
												return;
										}
								}
						// コスチューム
						} else if (userinterface == uiCostume) {
								if (message == UserInterfaceMessage.Command) {
										if (param1 == (int)UserInterfaceCommand.Ok) {
												// Stores the costume row for the dancer picked in
												// the main menu; uiCostumeId still holds that dancer
												// from the Ok that opened this list.
												gameCore.taskLive.materialSetNo[uiCostumeId] = param2;																															// コスチュームID設定
												uiCostume.SetStatus(UserInterfaceStatus.None);
												UserInterfaceManager.Active (uiList, uiMain);
												UpdateSetting();
												return;
										} else if (param1 == (int)UserInterfaceCommand.Cancel) {
												uiCostume.SetStatus(UserInterfaceStatus.None);
												UserInterfaceManager.Active (uiList, uiMain);
												return;
										}
								}
						}
				}

				/// <summary>
				/// 設定更新
				/// </summary>
				private void UpdateSetting()
				{
						// Rebuilds the summary panel from taskLive every time, so it reflects
						// whatever Message has just written; it is called at the end of Start and
						// after each Ok in a pop-up.
						uiSetting.Clear();
						uiSetting.Put("■ミュージック");
						// musicId and each materialSetNo entry are used as indices, so they must
						// be in range for musicList and costumeList.
						MusicData musicData = (MusicData)gameCore.musicLibrary.musicList[gameCore.taskLive.musicId];
						uiSetting.Put("　" + musicData.music);
						uiSetting.Put("■アーティスト");
						uiSetting.Put("　" + musicData.artist);
						uiSetting.Put("■コスチューム");
						// Costumes are listed in EnumMember order: centre, left, right.
						CostumeData costumeData = (CostumeData)gameCore.costumeLibrary.costumeList[gameCore.taskLive.materialSetNo[(int)EnumMember.Center]];
						uiSetting.Put("　中央：" + costumeData.name);
						costumeData = (CostumeData)gameCore.costumeLibrary.costumeList[gameCore.taskLive.materialSetNo[(int)EnumMember.Left]];
						uiSetting.Put("　左　：" + costumeData.name);
						costumeData = (CostumeData)gameCore.costumeLibrary.costumeList[gameCore.taskLive.materialSetNo[(int)EnumMember.Right]];
						uiSetting.Put("　右　：" + costumeData.name);
						uiSetting.Put("■オートカメラ");
						uiSetting.Put("　" + (gameCore.taskLive.autoCamera ? "あり" : "なし"));
						uiSetting.Put("■表示設定");
						uiSetting.Put("　リズム　：" + (gameCore.taskLive.dispRhythm   ? "あり" : "なし"));
						uiSetting.Put("　楽曲情報：" + (gameCore.taskLive.dispMusicInfo? "あり" : "なし"));
						uiSetting.Put("　歌詞　　：" + (gameCore.taskLive.dispLyric    ? "あり" : "なし"));
				}
		}
}
