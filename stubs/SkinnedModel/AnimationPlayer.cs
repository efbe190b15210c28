// Stand-in for XNA's skinned-model sample library (SkinnedModel): plays an animation clip and computes the bones' skin transforms.
using System;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
	public class AnimationPlayer
	{
		SkinningData skinningData;
		Matrix[] boneTransforms;
		Matrix[] worldTransforms;
		Matrix[] skinTransforms;

		public AnimationPlayer(SkinningData skinningData)
		{
			this.skinningData = skinningData;
			boneTransforms = new Matrix[skinningData.BindPose.Count];
			worldTransforms = new Matrix[skinningData.BindPose.Count];
			skinTransforms = new Matrix[skinningData.BindPose.Count];
		}

		public AnimationClip CurrentClip { get; private set; }
		public TimeSpan CurrentTime { get; private set; }

		public void StartClip(AnimationClip clip)
		{
			CurrentClip = clip;
			CurrentTime = TimeSpan.Zero;
			skinningData.BindPose.CopyTo(boneTransforms);
		}

		public void Update(TimeSpan time, bool relativeToCurrentTime, Matrix rootTransform)
		{
			if (relativeToCurrentTime)
				time += CurrentTime;
			if (CurrentClip.Duration > TimeSpan.Zero)
				time = TimeSpan.FromTicks(time.Ticks % CurrentClip.Duration.Ticks);
			CurrentTime = time;

			// Each bone takes its latest keyframe at or before the time; a bone without one keeps its bind pose.
			skinningData.BindPose.CopyTo(boneTransforms);
			foreach (Keyframe keyframe in CurrentClip.Keyframes)
			{
				if (keyframe.Time > time)
					break;
				boneTransforms[keyframe.Bone] = keyframe.Transform;
			}

			for (int bone = 0; bone < boneTransforms.Length; bone++)
			{
				int parent = skinningData.SkeletonHierarchy[bone];
				worldTransforms[bone] = boneTransforms[bone] * (parent < 0 ? rootTransform : worldTransforms[parent]);
				skinTransforms[bone] = skinningData.InverseBindPose[bone] * worldTransforms[bone];
			}
		}

		public Matrix[] GetSkinTransforms()
		{
			return skinTransforms;
		}
	}
}
