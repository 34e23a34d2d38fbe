// Small working replacement of the HOTween tween library, driven by a behaviour of its own in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;

namespace Holoville.HOTween.Core {
	public delegate void TweenCallback();
}
namespace Holoville.HOTween.Core.Easing {
	public static class Back {
		public static float EaseIn(float t) => t * t * (2.70158f * t - 1.70158f);
		public static float EaseOut(float t) => 1 - EaseIn(1 - t);
	}
}

namespace Holoville.HOTween {
	public enum UpdateType { Update, TimeScaleIndependentUpdate }
	public enum LoopType { Restart }
	public enum EaseType { EaseOutBack, EaseInBack }

	public class TweenParms {
		internal object target;
		internal float duration, time;
		internal int loops = 1;
		internal UpdateType updateType;
		internal Func<float, float> ease = t => t;
		internal TweenCallback onComplete;
		// Each field's value when the tween starts, and the value to reach.
		internal Dictionary<string, object[]> props = new();
		public TweenParms Prop(string name, object value) { props[name] = new[] { null, value }; return this; }
		public TweenParms Delay(float seconds) { time = -seconds; return this; }
		public TweenParms UpdateType(UpdateType type) { updateType = type; return this; }
		public TweenParms Loops(int count, LoopType type) { loops = count; return this; }
		public TweenParms Ease(EaseType type) { ease = type == EaseType.EaseInBack ? Back.EaseIn : Back.EaseOut; return this; }
		public TweenParms OnComplete(TweenCallback callback) { onComplete = callback; return this; }
	}

	public class HOTween : MonoBehaviour {
		static HOTween driver;
		List<TweenParms> tweens = new();

		public static void To(object target, float duration, TweenParms parms)
		{
			if (!driver) driver = new GameObject("HOTween").AddComponent<HOTween>();
			parms.target = target;
			parms.duration = duration;
			driver.tweens.Add(parms);
		}
		public static void Kill(object target) { if (driver) driver.tweens.RemoveAll(t => t.target == target); }

		void Update()
		{
			foreach (var t in tweens.ToArray())
			{
				float played = t.time += t.updateType == UpdateType.Update ? Time.deltaTime : Time.unscaledDeltaTime;
				if (played < 0) continue;
				bool done = played >= t.duration * t.loops;
				float k = t.ease(done ? 1 : played % t.duration / t.duration);
				foreach (var p in t.props)
				{
					// Only a field is looked up here, never a property, and each field of its
					// value is blended as a float; real HOTween also tweens properties.
					var field = t.target.GetType().GetField(p.Key);
					object from = p.Value[0] ??= field.GetValue(t.target), value = Activator.CreateInstance(from.GetType());
					foreach (var f in from.GetType().GetFields())
						f.SetValue(value, (float)f.GetValue(from) + ((float)f.GetValue(p.Value[1]) - (float)f.GetValue(from)) * k);
					field.SetValue(t.target, value);
				}
				if (done)
				{
					tweens.Remove(t);
					t.onComplete?.Invoke();
				}
			}
		}
	}
}
