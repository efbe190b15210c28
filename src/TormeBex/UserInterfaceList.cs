/*
 * Draws a framed, scrollable list of strings with a nine-slice cursor on the selected row, and
 * turns input messages into Ok, Cancel and Cursor commands carrying the item's absolute index. A
 * Size message fixes the cursor columns and how many 36-pixel rows fit. select is the cursor row
 * inside that window and display is the index of the first visible item, so select + display is
 * the chosen item. Items are added with Put and dropped with Clear, which also returns to the top.
 */
using System;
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
		public class UserInterfaceList : UserInterfaceBase
		{
				public enum TextMode
				{
					Normal,
					FontDictionary
				}

				// テキストモード
				private TextMode textMode;

				// 選択
				private int select = 0;

				// ディスプレイ情報
				private int display = 0;
				private int displayMax = 0;

				// リスト
				private List<string> item = new List<string>();

				// カーソル
				private float[] x = new float[4];
				private float[] y = new float[4];
				/// <summary>
				/// Texture offsets of the cursor's nine-slice cuts, set in the constructor:
				/// 16-pixel corners around a 32-pixel middle. x holds the matching screen columns
				/// and y the rows.
				/// </summary>
				private float[] t = new float[4];

				// コンストラクタ
				public UserInterfaceList()
				{
						t[0] = 0;
						t[1] = 16;
						t[2] = 48;
						t[3] = 64;
				}

				/// <summary>
				/// 更新処理
				/// </summary>
				public override void Update(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
				{
				}

				/// <summary>
				/// 描画処理
				/// </summary>
				public override void Draw(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
				{
						DrawFrame(gameTime, graphics, content, soundBank, gameCore);

						int left_ = left + 20;
						int top_ = top + 20 + 2;
						for (int i = display; i < (display + displayMax); i++) {
								// Stops at the last item when the list is shorter than the window,
								// so an empty list draws only its frame.
								if (i == item.Count) {
										break;
								}
								// Only the selected row of an active list gets the cursor, and it
								// is drawn before the text so the text stays on top. Its rows span
								// 48 pixels, starting 8 pixels above the row's text, with 16-pixel
								// top and bottom bands.
								if (i == (select + display) && (status & UserInterfaceStatus.Active) != 0) {
										y[0] = top_ - 2 - 6;
										y[1] = y[0] + 16;
										y[2] = y[0] + 32 + 4 + 12 - 16;
										y[3] = y[0] + 32 + 4 + 12;
										for (int j = 0; j < 3; j++) {
												for (int k = 0; k < 3; k++) {
														gameCore.drawManager.DrawSprite2D(graphics, content, gameCore.effectSprite2D, gameCore.textureUserinterfaceCursor, (int)x[k], (int)y[j], (int)(x[k + 1] - x[k]), (int)(y[j + 1] - y[j]), (int)t[k], (int)t[j], (int)(t[k + 1] - t[k]), (int)(t[j + 1] - t[j]), Color.White, SpriteAttribute.None);
												}
										}
								}
								if (textMode == TextMode.Normal) {
										gameCore.drawManager.DrawText(graphics, content, gameCore.effectSprite2D, gameCore.textureFont, left_, top_, 20, 32, -4, Color.White, Color.White, item[i]);
								} else if (textMode == TextMode.FontDictionary) {
										gameCore.drawManager.DrawText(graphics, content, gameCore.effectSprite2D, gameCore.textureFontJpSet, gameCore.fontDictionary, left_, top_, 32, 32, 0, Color.White, Color.White, item[i]);
								}
								top_ += 36;
						}
				}

				/// 入力通知
				public override void Message(UserInterfaceMessage message, UserInterfaceBase userinterface, int param1, int param2)
				{
						bool isCursor = false;

						// 基底クラス処理
						base.Message(message, userinterface, param1, param2);

						if (message == UserInterfaceMessage.Size) {
								x[0] = left + 8;
								x[1] = left + 8 + 16;
								x[2] = right - 8 - 16;
								x[3] = right - 8;
								// Rows are 36 pixels between 20-pixel margins: with top 48 and
								// bottom 448, (448 - 48 - 40) / 36 = 10.
								displayMax = (bottom - top - 40) / 36;
						} else if (message == UserInterfaceMessage.Input) {
								if (param1 == (int)Operate.Decide) {
										SendMessage(UserInterfaceMessage.Command, ((int)UserInterfaceCommand.Ok), (select + display));												// コマンド（決定）
										SendMessage(UserInterfaceMessage.Sound, ((int)UserInterfaceSound.System), ((int)UserInterfaceSystemSound.Decide));							// 音
										return;
								} else if (param1 == (int)Operate.Cancel) {
										SendMessage(UserInterfaceMessage.Command, ((int)UserInterfaceCommand.Cancel), 0);										// コマンド（キャンセル）
										SendMessage(UserInterfaceMessage.Sound, ((int)UserInterfaceSound.System), ((int)UserInterfaceSystemSound.Cancel));						// 音
										return;

								}
								// リストスクロール
								if (item.Count <= displayMax) {
										if (param1 == (int)Operate.Up) {
												if (select > 0) {
														select--;
														isCursor = true;
												}
										} else if (param1 == (int)Operate.Down) {
												if (select < (item.Count - 1)) {
														select++;
														isCursor = true;
												}
										}
								} else {
										// Otherwise select moves within the window and display
										// scrolls at its edges, between 0 and Count - displayMax.
										// With 12 items and 10 rows, Down at select 9 and display
										// 0 gives display 1, which is item 10.
										if (param1 == (int)Operate.Up) {
												if (select > 0) {
														select--;
														isCursor = true;
												} else if (display > 0) {
														display--;
														isCursor = true;
												}
										} else if (param1 == (int)Operate.Down) {
												if (select < (displayMax - 1)) {
														select++;
														isCursor = true;
												} else if (display < (item.Count - displayMax)) {
														display++;
														isCursor = true;
												}
										}
								}
								// Nothing is sent when the cursor could not move, so presses at
								// either end make no sound.
								if (isCursor) {
										SendMessage(UserInterfaceMessage.Command, ((int)UserInterfaceCommand.Cursor), (select + display));						// コマンド（カーソル）
										SendMessage(UserInterfaceMessage.Sound, ((int)UserInterfaceSound.System), ((int)UserInterfaceSystemSound.Change));						// 音
								}
						}
				}

				// クリア
				public void Clear()
				{
						item.Clear();
						select = 0;
						display = 0;
				}

				// 格納
				public void Put(string item)
				{
						this.item.Add(item);
				}

				// テキストモード設定
				public void SetTextMode(TextMode textMode)
				{
						this.textMode = textMode;
				}

				/// <summary>
				/// 選択取得
				/// </summary>
				/// <returns>The select.</returns>
				public int GetSelect()
				{
						// Returns the absolute item index, the same value sent with Ok and Cursor
						// commands.
						return (select + display);
				}
		}
}
