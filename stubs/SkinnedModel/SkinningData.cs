// Stand-in for XNA's skinned-model sample library (SkinnedModel): the skeleton and animation data of a model's Tag.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
	// Properties have private setters so that the content reader can fill them from XML.
	public class Keyframe
	{
		public Keyframe(int bone, TimeSpan time, Matrix transform)
		{
			Bone = bone;
			Time = time;
			Transform = transform;
		}

		public int Bone { get; private set; }
		public TimeSpan Time { get; private set; }
		public Matrix Transform { get; private set; }
	}

	public class AnimationClip
	{
		public AnimationClip(TimeSpan duration, List<Keyframe> keyframes)
		{
			Duration = duration;
			Keyframes = keyframes.OrderBy(keyframe => keyframe.Time).ToList();
		}

		public TimeSpan Duration { get; private set; }

		// Sorted by time.
		public List<Keyframe> Keyframes { get; private set; }
	}

	public class SkinningData
	{
		public SkinningData(Dictionary<string, AnimationClip> animationClips, List<Matrix> bindPose, List<Matrix> inverseBindPose, List<int> skeletonHierarchy)
		{
			AnimationClips = animationClips;
			BindPose = bindPose;
			InverseBindPose = inverseBindPose;
			SkeletonHierarchy = skeletonHierarchy;
		}

		public Dictionary<string, AnimationClip> AnimationClips { get; private set; }
		public List<Matrix> BindPose { get; private set; }
		public List<Matrix> InverseBindPose { get; private set; }

		// Each bone's parent bone index, -1 for the root; a parent comes before its children.
		public List<int> SkeletonHierarchy { get; private set; }
	}
}
