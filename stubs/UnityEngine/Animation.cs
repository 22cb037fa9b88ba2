// Stand-in for Unity's legacy Animation: named clips with a length that play on game time;
// nothing moves, but isPlaying, time and length behave as the scripts expect.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		internal float lengthField;
		internal bool loopField;
		public float length { get { return lengthField; } }
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		public string name { get; internal set; }
		public float length { get { return clip.length; } }
		public float time { get; set; }
		public float speed = 1f;
		public bool enabled { get { return playing; } set { playing = value; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		readonly Queue<string> queued = new Queue<string>();

		public AnimationClip clip { get; set; }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = new AnimationState();
			s.clip = clip;
			s.name = newName;
			states.RemoveAll(x => x.name == newName);
			states.Add(s);
			if (ReferenceEquals(this.clip, null)) this.clip = clip;
		}

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public bool isPlaying { get { return states.Exists(s => s.playing); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		public bool Play()
		{
			return !ReferenceEquals(clip, null) && Play(states.Find(s => s.clip == clip).name);
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			queued.Clear();
			Begin(s);
			return true;
		}

		void Begin(AnimationState s)
		{
			foreach (AnimationState other in states) other.playing = false;
			s.time = 0f;
			s.playing = true;
		}

		/// <summary>
		/// Both CrossFade forms switch at once, as Play does, and this stub ignores fadeLength.
		/// Unity instead fades the new clip in and the others out over fadeLength seconds, which is
		/// 0.3 by default.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public AnimationState PlayQueued(string animation)
		{
			if (!isPlaying) Play(animation);
			else queued.Enqueue(animation);
			return this[animation];
		}

		public void Stop()
		{
			foreach (AnimationState s in states) s.playing = false;
			queued.Clear();
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null) s.playing = false;
		}

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		internal override void OnCloned()
		{
			List<AnimationState> copies = new List<AnimationState>();
			foreach (AnimationState s in states)
			{
				AnimationState c = new AnimationState();
				c.clip = s.clip;
				c.name = s.name;
				copies.Add(c);
			}
			states = copies;
		}

		void Advance()
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.playing) continue;
				s.time += Time.deltaTime * s.speed;
				if (s.clip.loopField || s.time < s.clip.length && s.time >= 0f) continue;
				s.playing = false;
				AnimationState next = queued.Count > 0 ? this[queued.Dequeue()] : null;
				if (next != null) Begin(next);
			}
		}

		// Moves every playing clip on by one frame of game time.
		internal static void Tick()
		{
			foreach (GameObject go in Runtime.SceneObjects())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					Animation a = c as Animation;
					if (!ReferenceEquals(a, null) && a.enabled && !a.destroyed) a.Advance();
				}
			}
		}
	}
}
