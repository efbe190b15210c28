/*
 * Drives one floor-laid magic-circle effect that grows and darkens over a fixed number of frames
 * and then returns itself to its cache. Initialize resets all per-run state, which is needed
 * because Move hands finished instances back to the cache. Move advances the count, rescales and
 * recolors, and rebuilds matrices from the live task's current view and projection. Draw feeds
 * these into the shared lighting effect. A true return from Move means the object is already back
 * in the cache and should leave the active list.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace TormeBex
{
    /// <summary>
    /// エフェクト：マジックサークル
    /// </summary>
    public class LiveObjectEffect_ID0001 : LiveObjectBase
    {
        // ----- インスタンスメンバ -----
        private Vector3 scaleBase = new Vector3(0F, 0F, 0F);   // 元の大きさ
        /// <summary>
        /// W stays 1 throughout; Move only fades the RGB components.
        /// </summary>
        private Vector4 renderColor = new Vector4(1F, 1F, 1F, 1F);  // 描画色
        int dispFrame;  // 表示フレーム数
        int dispFrameCnt;  // 表示フレームカウント
        Texture2D texture;  // エフェクトのテクスチャ

        /// <summary>
        /// エフェクト：マジックサークル
        /// </summary>
        /// <param name="gameCore">ゲームクラス</param>
        /// <param name="position">座標</param>
        /// <param name="scale">スケール</param>
        /// <param name="dispFrame">表示フレーム数</param>
        /// <param name="texture">エフェクトのテクスチャ</param>
        public void Initialize(GameCore gameCore, Vector3 position, Vector3 scale, int dispFrame, Texture2D texture)
        {
            // 座標
            this.position = position;

            // 回転値（床に寝かせる）
            this.rotation.X = -90F;
            this.rotation.Y = 0F;
            this.rotation.Z = 0F;

            // スケール
            this.scale = scale;
            // Kept apart from scale because Move recomputes scale from this base each frame
            // instead of compounding it.
            this.scaleBase = scale;

            // 表示フレーム数
            this.dispFrame = dispFrame;
            // 表示フレームカウント
            this.dispFrameCnt = 0;
            // エフェクトのテクスチャ
            this.texture = texture;
            // 描画色
            renderColor.X = renderColor.Y = renderColor.Z = 1F;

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
            // Reached when the count equals dispFrame, e.g. after 30 Move calls with dispFrame 30;
            // a dispFrame of 0 ends the effect on the first Move, before any division.
            if (dispFrameCnt == dispFrame)
            {
                gameCore.taskLive.liveObjectCacheEffect_ID0001.Cache(this);
                return true;
            }

            // 表示期間
            float scheduleRate = (float)dispFrameCnt / dispFrame;

            // 広がる
            scale = scaleBase * (1F + scheduleRate);

            // 消えていく
            renderColor.X = renderColor.Y = renderColor.Z = 1F - scheduleRate;

            // The rate is taken before this increment, so the first Move uses rate 0, giving base
            // size and full color. With dispFrame 30, count 15 gives rate 0.5, 1.5 times the base
            // scale and color 0.5. The last shown frame, count 29, is just under double size and
            // near black.
            this.dispFrameCnt++;

            // シーンへワールド行列等をセットする
            this.CalculateMatrix(gameCore);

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
            Effect effect = gameCore.effectLightning;

            effect.Parameters["matView"].SetValue(matrixView);
            effect.Parameters["matProjection"].SetValue(matrixProjection);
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
        public override bool CollisionCheck(LiveObjectBase liveObject)
        {
            return false;
        }

        /// <summary>
        /// ゲームオブジェクトの衝突判定アクション
        /// </summary>
        public override bool Collision(GameCore gameCore, LiveObjectBase liveObject)
        {
            return false;
        }

        /// <summary>
        /// 行列計算（ビルボードにせず床に置く）
        /// </summary>
        /// <param name="gameCore"></param>
        private void CalculateMatrix(GameCore gameCore)
        {
            // Copied from the live task on each call, so this must run after that task has built
            // the current frame's matrices.
            this.matrixView = gameCore.taskLive.matrixView;
            this.matrixProjection = gameCore.taskLive.matrixProjection;
            this.matrixWorld = LiveObjectManager.Transform(this);
        }
    }
}
