// Stand-in for the Spine runtime (spine-csharp 2.x, namespace Spine): Skeleton, SkeletonData,
// Animation, AnimationState, TrackEntry, Event, EventData, AtlasPage; called members only.
// src/Spine/ holds Atlas.cs, AttachmentType.cs and Timeline.cs of the same runtime.
// Nothing is drawn and no bones move. The state really keeps the entry of each track, its loop
// flag and its time, and on Update/Apply it raises End, Complete and the events of the
// animation's timelines as spine-csharp 2.x does. Without skeleton data an animation asked for by
// name is made on the spot with a duration of 1 second (DefaultDuration) and no timelines.
using System.Collections.Generic;
using System.Text;

namespace Spine
{
	public class EventData
	{
		internal string name;

		public EventData(string name) { this.name = name; }

		public string Name { get { return name; } }

		public override string ToString() { return name; }
	}

	public class Event
	{
		public Event(EventData data) { Data = data; }

		public EventData Data { get; private set; }

		public override string ToString() { return Data.Name; }
	}

	/// <summary>
	/// Page of a texture atlas; only named by the TextureLoader interface in src/Spine/Atlas.cs.
	/// </summary>
	public class AtlasPage
	{
	}

	public class Animation
	{
		internal string name;
		internal float duration;
		internal List<Timeline> timelines;

		public Animation(string name, List<Timeline> timelines, float duration)
		{
			this.name = name;
			this.timelines = timelines ?? new List<Timeline>();
			this.duration = duration;
		}

		public string Name { get { return name; } }

		public float Duration { get { return duration; } set { duration = value; } }

		/// <summary>
		/// Runs the timelines from lastTime (exclusive) to time (inclusive); a looping animation
		/// wraps both times into its duration first. Fired events are added to the list.
		/// </summary>
		public void Apply(Skeleton skeleton, float lastTime, float time, bool loop, List<Event> events)
		{
			if (loop && duration != 0)
			{
				time %= duration;
				if (lastTime > 0) lastTime %= duration;
			}
			for (int i = 0; i < timelines.Count; i++)
				timelines[i].Apply(skeleton, lastTime, time, events, 1);
		}

		public override string ToString() { return name; }
	}

	public class SkeletonData
	{
		/// <summary>
		/// Length given to an animation that the data does not describe.
		/// </summary>
		public const float DefaultDuration = 1f;

		internal string name;
		internal List<Animation> animations = new List<Animation>();

		public string Name { get { return name; } set { name = value; } }

		public List<Animation> Animations { get { return animations; } }

		/// <summary>
		/// Finds the animation by name. Stand-in: an unknown name is added as a DefaultDuration
		/// animation with no timelines, since no skeleton file is read.
		/// </summary>
		public Animation FindAnimation(string animationName)
		{
			for (int i = 0; i < animations.Count; i++)
				if (animations[i].name == animationName) return animations[i];
			Animation animation = new Animation(animationName, null, DefaultDuration);
			animations.Add(animation);
			return animation;
		}

		public override string ToString() { return name ?? base.ToString(); }
	}

	public class Skeleton
	{
		internal SkeletonData data;

		public Skeleton(SkeletonData data) { this.data = data; }

		public SkeletonData Data { get { return data; } }
	}

	public class TrackEntry
	{
		internal TrackEntry next;
		internal Animation animation;
		internal bool loop;
		internal float delay, time, lastTime = -1, endTime, timeScale = 1;

		public Animation Animation { get { return animation; } }
		public float EndTime { get { return endTime; } set { endTime = value; } }
		public float TimeScale { get { return timeScale; } set { timeScale = value; } }

		public override string ToString() { return animation == null ? "<none>" : animation.name; }
	}

	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		public event StartEndDelegate End;
		public event EventDelegate Event;
		public event CompleteDelegate Complete;

		private SkeletonData data;
		private List<TrackEntry> tracks = new List<TrackEntry>();
		private List<Event> events = new List<Event>();
		private float timeScale = 1;

		public AnimationState(SkeletonData data) { this.data = data; }

		/// <summary>
		/// Moves every track's time on. A queued entry takes over once its delay has passed; a
		/// non-looping entry with nothing queued is cleared (End) once it has been applied past
		/// its end.
		/// </summary>
		public void Update(float delta)
		{
			delta *= timeScale;
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current == null) continue;

