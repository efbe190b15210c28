/*
 * Scrolls one line of text leftward over a half-transparent black strip at the bottom of a 1280 by
 * 720 screen, at 32 pixels per character, repeating the text end to end so the width stays
 * covered.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TormeBex
{
	//テロップ担当クラス
	public class Telop
	{
		//インスタンス
		string telop = null;
		/// <summary>
		/// Horizontal pixel offset; it drops by one each Update and resets to 0 once a full text
		/// width has scrolled past.
		/// </summary>
		int scroll = 0;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Telop ()
		{
		}

		/// <summary>
		/// 文字をスクロールさせるやつ
		/// </summary>
		/// <param name="telop"></param>
		public void SetString (string telop)
		{
			this.telop = telop;
			this.scroll = 0;
		}

		//更新処理
		public void Update (GameCore gameCore)
		{
			//nullの時は何もしない
			if (telop == null) {
				return;
			}
				
			//スクロールさせる
			scroll--;
			// Wraps after one text width: with 10 characters it resets once scroll passes -320.
			if (scroll < -(telop.Length * 32)) {
				scroll = 0;
			}
		}


		//描画処理
		public void Draw (GraphicsDeviceManager graphics, ContentManager content, GameCore gameCore)
		{
			//nullの時は何もしない
			if (telop == null) {
				return;
			}

			Vector4 point1 = new Vector4(0.0f,	0.0f,	0.0f,	0.5f);
			Vector4 point2 = new Vector4(0.0f,	0.0f,	0.0f,	0.5f);
			Color color0 = new Color (point1);
			Color color1 = new Color (point2);
			// The strip is drawn even for an empty string, before the length check below.
			gameCore.drawManager.DrawRect(graphics, content, gameCore.effectColor,0, 636, 1280, 720, color0, color1);
			if (telop.Length == 0) {
				return;
			}
			int telopWork = scroll;
			// Repeats the text until x reaches 1280; e.g. 10 characters at scroll -100 draw at
			// -100, 220, 540, 860 and 1180. An empty string would never advance telopWork, which
			// is why the length check comes first.
			do {
				gameCore.drawManager.DrawText (graphics, content, gameCore.effectSprite2D,gameCore.textureFontJpSet, gameCore.fontDictionary,telopWork, 644, 32, 32, 0, Color.White, Color.White, this.telop);
				telopWork += telop.Length * 32;
			} while (telopWork < 1280);
		}

	}
}
