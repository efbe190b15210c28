/*
 * A framed panel that lists strings one per row. Put appends a string and Clear empties the list.
 * Draw draws the frame and then each row, in the plain font or in the Japanese font set through
 * fontDictionary, depending on textMode. Decide and Cancel inputs become Ok and Cancel commands
 * sent to itself, which the base class forwards to the owner.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace TormeBex
{
		/// <summary>
		/// テキスト表示ユーザーインターフェース
		/// </summary>
		public class UserInterfaceText : UserInterfaceBase
		{
				/// <summary>
				/// Normal is the field's default until SetTextMode is called.
				/// </summary>
				public enum TextMode
				{
					Normal,
					FontDictionary
				}

				// テキストモード
				private TextMode textMode;

				// テキスト
				private List<string> item = new List<string>();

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
						foreach (string text in item) {
								if (textMode == TextMode.Normal) {
										gameCore.drawManager.DrawText(graphics, content, gameCore.effectSprite2D, gameCore.textureFont, left_, top_, 20, 32, -4, Color.White, Color.White, text);
								} else if (textMode == TextMode.FontDictionary) {
										gameCore.drawManager.DrawText(graphics, content, gameCore.effectSprite2D, gameCore.textureFontJpSet, gameCore.fontDictionary, left_, top_, 32, 32, 0, Color.White, Color.White, text);
								}
								// Rows are 36 pixels apart: with top 100 they start at 122, 158
								// and 194.
								top_ += 36;
						}
				}

				/// 入力通知
				public override void Message(UserInterfaceMessage message, UserInterfaceBase userinterface, int param1, int param2)
				{
						// 基底クラス処理
						base.Message(message, userinterface, param1, param2);

						if (message == UserInterfaceMessage.Input) {
								if (param1 == (int)Operate.Decide) {
										// This re-enters Message as a Command, which the override
										// ignores and the base class forwards to the owner.
										SendMessage(UserInterfaceMessage.Command, ((int)UserInterfaceCommand.Ok), 0);						// コマンド（決定）
								} else if (param1 == (int)Operate.Cancel) {
										SendMessage(UserInterfaceMessage.Command, ((int)UserInterfaceCommand.Cancel), 0);					// コマンド（キャンセル）
								}
						}
				}

				// クリア
				public void Clear()
				{
						item.Clear();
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
		}
}
