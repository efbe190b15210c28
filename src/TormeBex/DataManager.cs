/*
 * Plain data records for a song's metadata and lyric lines, a costume's named material sets, and a
 * camera's look-at point with distance, angle and height, each with a min and max range.
 */
using System.Collections.Generic;

namespace TormeBex
{
	struct MusicData{
		public string music;
		public string artist;
		public string stream;
		public List<string> lyric;
		public int bpm;
		public int time;
	}

	struct CostumeData{
		public string name;
		public MaterialSet[] materialSet;
	}

	struct CameraParameter{
		public Microsoft.Xna.Framework.Vector3 lookatPosition;
		public float viewDistance;
		public float viewTheta;
		public float viewHeight;
		public float distanceRangeMin;
		public float distanceRangeMax;
		public float thetaRangeMin;
		public float thetaRangeMax;
		public float heightRangeMin;
		public float heightRangeMax;
	}
}