				current.time += delta * current.timeScale;

				TrackEntry next = current.next;
				if (next != null)
				{
					next.time = current.lastTime - next.delay;
					if (next.time >= 0) SetCurrent(i, next);
				}
				else if (!current.loop && current.lastTime >= current.endTime)
				{
					ClearTrack(i);
				}
			}
		}

		/// <summary>
		/// Applies each track at its time: raises the timelines' events, and Complete when a
		/// looping entry wraps or a non-looping one reaches its end.
		/// </summary>
		public void Apply(Skeleton skeleton)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current == null) continue;

				events.Clear();

				float time = current.time;
				float lastTime = current.lastTime;
				float endTime = current.endTime;
				bool loop = current.loop;
				if (!loop && time > endTime) time = endTime;

				current.animation.Apply(skeleton, lastTime, time, loop, events);

				List<Event> fired = new List<Event>(events);
				for (int ii = 0; ii < fired.Count; ii++)
				{
					if (Event != null) Event(this, i, fired[ii]);
				}

				bool bComplete;
				if (endTime <= 0) bComplete = lastTime < 0 || (!loop && lastTime < endTime);
				else if (loop) bComplete = lastTime >= 0 && (lastTime % endTime) > (time % endTime);
				else bComplete = lastTime < endTime && time >= endTime;
				if (bComplete)
				{
					int count = (endTime > 0) ? (int)(time / endTime) : 1;
					if (Complete != null) Complete(this, i, count);
				}

				current.lastTime = current.time;
			}
		}

		public void ClearTrack(int trackIndex)
		{
			if (trackIndex < 0 || trackIndex >= tracks.Count) return;
			TrackEntry current = tracks[trackIndex];
			if (current == null) return;

			if (End != null) End(this, trackIndex);

			tracks[trackIndex] = null;
		}

		private TrackEntry ExpandToIndex(int index)
		{
			if (index < tracks.Count) return tracks[index];
			while (index >= tracks.Count)
				tracks.Add(null);
			return null;
		}

		private void SetCurrent(int index, TrackEntry entry)
		{
			TrackEntry current = ExpandToIndex(index);
			if (current != null)
			{
				if (End != null) End(this, index);
			}

			tracks[index] = entry;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			return SetAnimation(trackIndex, data.FindAnimation(animationName), loop);
		}

		/// <summary>
		/// Sets the current animation of the track; whatever was queued on it is dropped, and the
		/// entry it replaces ends.
		/// </summary>
		public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
		{
			TrackEntry current = ExpandToIndex(trackIndex);
			if (current != null) current.next = null;

			TrackEntry entry = new TrackEntry();
			entry.animation = animation;
			entry.loop = loop;
			entry.endTime = animation.duration;
			SetCurrent(trackIndex, entry);
			return entry;
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			return AddAnimation(trackIndex, data.FindAnimation(animationName), loop, delay);
		}

		/// <summary>
		/// Queues an animation after the last entry of the track. A delay of 0 or less is counted
		/// from the end of the entry before it.
		/// </summary>
		public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
		{
			TrackEntry entry = new TrackEntry();
			entry.animation = animation;
			entry.loop = loop;
			entry.endTime = animation.duration;

			TrackEntry last = ExpandToIndex(trackIndex);
			if (last != null)
			{
				while (last.next != null)
					last = last.next;
				last.next = entry;
			}
			else
			{
				SetCurrent(trackIndex, entry);
			}

			if (delay <= 0)
			{
				if (last != null) delay += last.endTime;
				else delay = 0;
			}
			entry.delay = delay;

			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			if (trackIndex < 0 || trackIndex >= tracks.Count) return null;
			return tracks[trackIndex];
		}

		/// <summary>
		/// The names of the current animations, comma separated, or "&lt;none&gt;".
		/// </summary>
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			for (int i = 0, n = tracks.Count; i < n; i++)
			{
				TrackEntry entry = tracks[i];
				if (entry == null) continue;
				if (buffer.Length > 0) buffer.Append(", ");
				buffer.Append(entry.ToString());
			}
			return buffer.Length == 0 ? "<none>" : buffer.ToString();
		}
	}
}
