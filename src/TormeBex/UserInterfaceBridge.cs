/*
 * A user-interface element that draws nothing and does nothing on update, and instead relays every
 * message it receives to a callback given at construction. Message runs the inherited handling
 * first and then passes the same four arguments, unchanged, to that callback.
 */
namespace TormeBex
{
    /// <summary>
    /// ブリッジの機能を有するユーザーインターフェースクラス
    /// ユーザーインターフェース内で発生したイベントを、MessageBridgeを介して通知する
    /// </summary>
    public class UserInterfaceBridge : UserInterfaceBase
    {
        /// <summary>
        /// The parameter list mirrors the Message override, so a message can be forwarded without
        /// any conversion.
        /// </summary>
        public delegate void MessageBridge(UserInterfaceMessage message, UserInterfaceBase userinterface, int param1, int param2);
        private MessageBridge messageBridge;

        public UserInterfaceBridge(MessageBridge messageBridge)
        {
            // The constructor does not check for null; a null callback leaves the element with
            // only the inherited message handling.
            this.messageBridge = messageBridge;
        }

        /// <summary>
        /// 被参照機能
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="soundBank"></param>
        /// <param name="gameCore"></param>
        public override void Update(Microsoft.Xna.Framework.GameTime gameTime, Microsoft.Xna.Framework.GraphicsDeviceManager graphics, Microsoft.Xna.Framework.Content.ContentManager content, Microsoft.Xna.Framework.Audio.SoundBank soundBank, GameCore gameCore)
        {
        }

        /// <summary>
        /// 被参照機能
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="soundBank"></param>
        /// <param name="gameCore"></param>
        public override void Draw(Microsoft.Xna.Framework.GameTime gameTime, Microsoft.Xna.Framework.GraphicsDeviceManager graphics, Microsoft.Xna.Framework.Content.ContentManager content, Microsoft.Xna.Framework.Audio.SoundBank soundBank, GameCore gameCore)
        {
        }

        /// <summary>
        /// UserInterfaceからのMessageを受け取り、自身の機能でイベントを処理した後に、messageBridgeで呼び出し元に伝える
        /// </summary>
        /// <param name="message"></param>
        /// <param name="userinterface"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        public override void Message(UserInterfaceMessage message, UserInterfaceBase userinterface, int param1, int param2)
        {
            // The inherited handling runs before the callback, so the receiver sees the element's
            // state after its own processing.
            base.Message(message, userinterface, param1, param2);

            // Skips forwarding when no callback was supplied, rather than failing.
            if (messageBridge != null)
            {
                messageBridge(message, userinterface, param1, param2);
            }
        }
    }
}
