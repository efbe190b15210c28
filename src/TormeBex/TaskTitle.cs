/*
 * Runs the title screen: a three-entry menu, a hidden credits panel and, in trial mode, a
 * marketplace prompt. Start builds both panels under a bridge whose callback is Message and
 * activates the menu. Message reacts to Ok commands by recording a choice in uiCommand or by
 * swapping which panel is shown and active. Update checks uiCommand before passing input to the
 * UI, so a recorded choice switches to the setting task or exits the app on a later Update, and
 * isExit makes that happen once. Draw paints the background, the trial prompt, the UI and the
 * fade.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using TormeBex;

namespace TormeBex
{
    public class TaskTitle : TaskBase
    {
        private bool isExit;
        private UserInterfaceBridge uiBridge;
        private UserInterfaceList uiMain;
        private UserInterfaceText uiCredit;
        private GameCore gameCore;

        public InputManager inputManager = new InputManager();
        /// <summary>
        /// -1 means no choice yet; Message sets 0 for start and 1 for exit, and Update turns these
        /// into a task change.
        /// </summary>
        private int uiCommand = -1;
        /// <summary>
        /// Start appends both panels and End clears the list, so a Start that follows an End does
        /// not leave four entries.
        /// </summary>
        private List<UserInterfaceBase> uiList = new List<UserInterfaceBase>();

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="soundBank"></param>
        /// <param name="gameCore"></param>
        public void Start(GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
        {
            isExit = false;
            this.gameCore = gameCore;

            // 入力管理初期化
            inputManager.Initialize(gameCore.currentPlayerIndex);

            uiCommand = -1;

            // UIBridgeを親(有効)にしてUIMainを子にする
            uiBridge = new UserInterfaceBridge(Message);

            // UIの初期化
            uiMain = new UserInterfaceList();
            uiMain.SetOwner(uiBridge);
            uiMain.SetRect(144, 48, 376, 196);
            uiMain.SetStatus(UserInterfaceStatus.Show);
            uiMain.SetTextMode(UserInterfaceList.TextMode.FontDictionary);
            // Entry order fixes the indices Message receives in param2: 0 start, 1 credits, 2
            // exit.
            uiMain.Put("スタート");
            uiMain.Put("クレジット");
            uiMain.Put("終了");

            uiCredit = new UserInterfaceText();
            uiCredit.SetOwner(uiBridge);
            // Credits start hidden; Message shows them when the credits entry is chosen.
            uiCredit.SetStatus(UserInterfaceStatus.None);
            uiCredit.SetTextMode(UserInterfaceText.TextMode.FontDictionary);
            uiCredit.SetRect(96, 64, 1184, 656);
            uiCredit.Put("ファニーダンシング 制作スタッフ");
            uiCredit.Put("　");
            uiCredit.Put("■企画・プログラム・背景デザイン");
            uiCredit.Put("　山田　太郎");
            uiCredit.Put("■キャラクターデザイン");
            uiCredit.Put("　さくら");
            uiCredit.Put("■キャラクターモデリング・モーション");
            uiCredit.Put("　もみじ");
            uiCredit.Put("■音楽");
            uiCredit.Put("　あおいそら・ＴｅａｍＸＹ・ｐｉａｎｏｍａｎ");
            uiCredit.Put("■制作協力");
            uiCredit.Put("　鈴木　一郎");
            uiCredit.Put("　");
            uiCredit.Put("■制作");
            uiCredit.Put("　ほしぞら工房");

            uiList.Add(uiMain);
            uiList.Add(uiCredit);

            // The menu is passed as the active panel at start; Message later passes the credits
            // panel or the menu instead when it swaps them.
            UserInterfaceManager.Active(uiList, uiMain);
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="soundBank"></param>
        /// <param name="gameCore"></param>
        public void End(GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
        {
            // UI解放
            uiList.Clear();
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="soundBank"></param>
        /// <param name="gameCore"></param>
        /// <returns></returns>
        public TaskReturnVal Update(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
        {
            // 入力管理
            inputManager.Update();

            // ガイドが表示されている間は、下記処理を行わない
            if (Guide.IsVisible) return TaskReturnVal.None;

            // 体験版作を時にマーケットプレースに遷移
            if (Guide.IsTrialMode && inputManager.GetStateDown() == (int)InputButton.X)
            {
                // The == test needs X to be the only bit in the mask; with another button in the
                // same frame the UI gets the input instead. Even when no one is signed in, the
                // frame ends here and the UI is not updated.
                if (IsSignin(gameCore))
                {
                    Guide.ShowMarketplace(gameCore.currentPlayerIndex);
                }
                return TaskReturnVal.None;
            }

            // Once a transition has started, isExit blocks both further transitions and UI updates
            // for the rest of the task.
            if (isExit == false)
            {
                // プレイの状態を進める
                if (uiCommand == 0)
                {
                    isExit = true;
                    gameCore.taskManager.SetNextTask(gameCore.taskSetting);
                    return TaskReturnVal.ExitTask;
                }

                // アプリケーションを終了
                if (uiCommand == 1)
                {
                    // uiCommand 1 comes from the third menu entry, index 2, not the second.
                    isExit = true;
                    gameCore.taskManager.SetNextTask(null);
                    return TaskReturnVal.ExitApp;
                }

                // Runs only when no choice is pending; a choice recorded after the checks above is
                // acted on at the next Update.
                UserInterfaceManager.Update(gameTime, graphics, content, soundBank, gameCore, inputManager, uiList);
            }

            return TaskReturnVal.None;
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="soundBank"></param>
        /// <param name="gameCore"></param>
        public void Draw(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
        {
            // UI描画(背面)
            gameCore.drawManager.DrawSprite2D(graphics, content, gameCore.effectSprite2D, gameCore.textureTitle, 0, 0, 1280, 720, 0, 0, 1024, 1024, Color.White, SpriteAttribute.None);

            // 体験版の時はマーケットプレースへの誘導
            if (Guide.IsTrialMode && IsSignin(gameCore))
            {
                // The prompt is shown only for a signed-in player, which matches Update, where the
                // marketplace opens only after the same check.
                gameCore.drawManager.DrawText(graphics, content, gameCore.effectSprite2D, gameCore.textureFont, 64, 656, 20, 32, -4, Color.White, Color.White, "X Button : Show Marketplace");
            }

            // UI描画(前面)
            UserInterfaceManager.Draw(gameTime, graphics, content, soundBank, gameCore, uiList);

            // アプリケーションフェード描画
            if (gameCore.taskManager.GetStatus() != TaskManagerStatus.None)
            {
                // Same fade as the live task: the fade parameter times 255, truncated to a byte,
                // is the alpha of a black color.
                byte alpha = (byte)(gameCore.taskManager.GetFadeParam() * 255);
                gameCore.drawManager.DrawFade(graphics, content, gameCore.effectColor, new Color(0, 0, 0, alpha));
            }
        }

        /// <summary>
        /// 終了通知処理
        /// </summary>
        public void OnExiting()
        {
        }

        /// <summary>
        /// ユーザーインターフェースが発行したイベントを受け取る
        /// </summary>
        /// <param name="message"></param>
        /// <param name="userinterface"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        public void Message(UserInterfaceMessage message, UserInterfaceBase userinterface, int param1, int param2)
        {
            if (userinterface == uiMain)
            {
                if (message == UserInterfaceMessage.Command)
                {
                    if (param1 == (int)UserInterfaceCommand.Ok)
                    {
                        // param2 is the menu index: 0 records start, 2 records exit as uiCommand
                        // 1, and 1 swaps to the credits panel at once without waiting for Update.
                        if (param2 == 0)
                        {
                            this.uiCommand = 0;
                        }
                        else if (param2 == 2)
                        {
                            this.uiCommand = 1;
                        }
                        else if (param2 == 1)
                        {
                            uiMain.SetStatus(UserInterfaceStatus.None);
                            uiCredit.SetStatus(UserInterfaceStatus.Show);
                            UserInterfaceManager.Active(gameCore.taskTitle.uiList, uiCredit);
                        }
                    }
                }
            }
            else if (userinterface == uiCredit)
            {
                if (message == UserInterfaceMessage.Command)
                {
                    if (param1 == (int)UserInterfaceCommand.Ok)
                    {
                        // Any Ok on the credits panel hides it and makes the menu the shown and
                        // active panel again.
                        uiCredit.SetStatus(UserInterfaceStatus.None);
                        uiMain.SetStatus(UserInterfaceStatus.Show);
                        UserInterfaceManager.Active(gameCore.taskTitle.uiList, uiMain);
                    }
                }
            }
        }

        /// <summary>
        /// ゲームパッドがサインインされているかを判定する
        /// </summary>
        /// <param name="gameCore"></param>
        /// <returns></returns>
        private bool IsSignin(GameCore gameCore)
        {
            bool ret = false;
            // Returns true as soon as a signed-in gamer has the current player index; with no
            // signed-in gamers the result is false.
            foreach (var item in Gamer.SignedInGamers)
            {
                if (item.PlayerIndex == gameCore.currentPlayerIndex)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }
    }
}
