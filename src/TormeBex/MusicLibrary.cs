/*
 * Builds the ordered list of playable songs. Each entry holds a title, an artist, a stream key,
 * lyric data taken from the game core, a bpm value and a time value. Initialize first clears the
 * list, then adds one song in trial mode or six otherwise, with the first song the same in both
 * modes. The lyric fields on the game core are read when Initialize runs, so they must already be
 * loaded. Entries are stored in an untyped ArrayList, so consumers cast them back to MusicData,
 * and the list index follows the order of the Add calls.
 */
using System.Collections;

namespace TormeBex
{
    //---------------------------------------------------------------
    // 楽曲ライブラリクラス
    //---------------------------------------------------------------
    public class MusicLibrary
    {
        // 楽曲リスト
        public ArrayList musicList = new ArrayList();

        //=========================================================================
        // 初期化
        //=========================================================================
        public void Initialize(GameCore gameCore)
        {
            // ローカル変数宣言
            MusicData musicData;
            
            // ローカル変数初期化
            musicData = new MusicData();
            
            //------------------------------- クラスメンバ -------------------------------
            // 楽曲リストを空にする
            musicList.Clear();

            // 楽曲の生成
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
            {
                // 楽曲データ
                musicData.music = "少しの笑顔";
                // Each block below sets all six fields, so nothing carries over from the previous
                // entry into the reused local.
                musicData.artist = "ほしのあかり";
                musicData.stream = "music_01";
                // The lyric data is taken from the game core as it stands now, not looked up
                // later.
                musicData.lyric = gameCore.xmlLyric01;
                musicData.bpm = 150;
                musicData.time = 128;
                // 楽曲リストへ追加
                musicList.Add(musicData);
            }
            else
            {
                // 少しの笑顔
                musicData.music = "少しの笑顔";
                // Same values as the trial-mode entry, so the song at index 0 does not depend on
                // the mode.
                musicData.artist = "ほしのあかり";
                musicData.stream = "music_01";
                musicData.lyric = gameCore.xmlLyric01;
                musicData.bpm = 150;
                musicData.time = 128;
                // 楽曲リストへ追加
                musicList.Add(musicData);
                // Each new song reuses the same local and overwrites every field before it is
                // added.
                musicData.music = "魔法の国のｌｏｖｅ　ｌｅｔｔｅｒ";
                musicData.artist = "ほしのあかり";
                musicData.stream = "music_02";
                musicData.lyric = gameCore.xmlLyric02;
                musicData.bpm = 150;
                musicData.time = 108;
                // 楽曲リストへ追加
                musicList.Add(musicData);
                musicData.music = "パラレルワールド";
                musicData.artist = "ほしのあかり";
                musicData.stream = "music_03";
                musicData.lyric = gameCore.xmlLyric03;
                // bpm differs between songs (150 or 120 here), so it is stored per entry rather
                // than assumed.
                musicData.bpm = 120;
                musicData.time = 100;
                // 楽曲リストへ追加
                musicList.Add(musicData);
                musicData.music = "恋色のメロディー";
                musicData.artist = "ほしのあかり";
                musicData.stream = "music_04";
                musicData.lyric = gameCore.xmlLyric04;
                musicData.bpm = 120;
                musicData.time = 92;
                // 楽曲リストへ追加
                musicList.Add(musicData);
                musicData.music = "ｌｉｔｔｌｅ　ｆａｎｔａｓｙ";
                musicData.artist = "ほしのあかり";
                musicData.stream = "music_05";
                musicData.lyric = gameCore.xmlLyric05;
                musicData.bpm = 150;
                // Time values vary from song to song and are stored exactly as written here.
                musicData.time = 224;
                // 楽曲リストへ追加
                musicList.Add(musicData);
                musicData.music = "陽の当たる明日";
                musicData.artist = "ほしのあかり";
                musicData.stream = "music_06";
                musicData.lyric = gameCore.xmlLyric06;
                musicData.bpm = 120;
                musicData.time = 124;
                // 楽曲リストへ追加
                musicList.Add(musicData);
            }
        }
    }
}
