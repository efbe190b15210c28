/*
 * Keeps a lock-guarded pool of LiveObjectBase instances. Callers hand objects back with Cache and
 * take them out again with Get, so one list can be shared across threads.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TormeBex
{
		/// <summary>
		/// ライブオブジェクトキャッシュ
		/// </summary>
		public class LiveObjectCache
		{
				/// <summary>
				/// ライブオブジェクトリストキャッシュ
				/// </summary>
				public List<LiveObjectBase> listLiveObjectCache = new List<LiveObjectBase>();

				/// <summary>
				/// キャッシュ
				/// </summary>
				public void Cache(LiveObjectBase liveObject)
				{
						lock (listLiveObjectCache) {
								listLiveObjectCache.Add(liveObject);
						}
				}

				/// <summary>
				/// 取得
				/// </summary>
				public LiveObjectBase Get()
				{
					LiveObjectBase liveObjectBase = null;
					lock (listLiveObjectCache) {
							// Takes index 0, so objects come back in the order they were cached;
							// an empty pool returns null.
							liveObjectBase = (listLiveObjectCache.Count > 0) ? listLiveObjectCache[0] : null;
							if (liveObjectBase != null) {
									listLiveObjectCache.Remove(liveObjectBase);
							}
					}
					return liveObjectBase;
				}
		}
}
