/*
 * Keeps one playing Cue per name from a SoundBank, and lets callers queue play and stop requests
 * to apply later in one batch. Play and Stop act at once on the audio table, while RequestPlay and
 * RequestStop only record names. RequestExecute runs all queued plays before all queued stops and
 * then empties both queues, so a name requested for both in one batch ends up stopped.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace TormeBex
{
	public class AudioManager
	{
		//インスタンス
		private System.Collections.Hashtable audio = new System.Collections.Hashtable();
		/// <summary>
		/// Both request tables map a name to itself and serve only as sets of pending names.
		/// </summary>
		private System.Collections.Hashtable requestPlay = new System.Collections.Hashtable();
		private System.Collections.Hashtable requestStop = new System.Collections.Hashtable();

		//==================================================================
		//コンストラクタ
		public AudioManager() {
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize()
		{
			// Forgets tracked cues without stopping them, so any cue still playing can no longer
			// be reached through Stop.
			audio.Clear ();
			requestPlay.Clear ();
			requestStop.Clear ();
		}

		/// <summary>
		/// 再生
		/// </summary>
		/// <param name="soundBank"></param>
		/// <param name="name"></param>
		public void Play(SoundBank soundBank, string name)
		{
			//指定されたオーディオが存在しているかどうか
			Cue cue = (Cue)audio [name];
			// The Hashtable indexer yields null for a missing key, so a new name skips this; an
			// existing cue is stopped and removed so the Add below does not throw on a duplicate
			// key.
			if (cue != null) {
				cue.Stop (AudioStopOptions.Immediate);
				audio.Remove (name);
			}
			//オーディオを取得
			cue = soundBank.GetCue (name);
			cue.Play ();
			audio.Add (name, cue);
		}

		/// <summary>
		/// 停止
		/// </summary>
		/// <param name="soundBank"></param>
		/// <param name="name"></param>
		public void Stop(SoundBank soundBank, string name)
		{
			//指定されたオーディオが存在しているかどうか
			Cue cue = (Cue)audio [name];
			// Names that are not playing are ignored.
			if (cue != null) {
				cue.Stop (AudioStopOptions.Immediate);
				audio.Remove (name);
			}
		}

		/// <summary>
		/// 停止（全て）
		/// </summary>
		/// <param name="soundBank"></param>
		public void Stop(SoundBank soundBank)
		{
			// Stops every tracked cue and clears the table only after the loop, since removing
			// entries while enumerating a Hashtable throws.
			foreach (System.Collections.DictionaryEntry enumerator in audio) {
				Cue cue = (Cue)enumerator.Value;
				cue.Stop (AudioStopOptions.Immediate);
			}
			audio.Clear ();
		}

		/// <summary>
		/// 再生することを予約する
		/// </summary>
		/// <param name="name"></param>
		public void RequestPlay(string name)
		{
			//指定されたオーディオが存在しているかどうか
			string requestName = (string)requestPlay [name];
			// A repeated request for the same name within one batch is ignored, so that cue plays
			// once.
			if (requestName == null) {
				requestPlay.Add (name, name);
			}
		}
		/// <summary>
		/// 停止することを予約する
		/// </summary>
		/// <param name="name"></param>
		public void RequestStop(string name)
		{
			//指定されたオーディオが存在しているかどうか
			string requestName = (string)requestStop [name];
			if (requestName == null) {
				requestStop.Add (name, name);
			}
		}
		/// <summary>
		/// 予約を実行する
		/// </summary>
		/// <param name="soundBank"></param>
		public void RequestExecute(SoundBank soundBank)
		{
			// 再生予定の場合
			foreach (System.Collections.DictionaryEntry enumerator in requestPlay) {      
				// Play changes the audio table, not requestPlay, so enumerating requestPlay here
				// is unaffected.
				Play (soundBank, (string)enumerator.Value);
			}

			// 停止予定の場合
			foreach (System.Collections.DictionaryEntry enumerator in requestStop) {
				Stop (soundBank, (string)enumerator.Value);
			}
			//それぞれの予約をクリア
			requestPlay.Clear ();
			requestStop.Clear ();
		}
	}


}
