using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace TormeBex
{
    public abstract class LiveObjectBase
    {
        public Vector3 position = new Vector3();
        public Vector3 rotation = new Vector3();
        public Vector3 scale = new Vector3();
        public bool collisionCheck = false;

        protected Matrix matrixView;
        protected Matrix matrixProjection;
        protected Matrix matrixWorld;

        /// <summary>
        /// 被参照用メソッド(処理は継承先クラスに記述する)
        /// </summary>
        /// <param name="gameCore"></param>
        /// <returns></returns>
        public abstract bool Move(GameCore gameCore);

        /// <summary>
        /// 被参照用メソッド(処理は継承先クラスに記述する)
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="gameCore"></param>
        public abstract void Draw(GraphicsDeviceManager graphics, ContentManager content, GameCore gameCore);

        /// <summary>
        /// 被参照用メソッド(処理は継承先クラスに記述する)
        /// </summary>
        /// <param name="liveObject"></param>
        /// <returns></returns>
        public abstract bool CollisionCheck(LiveObjectBase liveObject);

        /// <summary>
        /// 被参照用メソッド(処理は継承先クラスに記述する)
        /// </summary>
        /// <param name="gameCore"></param>
        /// <param name="liveObject"></param>
        /// <returns></returns>
        public abstract bool Collision(GameCore gameCore, LiveObjectBase liveObject);
    }
}
