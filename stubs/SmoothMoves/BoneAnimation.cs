// Stand-in for SmoothMoves (2D bone animation): BoneAnimation keeps the clip states the game sets;
// nothing is animated.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string clipName]
		{
			get
			{
				if (!states.TryGetValue(clipName, out var s)) states[clipName] = s = new AnimationState { name = clipName };
				return s;
			}
		}

		public void Play(string clipName) { }

		public void Stop() { }
	}
}
