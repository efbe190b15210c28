/*
 * Routes controller input to a stack of user interfaces, where list order is stacking order and
 * the last element is the top. Update turns at most one newly pressed button per call into an
 * Operate code and sends it as an Input message to the top interface if that interface is active.
 * It then updates every shown interface. Draw draws shown interfaces in list order, so later ones
 * appear on top. Active sends a deactivation message to every active interface, moves the chosen
 * one to the end of the list, then activates it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace TormeBex
{
    /// <summary>
    /// ユーザインタフェースの管理クラス
    /// </summary>
    public class UserInterfaceManager
    {
        //------------------------------------------------------------------
        // ユーザインタフェースの更新（アクション）
        //------------------------------------------------------------------
        public static void Update(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore, InputManager inputManager, List<UserInterfaceBase> listUserInterface)
        {
            // −1 means no button was pressed this frame.
            int stateDown = -1;

            // キー入力
            {
                // Up
                if ((inputManager.GetStateDown() & (int)InputButton.Up) != 0)
                {
                    // The else-if chain keeps one button per frame with priority Up, Right, Down,
                    // Left, A, B, X, Y, so Up wins when Up and A are pressed together.
                    stateDown = (int)Operate.Up;
                }
                // Right
                else if ((inputManager.GetStateDown() & (int)InputButton.Right) != 0)
                {
                    stateDown = (int)Operate.Right;
                }
                // Down
                else if ((inputManager.GetStateDown() & (int)InputButton.Down) != 0)
                {
                    stateDown = (int)Operate.Down;
                }
                // Left
                else if ((inputManager.GetStateDown() & (int)InputButton.Left) != 0)
                {
                    stateDown = (int)Operate.Left;
                }
                // Ａボタン
                else if ((inputManager.GetStateDown() & (int)InputButton.A) != 0)
                {
                    stateDown = (int)Operate.Decide;
                }
                // Ｂボタン
                else if ((inputManager.GetStateDown() & (int)InputButton.B) != 0)
                {
                    stateDown = (int)Operate.Cancel;
                }
                // Ｘボタン
                else if ((inputManager.GetStateDown() & (int)InputButton.X) != 0)
                {
                    stateDown = (int)Operate.X;
                }
                // Ｙボタン
                else if ((inputManager.GetStateDown() & (int)InputButton.Y) != 0)
                {
                    stateDown = (int)Operate.Y;
                }
            }
            // どこかのボタンが押された
            if (stateDown != -1)
            {
                // The top interface is the last element. If the list is empty when a button is
                // pressed, the index is −1 and the indexer throws.
                UserInterfaceBase dialog = listUserInterface[listUserInterface.Count - 1];
                if ((dialog.status & (UserInterfaceStatus.Active)) != 0)
                {
                    // The Operate code travels as the first message argument; the second is always
                    // 0.
                    dialog.SendMessage(UserInterfaceMessage.Input, stateDown, 0);
                }
            }
            // Updates run whether or not a button was pressed, and input has already gone only to
            // the top interface above.
            foreach (UserInterfaceBase var in listUserInterface)
            {
                if ((var.status & (UserInterfaceStatus.Show)) != 0)
                {
                    // 一番上のダイアログのみ入力を受け付ける
                    var.Update(gameTime, graphics, content, soundBank, gameCore);
                }
            }
        }

        /// <summary>
        /// ユーザインタフェースの描画
        /// </summary>
        /// <param name="gameTime">ゲームタイム</param>
        /// <param name="graphics">グラフィックスデバイスマネージャ</param>
        /// <param name="content">コンテンツマネージャ</param>
        /// <param name="soundBank">サウンドバンク</param>
        /// <param name="gameCore">ゲームコア</param>
        /// <param name="listUserInterface">ユーザインタフェースリスト</param>
        public static void Draw(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore, List<UserInterfaceBase> listUserInterface)
        {
            foreach (UserInterfaceBase var in listUserInterface)
            {
                if ((var.status & (UserInterfaceStatus.Show)) != 0)
                {
                    // Drawing in list order paints back to front, so the top interface appears
                    // over the others.
                    var.Draw(gameTime, graphics, content, soundBank, gameCore);
                }
            }
        }

        /// <summary>
        /// ユーザインタフェースがアクティブ状態になる
        /// </summary>
        /// <param name="listUserInterface">ユーザインタフェースリスト</param>
        /// <param name="active">アクティブにするユーザインタフェース</param>
        public static void Active(List<UserInterfaceBase> listUserInterface, UserInterfaceBase active)
        {
            // １つ下のグループへ指示を出す
            foreach (UserInterfaceBase var in listUserInterface)
            {
                // An interface that is already active, including the one about to be activated,
                // receives Active with 0 first.
                if ((var.status & UserInterfaceStatus.Active) != 0)
                {
                    var.SendMessage(UserInterfaceMessage.Active, 0, 0);
                }
            }

            // アクティブなユーザインタフェースの管理クラスリストの位置を一番上へ移動
            listUserInterface.Remove(active);
            // Remove followed by Add moves the interface to the top; if it was not in the list,
            // Remove does nothing and Add inserts it.
            listUserInterface.Add(active);

            // アクティベートされる側へ指示を出す
            active.SendMessage(UserInterfaceMessage.Active, 1, 0);
        }
    }
}
