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
            int stateDown = -1;

            // キー入力
            {
                // Up
                if ((inputManager.GetStateDown() & 0x00000001) != 0)
                {
                    stateDown = 0;
                }
                // Right
                else if ((inputManager.GetStateDown() & 0x00000008) != 0)
                {
                    stateDown = 1;
                }
                // Down
                else if ((inputManager.GetStateDown() & 0x00000002) != 0)
                {
                    stateDown = 2;
                }
                // Left
                else if ((inputManager.GetStateDown() & 0x00000004) != 0)
                {
                    stateDown = 3;
                }
                // Ａボタン
                else if ((inputManager.GetStateDown() & 0x00000010) != 0)
                {
                    stateDown = 4;
                }
                // Ｂボタン
                else if ((inputManager.GetStateDown() & 0x00000020) != 0)
                {
                    stateDown = 5;
                }
                // Ｘボタン
                else if ((inputManager.GetStateDown() & 0x00000040) != 0)
                {
                    stateDown = 6;
                }
                // Ｙボタン
                else if ((inputManager.GetStateDown() & 0x00000080) != 0)
                {
                    stateDown = 7;
                }
            }
            // どこかのボタンが押された
            if (stateDown != -1)
            {
                UserInterfaceBase dialog = listUserInterface[listUserInterface.Count - 1];
                if ((dialog.status & (UserInterfaceStatus.Active)) != 0)
                {
                    dialog.SendMessage(UserInterfaceMessage.Input, stateDown, 0);
                }
            }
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
                if ((var.status & UserInterfaceStatus.Active) != 0)
                {
                    var.SendMessage(UserInterfaceMessage.Active, 0, 0);
                }
            }

            // アクティブなユーザインタフェースの管理クラスリストの位置を一番上へ移動
            listUserInterface.Remove(active);
            listUserInterface.Add(active);

            // アクティベートされる側へ指示を出す
            active.SendMessage(UserInterfaceMessage.Active, 1, 0);
        }
    }
}
