/*
 * Builds the ordered list of selectable costumes, each pairing a display name with a material set
 * read from the game core. Initialize first empties the list, so calling it again rebuilds rather
 * than appends, and then adds fixed entries: one when the XNA Guide reports trial mode, five
 * otherwise. The material fields on the game core are read at the moment Initialize runs, so they
 * need to be set before it is called. The list is an untyped ArrayList, so readers cast each
 * element back to CostumeData.
 */
using System.Collections;

namespace TormeBex
{
    //---------------------------------------------------------------
    // 衣装ライブラリクラス
    //---------------------------------------------------------------
    public class CostumeLibrary
    {
        // 衣装リスト
        public ArrayList costumeList = new ArrayList();

        //=========================================================================
        // 初期化
        //=========================================================================
        public void Initialize(GameCore gameCore)
        {
            // ローカル変数宣言
            CostumeData costumeData;
            
            // ローカル変数初期化
            costumeData = new CostumeData();
            
            //------------------------------- クラスメンバ -------------------------------
            // 衣装リストを空にする
            costumeList.Clear();

            // 衣装の生成
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
            {
                // 衣装データ
                costumeData.name = "ファニー☆フォックス・ピンク";
                // Trial mode offers only this entry, which is also the first entry of the full
                // list, so index 0 names the same costume in both modes.
                costumeData.materialSet = gameCore.materialFunny;
                // 衣装リストへ追加
                costumeList.Add(costumeData);
            }
            else
            {
                // ファニー☆フォックス・ピンク
                costumeData.name = "ファニー☆フォックス・ピンク";
                // The same local CostumeData is refilled and added once per costume below; list
                // order, and so selection order, follows the order of these Add calls.
                costumeData.materialSet = gameCore.materialFunny;
                // 衣装リストへ追加
                costumeList.Add(costumeData);
                // ファニー☆フォックス・グリーン
                costumeData.name = "ファニー☆フォックス・グリーン";
                costumeData.materialSet = gameCore.materialMiku;
                // 衣装リストへ追加
                costumeList.Add(costumeData);
                // ファニー☆フォックス・イエロー
                costumeData.name = "ファニー☆フォックス・イエロー";
                costumeData.materialSet = gameCore.materialRin;
                // 衣装リストへ追加
                costumeList.Add(costumeData);
                // ｆｅａｔ．ゲスト衣装１
                costumeData.name = "ｆｅａｔ．星野　灯";
                // Every block sets both name and materialSet, so no field is carried over from the
                // previous entry.
                costumeData.materialSet = gameCore.materialSizu;
                // 衣装リストへ追加
                costumeList.Add(costumeData);
                // ｆｅａｔ．ゲスト衣装２
                costumeData.name = "ｆｅａｔ．ＲＹＯ";
                costumeData.materialSet = gameCore.materialOz;
                // 衣装リストへ追加
                costumeList.Add(costumeData);
            }
        }
    }
}
