/*
 * Base for framed UI panels, holding a status bit set, a pixel rectangle and an optional owner.
 * Message sets or clears the Active bit from an Active message, and passes Command and Sound
 * messages up to the owner. Subclasses override Message and call this base. SetRect stores the
 * rectangle and then sends Size through Message, so overrides can react to it. DrawFrame draws a
 * nine-cell border whose 16-pixel corners keep their size while the edges and middle stretch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace TormeBex
{
		/// <summary>
		/// ユーザーインターフェースの基底クラス
		/// </summary>
		public abstract class UserInterfaceBase
		{
				// 状態
				public UserInterfaceStatus status;

				// 矩形
				protected int left;
				protected int top;
				protected int right;
				protected int bottom;

				// オーナー（コマンドと音の通知先）
				private UserInterfaceBase owner;

				// 枠のテクスチャ座標
				private static readonly int[] t = { 0, 16, 48, 64 };

				/// <summary>
				/// 更新処理
				/// </summary>
				public abstract void Update(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore);

				/// <summary>
				/// 描画処理
				/// </summary>
				public abstract void Draw(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore);

				/// <summary>
				/// メッセージ受信
				/// </summary>
				public virtual void Message(UserInterfaceMessage message, UserInterfaceBase userinterface, int param1, int param2)
				{
						if (message == UserInterfaceMessage.Active) {
								if (param1 != 0) {
										status |= UserInterfaceStatus.Active;
								} else {
										status &= ~UserInterfaceStatus.Active;
								}
						} else if (message == UserInterfaceMessage.Command || message == UserInterfaceMessage.Sound) {
								// オーナーへ通知
								if (owner != null) {
										// The original sender is passed on unchanged, and an owner
										// with its own owner forwards again, so a Command can
										// climb several levels.
										owner.Message(message, userinterface, param1, param2);
								}
						}
				}

				/// <summary>
				/// 自分へメッセージを送る
				/// </summary>
				public void SendMessage(UserInterfaceMessage message, int param1, int param2)
				{
						// Goes through the virtual Message, so a subclass override also sees
						// messages a panel sends to itself.
						Message(message, this, param1, param2);
				}

				// オーナー設定
				public void SetOwner(UserInterfaceBase owner)
				{
						this.owner = owner;
				}

				// 状態設定
				public void SetStatus(UserInterfaceStatus status)
				{
						this.status = status;
				}

				// 矩形設定
				public void SetRect(int left, int top, int right, int bottom)
				{
						this.left = left;
						this.top = top;
						this.right = right;
						this.bottom = bottom;
						SendMessage(UserInterfaceMessage.Size, 0, 0);
				}

				/// <summary>
				/// 枠を９分割で描画
				/// </summary>
				protected void DrawFrame(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
				{
						// Edges of the nine cells: left 100 and right 300 give 100, 116, 284, 300.
						// The corners stay 16 pixels wide, and the middle stretches the 32-pixel
						// source span t[1]..t[2] to 168.
						int[] x = { left, left + 16, right - 16, right };
						int[] y = { top, top + 16, bottom - 16, bottom };
						for (int j = 0; j < 3; j++) {
								for (int k = 0; k < 3; k++) {
										gameCore.drawManager.DrawSprite2D(graphics, content, gameCore.effectSprite2D, gameCore.textureUserinterfaceFrame, x[k], y[j], x[k + 1] - x[k], y[j + 1] - y[j], t[k], t[j], t[k + 1] - t[k], t[j + 1] - t[j], Color.White, SpriteAttribute.None);
								}
						}
				}
		}
}
