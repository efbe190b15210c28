/*
 * A short-lived light sprite that slides along a direction on the ground plane while hopping in an
 * arc and fading out near the end of its life. Initialize places it and records the starting
 * point. Move then advances it one frame per call from that base until its frame budget is used
 * up. At that point it hands itself back to a cache on the live task and returns true, so the list
 * owner drops it. Draw feeds the shared lightning shader with the matrices that CalculateMatrix
 * last stored, then draws the shared 3D sprite model. Collision checks always report no hit, so
 * the effect never takes part in collisions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace TormeBex
{
    /// <summary>
    /// エフェクト：ライト
    /// </summary>
    public class LiveObjectEffect_ID0000 : LiveObjectBase
    {
        // ----- インスタンスメンバ -----
        private Vector3 positionBase = new Vector3(0F, 0F, 0F); // 移動元座標
        /// <summary>
        /// Only the RGB parts are changed by Move to dim the sprite; alpha stays at 1.
        /// </summary>
        private Vector4 renderColor = new Vector4(1F, 1F, 1F, 1F);  // 描画色
        /// <summary>
        /// Total frames the effect lives. Move divides by it, but a value of 0 never reaches the
        /// division, because the first Move call finds the counter already equal to it and retires
        /// the effect.
        /// </summary>
        int dispFrame;  // 表示フレーム数
        int dispFrameCnt;  // 表示フレームカウント
        /// <summary>
        /// Angle in degrees on the X–Z plane: 0 moves along +X and 90 along +Z.
        /// </summary>
        int direction;  // 移動方向
        /// <summary>
        /// Horizontal travel at the end of the schedule; position moves linearly with the elapsed
        /// share of dispFrame.
        /// </summary>
        int distance;   // 移動量
        /// <summary>
        /// Peak rise of the hop, reached halfway through the schedule.
        /// </summary>
        int height;     // 跳ね高さ
        Texture2D texture;  // エフェクトのテクスチャ

        /// <summary>
        /// エフェクト：ライト
        /// </summary>
        public LiveObjectEffect_ID0000()
        {
        }

        /// <summary>
        /// エフェクト：ライト
        /// </summary>
        /// <param name="gameCore">ゲームクラス</param>
        /// <param name="position">座標</param>
        /// <param name="scale">スケール</param>
        /// <param name="dispFrame">表示フレーム数</param>
        /// <param name="direction">移動方向</param>
        /// <param name="distance">移動量</param>
        /// <param name="height">跳ね高さ</param>
        /// <param name="texture">エフェクトのテクスチャ</param>
        public void Initialize(GameCore gameCore,
                                                Vector3 position, Vector3 scale,
                                                int dispFrame, int direction, int distance, int height, Texture2D texture)
        {
            //------------------------------- インスタンスメンバ -------------------------------

            //========== 親クラス（ゲームオブジェクト）のメンバ ==========

            // 座標
            this.position.X = position.X;
            this.position.Y = position.Y;
            this.position.Z = position.Z;

            // 回転値
            this.rotation.X = 0F;
            this.rotation.Y = 0F;
            this.rotation.Z = 0F;

            // スケール
            this.scale.X = scale.X;
            this.scale.Y = scale.Y;
            this.scale.Z = scale.Z;

            //========== 新規メンバ ==========

            // 表示フレーム数
            this.dispFrame = dispFrame;
            // 表示フレームカウント
            this.dispFrameCnt = 0;
            // 移動方向
            this.direction = direction;
            // 移動量
            this.distance = distance;
            // 跳ね高さ
            this.height = height;
            // エフェクトのテクスチャ
            this.texture = texture;

            // 移動元座標保存
            this.positionBase.X = position.X;
            // The base is kept apart from position because Move recomputes position from it each
            // frame rather than adding steps.
            this.positionBase.Y = position.Y;
            this.positionBase.Z = position.Z;

            // シーンへワールド行列等をセットする
            this.CalculateMatrix(gameCore);
        }

        /// <summary>
        /// 移動（戻り値 true の場合はリストから削除してください）
        /// </summary>
        /// <param name="gameCore">ゲームクラス</param>
        /// <returns>処理結果</returns>
        public override bool Move(GameCore gameCore)
        {
            // With dispFrame 30, calls with counts 0 to 29 move and show the effect, and the next
            // call finds count 30 and retires it.
            if (dispFrameCnt == dispFrame)
            {
                // Returned to the pool for reuse; Initialize must run again before reuse, since it
                // resets the counter, base point and parameters.
                gameCore.taskLive.liveObjectCacheEffect_ID0000.Cache(this);
                return true;
            }

            // 表示期間
            float scheduleRate = (float)dispFrameCnt / dispFrame;

            // 座標更新
            // 横移動
            position.X = positionBase.X + (float)System.Math.Cos(MathHelper.ToRadians(direction)) * (scheduleRate * distance);
            // Example: direction 90 and distance 100 at rate 0.5 leave X at the base (cos 90 is 0)
            // and add 50 to Z. The height that follows uses sin(rate × 180°), which is 0 at the
            // start, equals height at rate 0.5 and falls back toward 0 at the end.
            position.Z = positionBase.Z + (float)System.Math.Sin(MathHelper.ToRadians(direction)) * (scheduleRate * distance);
            // 高さ位置
            position.Y = positionBase.Y + (float)System.Math.Sin(MathHelper.ToRadians(scheduleRate * 180.0F)) * height;

            // 描画色の明るさ設定
            if(scheduleRate > 0.6F)
            {
                // Brightness falls linearly over the last 40% of the schedule: at rate 0.8 the
                // factor is 1 − 0.2 / 0.4 = 0.5, and it nears 0 as rate nears 1.
                renderColor.X = renderColor.Y = renderColor.Z = 1.0F * (1.0F - (scheduleRate - 0.6F) / 0.4F);
            }
            else
            {
                renderColor.X = renderColor.Y = renderColor.Z = 1F;
            }
            
            // The counter moves only after this frame's position is worked out, so the first frame
            // is shown at the starting point.
            this.dispFrameCnt++;

            // シーンへワールド行列等をセットする
            this.CalculateMatrix(gameCore);

            // False keeps the effect in the caller's list for another frame.
            return false;
        }

        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="graphics">グラフィックスデバイスマネージャ</param>
        /// <param name="content">コンテンツマネージャ</param>
        /// <param name="gameCore">ゲームクラス</param>
        public override void Draw(GraphicsDeviceManager graphics, ContentManager content, GameCore gameCore)
        {
            // The shader is shared, so each parameter below is set again on every Draw before the
            // model is drawn, overwriting the previous object's values.
            Effect effect = gameCore.effectLightning;

            effect.Parameters["matView"].SetValue(matrixView);
            effect.Parameters["matProjection"].SetValue(matrixProjection);
            // These matrices come from the last CalculateMatrix call, made in Initialize or Move,
            // not from the current camera.
            effect.Parameters["matWorld"].SetValue(matrixWorld);

            // テクスチャを指定
            effect.Parameters["tex0_Tex"].SetValue(texture);
            // マテリアルを指定
            effect.Parameters["renderColor"].SetValue(renderColor);

            // ライトテクニック決定
            effect.CurrentTechnique = effect.Techniques["Lightning"];

            // モデル描画
            gameCore.drawManager.DrawModel(graphics, content, effect, gameCore.modelSprite3D);
        }

        /// <summary>
        /// ゲームオブジェクトの衝突判定チェック
        /// </summary>
        /// <param name="liveObject"></param>
        /// <returns>判定結果</returns>
        public override bool CollisionCheck(LiveObjectBase liveObject)
        {
            // Never reports a hit, so any collision pass skips this effect.
            return false;
        }

        /// <summary>
        /// ゲームオブジェクトの衝突判定アクション
        /// </summary>
        /// <param name="gameCore">ゲームコア</param>
        /// <param name="liveObject"></param>
        /// <returns>判定結果</returns>
        public override bool Collision(GameCore gameCore, LiveObjectBase liveObject)
        {
            // Not reached through LiveObjectManager's collision checks, because CollisionCheck
            // above never reports a hit.
            return false;
        }

        /// <summary>
        /// 行列計算
        /// </summary>
        /// <param name="gameCore"></param>
        private void CalculateMatrix(GameCore gameCore)
        {
            // The camera matrices are copied from the live task on each call so that camera
            // movement is followed.
            this.matrixView = gameCore.taskLive.matrixView;
            this.matrixProjection = gameCore.taskLive.matrixProjection;
            // The inverse view matrix is applied to the model ahead of the object's own scale,
            // rotation and position, turning the sprite by the camera's orientation.
            this.matrixWorld = gameCore.taskLive.matrixViewInverse * LiveObjectManager.Transform(this);
        }
    }
}
