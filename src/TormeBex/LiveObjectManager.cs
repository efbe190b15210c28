/*
 * Static helpers for the game's live objects: building a world matrix, measuring squared distance
 * and planar direction, and running move, draw and collision passes over object lists. Move and
 * the collision passes remove objects whose Move or Collision returns true, but they never remove
 * from a list while it is being enumerated. Instead they collect the objects first, or wait until
 * the loop has ended, because changing a List during foreach throws. Collision handling is split
 * into two steps: CollisionCheck on an object decides whether a hit occurred, and Collision on
 * each party reacts to it, with its return value meaning that object should leave its list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace TormeBex
{
    /// <summary>
    /// 生物系オブジェクトの管理クラス
    /// </summary>
    public class LiveObjectManager
    {
        /// <summary>
        /// ゲームオブジェクトの姿勢行列を組み立てる
        /// </summary>
        /// <param name="gameObject">ゲームオブジェクト</param>
        /// <returns>姿勢行列</returns>
        public static Matrix Transform(LiveObjectBase gameObject)
        {
            // 姿勢行列 ※ワールド座標行列の作成には下記の順に行列を組み合わせる
            //  ↓スケール行列
            //  ↓回転行列Y
            //  ↓回転行列X
            //  ↓回転行列Z
            //  ↓平行移動行列
            Matrix matrixWorld =
                Matrix.CreateScale(gameObject.scale) *
                Matrix.CreateRotationY(MathHelper.ToRadians(gameObject.rotation.Y)) *
                Matrix.CreateRotationX(MathHelper.ToRadians(gameObject.rotation.X)) *
                Matrix.CreateRotationZ(MathHelper.ToRadians(gameObject.rotation.Z)) *
                Matrix.CreateTranslation(gameObject.position);

            // XNA multiplies row vectors, so a vertex is scaled first, then rotated about Y, X and
            // Z in that order, then moved. Rotations are stored in degrees and converted here.
            return matrixWorld;
        }

        /// <summary>
        /// ２点間の距離の二乗を求める
        /// </summary>
        /// <param name="gameObject1"></param>
        /// <param name="gameObject2"></param>
        /// <returns>２点間の距離の二乗</returns>
        public static float Distance(LiveObjectBase gameObject1, LiveObjectBase gameObject2)
        {
            float posDiffX = gameObject1.position.X - gameObject2.position.X;
            float posDiffY = gameObject1.position.Y - gameObject2.position.Y;
            float posDiffZ = gameObject1.position.Z - gameObject2.position.Z;
            // The square root is skipped, so callers compare the result against a squared radius.
            // Example: an offset of (3, 4, 0) gives 25, not 5.
            float distance = posDiffX * posDiffX + posDiffY * posDiffY + posDiffZ * posDiffZ;

            return distance;
        }

        /// <summary>
        /// ゲームオブジェクトの方向を求める（度数法）
        /// </summary>
        /// <param name="positionFrom">基準位置</param>
        /// <param name="positionTo">対象位置</param>
        /// <returns>方向</returns>
        public static float Direction(Vector3 positionFrom, Vector3 positionTo)
        {
            // Only X and Y are used; Z differences have no effect on the angle.
            float diffX = positionTo.X - positionFrom.X;
            float diffY = positionTo.Y - positionFrom.Y;
            float direction;

            if (diffX == 0 && diffY == 0)
            {
                // Coincident points have no direction; −1 is returned as a marker that lies
                // outside the normal 0 to under 360 range, so callers must check for it.
                return -1F;
            }

            // Axis-aligned cases are handled separately, which also avoids dividing by a zero
            // diffX below.
            if (diffX == 0)
            {
                if (diffY > 0)
                {
                    direction = 90F;
                }
                else
                {
                    direction = 270F;
                }
            }
            else if (diffY == 0)
            {
                if (diffX > 0)
                {
                    direction = 0F;
                }
                else
                {
                    direction = 180F;
                }
            }
            else
            {
                // Atan gives −90 to 90, so the quadrant is fixed from the signs: (−1, 1) gives −45
                // + 180 = 135, (−1, −1) gives 45 + 180 = 225, (1, −1) gives −45 + 360 = 315, and
                // (1, 1) stays 45.
                direction = MathHelper.ToDegrees((float)Math.Atan(diffY / diffX));

                if (diffX < 0 && diffY > 0)
                {
                    direction = 180F + direction;
                }
                else if(diffX < 0 && diffY < 0)
                {
                    direction = 180F + direction;
                }
                else if (diffX > 0 && diffY < 0)
                {
                    direction = 360F + direction;
                }
            }

            return direction;
        }

        /// <summary>
        /// ゲームオブジェクトの方向を求める（度数法）
        /// </summary>
        /// <param name="gameObjectFrom">ゲームオブジェクトから</param>
        /// <param name="gameObjectTo">ゲームオブジェクトまで</param>
        /// <returns>方向</returns>
        public static float Direction(LiveObjectBase gameObjectFrom, LiveObjectBase gameObjectTo)
        {
            return Direction(gameObjectFrom.position, gameObjectTo.position);
        }

        /// <summary>
        /// ゲームオブジェクトの移動
        /// ※Moveから戻り値にtrueが戻ったゲームオブジェクトはリストから削除される
        /// </summary>
        /// <param name="gameCore">ゲームコア</param>
        /// <param name="listLiveObject">ゲームオブジェクトリスト</param>
        public static void Move(GameCore gameCore, List<LiveObjectBase> listLiveObject)
        {
            bool result = false;
            // Objects that finish are collected here and removed after the loop, because removing
            // from listLiveObject during its foreach would throw.
            List<LiveObjectBase> listRemove = new List<LiveObjectBase>();

            listRemove.Clear();
            foreach (LiveObjectBase var in listLiveObject)
            {
                result = var.Move(gameCore);
                if (result)
                {
                    // ゲームオブジェクトのMove内でゲームオブジェクトを削除してはいけない
                    // 削除用ゲームオブジェクトリストへ追加
                    listRemove.Add(var);
                }
            }
            // Objects are removed in the order they finished; every object still gets its Move
            // call this frame, even if it will be removed.
            foreach (LiveObjectBase var in listRemove)
            {
                // 削除用ゲームオブジェクトリストの一括削除
                listLiveObject.Remove(var);
            }
        }

        /// <summary>
        /// ゲームオブジェクトの描画
        /// </summary>
        /// <param name="graphics">グラフィックスデバイスマネージャ</param>
        /// <param name="content">コンテンツマネージャ</param>
        /// <param name="gameCore">ゲームコア</param>
        /// <param name="listLiveObject">ゲームオブジェクトリスト</param>
        public static void Draw(GraphicsDeviceManager graphics, ContentManager content, GameCore gameCore, List<LiveObjectBase> listLiveObject)
        {
            foreach (LiveObjectBase var in listLiveObject)
            {
                var.Draw(graphics, content, gameCore);
            }
        }

        /// <summary>
        /// ゲームオブジェクト同士の衝突判定チェック
        /// </summary>
        /// <param name="gameCore">ゲームコア</param>
        /// <param name="gameObject1">ゲームオブジェクト１つ</param>
        /// <param name="gameObject2">ゲームオブジェクト１つ</param>
        /// <returns>衝突判定の結果</returns>
        public static bool CollisionCheck(GameCore gameCore, LiveObjectBase gameObject1, LiveObjectBase gameObject2)
        {
            bool result_Check = false;

            // Only gameObject1's own check decides the hit. Both Collision results are ignored, so
            // nothing is removed here.
            result_Check = gameObject1.CollisionCheck(gameObject2);
            if (result_Check)
            {
                gameObject1.Collision(gameCore, gameObject2);
                gameObject2.Collision(gameCore, gameObject1);
            }

            return result_Check;
        }

        /// <summary>
        /// ゲームオブジェクトとゲームオブジェクトリストの衝突判定チェック
        /// ※１つの判定で打ち止め
        /// </summary>
        /// <param name="gameCore">ゲームコア</param>
        /// <param name="gameObject">ゲームオブジェクト１つ</param>
        /// <param name="listLiveObject">ゲームオブジェクトリスト</param>
        /// <returns>衝突判定の結果</returns>
        public static bool CollisionCheck(GameCore gameCore, LiveObjectBase gameObject, List<LiveObjectBase> listLiveObject)
        {
            bool result_Hit = false;        // 判定打ち止めの結果
            bool result_CheckLR = false;    // 衝突判定チェックの結果
            bool result_CheckRL = false;    // 衝突判定チェックの結果
            bool result_Collision = false;  // 衝突の結果
            LiveObjectBase liveObjectRemove = null;

            foreach (LiveObjectBase var in listLiveObject)
            {
                // Either side may claim the hit. The scan stops at the first object hit, so at
                // most one collision is handled per call.
                result_CheckLR = gameObject.CollisionCheck(var);
                result_CheckRL = var.CollisionCheck(gameObject);
                if (result_CheckLR || result_CheckRL)
                {
                    gameObject.Collision(gameCore, var);
                    // Only the list object's result counts; gameObject's own Collision result is
                    // discarded.
                    result_Collision = var.Collision(gameCore, gameObject);
                    if (result_Collision)
                    {
                        liveObjectRemove = var;
                    }

                    // 判定打ち止め
                    result_Hit = true;
                    break;
                }
            }
            if (liveObjectRemove != null)
            { 
                // Removal happens after the foreach has been left, so the list is not changed
                // mid-enumeration.
                listLiveObject.Remove(liveObjectRemove);
            }

            return result_Hit;
        }

        /// <summary>
        /// ゲームオブジェクトリスト同士の衝突判定チェック、戻り値がない版
        /// ※量産
        /// </summary>
        /// <param name="gameCore">ゲームコア</param>
        /// <param name="listLiveObject1">ゲームオブジェクトリスト１つ</param>
        /// <param name="listLiveObject2">ゲームオブジェクトリスト１つ</param>
        public static void CollisionCheck(GameCore gameCore, List<LiveObjectBase> listLiveObject1, List<LiveObjectBase> listLiveObject2)
        {
            bool result_CheckLR = false;    // 衝突判定チェックの結果
            bool result_CheckRL = false;    // 衝突判定チェックの結果
            bool result_Collision = false;  // 衝突の結果
            List<LiveObjectBase> changeList = new List<LiveObjectBase>();
            LiveObjectBase liveObjectRemove = null;

            changeList.Clear();
            foreach (LiveObjectBase varLiveObject1 in listLiveObject1)
            {
                foreach (LiveObjectBase varLiveObject2 in listLiveObject2)
                {
                    result_CheckLR = varLiveObject1.CollisionCheck(varLiveObject2);
                    result_CheckRL = varLiveObject2.CollisionCheck(varLiveObject1);
                    if (result_CheckLR || result_CheckRL)
                    {
                        // A true result marks varLiveObject1 for removal from listLiveObject1,
                        // which is done only after both loops end.
                        result_Collision = varLiveObject1.Collision(gameCore, varLiveObject2);
                        if (result_Collision)
                        {
                            // varLiveObject1の寿命が尽きた
                            changeList.Add(varLiveObject1);
                        }
                        result_Collision = varLiveObject2.Collision(gameCore, varLiveObject1);
                        // If varLiveObject2 survives, the inner scan still stops, so each
                        // varLiveObject1 handles at most one hit.
                        if (!result_Collision)
                        {
                            break;
                        }
                        liveObjectRemove = varLiveObject2;

                        // 判定打ち止め
                        break;
                    }
                }
                if (liveObjectRemove != null)
                {
                    // listLiveObject2 is changed only after its inner foreach has ended; the next
                    // outer pass starts a fresh enumeration.
                    listLiveObject2.Remove(liveObjectRemove);
                }
            }
            foreach (LiveObjectBase var in changeList)
            {
                // listLiveObject1 is still being enumerated inside the outer loop, so its removals
                // wait until here.
                listLiveObject1.Remove(var);
            }
        }
    }
}
