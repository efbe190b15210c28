/*
 * Builds a lookup from string keys to a texture id and U/V position, parsed from comma-separated
 * text, and answers lookups with an id of -1 for keys it lacks.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Collections;

namespace TormeBex
{
	public struct FontDictionaryData{
		public int textureID;
		public int textureU;
		public int textureV;
	}
	/// <summary>
	/// フォント辞書担当クラス
	/// </summary>
	public class FontDictionary
	{
		private System.Collections.Hashtable fontDictionary = new System.Collections.Hashtable();

		public FontDictionary(Dictionary<string,string> fontDictionary)
		{
			foreach (KeyValuePair<string, string> item in fontDictionary) {
				// Each value needs at least three comma-separated integers, e.g. "2,64,96" gives
				// textureID 2, U 64, V 96; fewer parts throw IndexOutOfRangeException and
				// non-numbers throw FormatException.
				string[] value = item.Value.Split (',');
				FontDictionaryData fontDictionaryData;
				fontDictionaryData.textureID = int.Parse( value [0] );
				fontDictionaryData.textureU  = int.Parse( value [1] );
				fontDictionaryData.textureV  = int.Parse( value [2] );
				// Indexer assignment rather than Add, so an entry for an existing key is
				// overwritten instead of throwing.
				this.fontDictionary [item.Key] = fontDictionaryData;
			}
		}

		/// <summary>
		/// キーの情報を渡したらフォント辞書データを返すやつ
		/// </summary>
		/// <param name="key">キー</param>
		/// <param name="fontDictionaryDataOut">フォント辞書データ</param>
		public void GetFontDictionaryData (string key, out FontDictionaryData fontDictionaryDataOut)
		{
			// Boxed struct values are never null, so this only catches absent keys; a null key
			// throws from the Hashtable instead.
			if (fontDictionary [key] == null) {
				fontDictionaryDataOut.textureID = -1;
				fontDictionaryDataOut.textureU = 0;
				fontDictionaryDataOut.textureV = 0;
				return;
			}
			FontDictionaryData fontDictionaryData = (FontDictionaryData)fontDictionary [key];
			fontDictionaryDataOut.textureID = fontDictionaryData.textureID;
			fontDictionaryDataOut.textureU = fontDictionaryData.textureU;
			fontDictionaryDataOut.textureV = fontDictionaryData.textureV;
		}
	} 

}
