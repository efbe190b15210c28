/*
 * Drives the press-any-button start screen. Start clears the exit flag. Update does nothing while
 * the system Guide overlay is visible; otherwise it asks InputManager which controller pressed a
 * button. On the first press it records that controller as the current player, queues the title
 * task and returns ExitTask, and the exit flag then blocks any second transition until Start runs
 * again. Draw shows the title image with a centred prompt and, while the task manager is changing
 * tasks, covers the screen with a black overlay whose alpha follows the fade parameter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace TormeBex
{
    //---------------------------------------------------------------
    // タスク：スタートアップ
    //---------------------------------------------------------------
    public class TaskStartup : TaskBase
    {
		// ----- インスタンスメンバ -----
        // 出口
        private bool isExit;

        // ゲーム上で表示する文言
        private string stringPressAnyButton = "PRESS ANY BUTTON";

		/// <summary>
		/// タスク：スタートアップ
		/// </summary>
		public TaskStartup()
		{
		}

        /// <summary>
        /// タスク開始
        /// </summary>
        /// <param name="graphics">グラフィックスデバイスマネージャ</param>
        /// <param name="content">コンテンツマネージャ</param>
        /// <param name="soundBank">サウンドバンク</param>
        /// <param name="gameCore">ゲームコア</param>
        public void Start(GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
        {
            // ----- インスタンスメンバ -----
            // 出口をクリア
            this.isExit = false;
       }

        /// <summary>
        /// タスク終了
        /// </summary>
        /// <param name="graphics">グラフィックスデバイスマネージャ</param>
        /// <param name="content">コンテンツマネージャ</param>
        /// <param name="soundBank">サウンドバンク</param>
        /// <param name="gameCore">ゲームコア</param>
        public void End(GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
        {
        }

        /// <summary>
        /// タスク更新
        /// </summary>
        /// <param name="gameTime">ゲームタイム</param>
        /// <param name="graphics">グラフィックスデバイスマネージャ</param>
        /// <param name="content">コンテンツマネージャ</param>
        /// <param name="soundBank">サウンドバンク</param>
        /// <param name="gameCore">ゲームコア</param>
        /// <returns>タスクの戻り値</returns>
        public TaskReturnVal Update(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
        {
            // SignInの画面が出ている間は動作を止める
            if (Guide.IsVisible)
            {
                // Returning None while the overlay is up keeps the task alive without reading
                // input.
                return TaskReturnVal.None;
            }

            // 出口をチェック
            if (!this.isExit)
            {
                // 入力したプレイヤーをチェック
                int waitInput = InputManager.GetControlPlayerIndex();

                // いずれかのプレイヤーがボタンを押した
                if(waitInput >= 0 && waitInput <= 3)
                {
                    // タイトルへ行く
                    this.isExit = true;
                    // Only results 0 to 3 count as a press; they map to PlayerIndex One to Four,
                    // and any other value leaves the screen waiting.
                    gameCore.currentPlayerIndex = (PlayerIndex)waitInput;
                    // The title task is queued before ExitTask is returned to the caller.
                    gameCore.taskManager.SetNextTask(gameCore.taskTitle);
                    // Returned only once, because isExit is now set and later Update calls skip
                    // the input check.
                    return TaskReturnVal.ExitTask;
                }
            }

            // None is returned both while waiting and after the exit has already been requested.
            return TaskReturnVal.None;
        }

        /// <summary>
        /// タスク描画
        /// </summary>
        /// <param name="gameTime">ゲームタイム</param>
        /// <param name="graphics">グラフィックスデバイスマネージャ</param>
        /// <param name="content">コンテンツマネージャ</param>
        /// <param name="soundBank">サウンドバンク</param>
        /// <param name="gameCore">ゲームコア</param>
        public void Draw(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
        {
            // タイトル画面と文言を描画
            gameCore.drawManager.DrawSprite2D(graphics, content, gameCore.effectSprite2D, gameCore.textureTitle, 0, 0, 1280, 720, 0, 0, 1024, 1024, Color.White, SpriteAttribute.None);
            // The text is centred on x = 640 using 16 pixels per character: the 16-character
            // prompt gives 640 − 128 = 512.
            gameCore.drawManager.DrawText(graphics, content, gameCore.effectSprite2D, gameCore.textureFont, 640- stringPressAnyButton.Length*16/2, 450, 20, 32, -4, Color.White, Color.White, stringPressAnyButton);

            // タスクステータスが立っている時、画面全体をフェード描画
            if (gameCore.taskManager.GetStatus() != TaskManagerStatus.None)
            {
                // The fade parameter is scaled to a byte alpha, so 0.5 gives 127 (127.5 truncated)
                // and 1 gives fully opaque black.
                byte alpha = (byte)(gameCore.taskManager.GetFadeParam() * 255);
                // Drawn last, so the fade covers both the title image and the text.
                gameCore.drawManager.DrawFade(graphics, content, gameCore.effectColor, new Color(0,0,0, alpha));
            }
        }

        /// <summary>
        /// タスク アセンブリが分離状態になるときに呼ばれるイベント
        /// </summary>
        public void OnExiting()
        {
        }
    }
}
