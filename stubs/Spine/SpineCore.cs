// Stand-in for the Spine runtime's core (spine-csharp), written from what the game's scripts and
// src/Spine/*.cs call: bones, slots, skeletons, animations with their timelines and keyed events,
// and the animation state that plays animations on tracks.
using System;
using System.Collections.Generic;

namespace Spine {
	public class ExposedList<T> {
		public T[] Items = new T[4];
		public int Count;

		public void Add (T item) {
			if (Count == Items.Length) Array.Resize(ref Items, Count * 2);
			Items[Count++] = item;
		}
	}

	public class BoneData {
		internal string name;
		internal BoneData parent;
		public float x, y, rotation, scaleX = 1, scaleY = 1;

		public BoneData (string name, BoneData parent) {
			this.name = name;
			this.parent = parent;
		}
	}

	public class Bone {
		internal BoneData data;
		internal Bone parent;
		public float x, y, rotation, scaleX, scaleY;
		public float worldX, worldY, worldRotation, worldScaleX, worldScaleY;

		public Bone (BoneData data, Bone parent) {
			this.data = data;
			this.parent = parent;
			x = data.x; y = data.y; rotation = data.rotation; scaleX = data.scaleX; scaleY = data.scaleY;
		}

		/// <summary>World values from the parent's: its offset turned by the parent's rotation.</summary>
		internal void UpdateWorldTransform () {
			if (parent == null) {
				worldX = x; worldY = y; worldRotation = rotation; worldScaleX = scaleX; worldScaleY = scaleY;
				return;
			}
			double r = parent.worldRotation * Math.PI / 180;
			float px = x * parent.worldScaleX, py = y * parent.worldScaleY;
			worldX = parent.worldX + px * (float)Math.Cos(r) - py * (float)Math.Sin(r);
			worldY = parent.worldY + px * (float)Math.Sin(r) + py * (float)Math.Cos(r);
			worldRotation = parent.worldRotation + rotation;
			worldScaleX = parent.worldScaleX * scaleX;
			worldScaleY = parent.worldScaleY * scaleY;
		}
	}

	public class SlotData {
		internal string name;
		public SlotData (string name) { this.name = name; }
	}

	public class Slot {
		internal SlotData data;
		public string attachmentName;
		public Slot (SlotData data) { this.data = data; }
	}

	public class SkeletonData {
		public ExposedList<BoneData> bones = new ExposedList<BoneData>();
		public ExposedList<SlotData> slots = new ExposedList<SlotData>();
		public ExposedList<Animation> animations = new ExposedList<Animation>();

		public Animation FindAnimation (string animationName) {
			for (int i = 0; i < animations.Count; i++)
				if (animations.Items[i].name == animationName) return animations.Items[i];
			return null;
		}
	}

	public class Skeleton {
		internal SkeletonData data;
		internal ExposedList<Bone> bones = new ExposedList<Bone>();
		internal ExposedList<Slot> slots = new ExposedList<Slot>();
		public float time;

		public SkeletonData Data { get { return data; } }
		public ExposedList<Bone> Bones { get { return bones; } }
		public ExposedList<Slot> Slots { get { return slots; } }

		/// <summary>Bones are listed parents first, so each parent exists when its child is made.</summary>
		public Skeleton (SkeletonData data) {
			this.data = data;
			for (int i = 0; i < data.bones.Count; i++) {
				BoneData boneData = data.bones.Items[i];
				Bone parent = null;
				for (int p = 0; p < i; p++)
					if (data.bones.Items[p] == boneData.parent) parent = bones.Items[p];
				bones.Add(new Bone(boneData, parent));
			}
			for (int i = 0; i < data.slots.Count; i++)
				slots.Add(new Slot(data.slots.Items[i]));
		}

		public void SetAttachment (string slotName, string attachmentName) {
			for (int i = 0; i < slots.Count; i++) {
				if (slots.Items[i].data.name == slotName) {
					slots.Items[i].attachmentName = attachmentName;
					return;
				}
			}
			throw new Exception("Slot not found: " + slotName);
		}

		public void Update (float delta) { time += delta; }

		public void UpdateWorldTransform () {
			for (int i = 0; i < bones.Count; i++) bones.Items[i].UpdateWorldTransform();
		}
	}

	public interface Timeline {
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha);
	}

	/// <summary>The base of the keyframed timelines. Every segment between keys is linear here.</summary>
	abstract public class CurveTimeline : Timeline {
		public CurveTimeline (int frameCount) { }

		public float GetCurvePercent (int frameIndex, float percent) { return percent; }

		abstract public void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha);
	}

	/// <summary>frames holds [time, x, y] for each key. Only ScaleTimeline derives from it and applies them.</summary>
	abstract public class TranslateTimeline : CurveTimeline {
		internal int boneIndex;
		internal float[] frames;

		public TranslateTimeline (int frameCount) : base(frameCount) {
			frames = new float[frameCount * 3];
		}

		public int BoneIndex { get { return boneIndex; } set { boneIndex = value; } }

		public void SetFrame (int frameIndex, float time, float x, float y) {
			frameIndex *= 3;
			frames[frameIndex] = time;
			frames[frameIndex + 1] = x;
			frames[frameIndex + 2] = y;
		}
	}

	public class EventData {
		public string name;
		public EventData (string name) { this.name = name; }
	}

	public class Event {
		public EventData Data;
		public int Int;

		public Event (EventData data) { Data = data; }
		public override string ToString () { return Data.name; }
	}

	/// <summary>Fires each keyed event whose time lies after lastTime, up to and including time.</summary>
	public class EventTimeline : Timeline {
		internal float[] frames;
		internal Event[] events;

		public EventTimeline (int frameCount) {
			frames = new float[frameCount];
			events = new Event[frameCount];
		}

		public void SetFrame (int frameIndex, float time, Event e) {
			frames[frameIndex] = time;
			events[frameIndex] = e;
		}

		public void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
			if (firedEvents == null) return;
			if (lastTime > time) { // A loop wrapped: the rest of the last pass first.
				Apply(skeleton, lastTime, float.MaxValue, firedEvents, alpha);
				lastTime = -1;
			}
			for (int i = 0; i < frames.Length; i++)
				if (frames[i] > lastTime && frames[i] <= time) firedEvents.Add(events[i]);
		}
	}

	public class Animation {
		internal string name;
		internal ExposedList<Timeline> timelines;
		internal float duration;

		public Animation (string name, ExposedList<Timeline> timelines, float duration) {
			this.name = name;
			this.timelines = timelines;
			this.duration = duration;
		}

		public string Name { get { return name; } }

		/// <summary>Poses the skeleton at time; a looping animation wraps both times into its length.</summary>
		public void Apply (Skeleton skeleton, float lastTime, float time, bool loop, ExposedList<Event> events) {
			if (loop && duration != 0) {
				time %= duration;
				if (lastTime > 0) lastTime %= duration;
			}
			for (int i = 0; i < timelines.Count; i++)
				timelines.Items[i].Apply(skeleton, lastTime, time, events, 1);
		}

		/// <summary>The index of the first key, step values apart, whose time is after target.</summary>
		internal static int binarySearch (float[] values, float target, int step) {
			int low = 0, high = values.Length / step - 1;
			while (low < high) {
				int mid = (low + high) / 2;
				if (values[mid * step] > target) high = mid;
				else low = mid + 1;
			}
			return low * step;
		}
	}

	public class TrackEntry {
		internal Animation animation;
		internal bool loop, ended;
		internal float delay, time, lastTime = -1, endTime;

		public Animation Animation { get { return animation; } }
		public float Time { get { return time; } }
		public override string ToString () { return animation.name; }
	}

	/// <summary>
	/// Plays animations on tracks. A queued entry starts once the entry before it has played for its
	/// delay (or to its end, for a delay of 0 or less); on an empty track it waits its delay.
	/// </summary>
	public class AnimationState {
		public delegate void StartEndDelegate (AnimationState state, int trackIndex);
		public delegate void EventDelegate (AnimationState state, int trackIndex, Event e);
		public event StartEndDelegate End;
		public event EventDelegate Event;

		class Track {
			internal TrackEntry current, previous;
			internal List<TrackEntry> queue = new List<TrackEntry>();
		}

		readonly SkeletonData data;
		readonly List<Track> tracks = new List<Track>();
		readonly ExposedList<Event> fired = new ExposedList<Event>();

		public AnimationState (SkeletonData data) { this.data = data; }

		Track GetTrack (int index) {
			while (tracks.Count <= index) tracks.Add(new Track());
			return tracks[index];
		}

		TrackEntry NewEntry (string animationName, bool loop, float delay) {
			Animation animation = data.FindAnimation(animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName);
			return new TrackEntry { animation = animation, loop = loop, delay = delay, endTime = animation.duration };
		}

		void SetCurrent (int index, Track track, TrackEntry entry) {
			TrackEntry old = track.current;
			track.current = entry;
			if (old != null) EndEntry(index, old);
		}

		void EndEntry (int index, TrackEntry entry) {
			if (entry.ended) return;
			entry.ended = true;
			if (End != null) End(this, index);
		}

		public TrackEntry GetCurrent (int trackIndex) {
			return trackIndex < tracks.Count ? tracks[trackIndex].current : null;
		}

		/// <summary>Replaces the current entry and drops what was queued.</summary>
		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
			Track track = GetTrack(trackIndex);
			TrackEntry entry = NewEntry(animationName, loop, 0);
			track.queue.Clear();
			SetCurrent(trackIndex, track, entry);
			return entry;
		}

		public TrackEntry AddAnimation (int trackIndex, string animationName, bool loop, float delay) {
			Track track = GetTrack(trackIndex);
			TrackEntry entry = NewEntry(animationName, loop, delay);
			TrackEntry last = track.queue.Count > 0 ? track.queue[track.queue.Count - 1] : track.current;
			if (last == null) {
				entry.time = -delay;
				track.current = entry;
			} else {
				if (delay <= 0) entry.delay = last.endTime;
				track.queue.Add(entry);
			}
			return entry;
		}

		public void Update (float delta) {
			for (int i = 0; i < tracks.Count; i++) {
				Track track = tracks[i];
				TrackEntry current = track.current;
				if (current == null) continue;
				current.time += delta;
				if (track.queue.Count > 0 && current.time >= track.queue[0].delay) {
					TrackEntry next = track.queue[0];
					track.queue.RemoveAt(0);
					next.time = current.time - next.delay;
					track.previous = current;
					SetCurrent(i, track, next);
				} else if (!current.loop && current.time >= current.endTime) {
					EndEntry(i, current);
				}
			}
		}

		/// <summary>Poses the skeleton and calls Event for each keyed event the time passed.</summary>
		public void Apply (Skeleton skeleton) {
			for (int i = 0; i < tracks.Count; i++) {
				Track track = tracks[i];
				if (track.previous != null) { // The entry that just gave way still fires its last events.
					ApplyEntry(i, skeleton, track.previous);
					track.previous = null;
				}
				if (track.current != null && track.current.time >= 0) ApplyEntry(i, skeleton, track.current);
			}
		}

		void ApplyEntry (int trackIndex, Skeleton skeleton, TrackEntry entry) {
			fired.Count = 0;
			entry.animation.Apply(skeleton, entry.lastTime, entry.time, entry.loop, fired);
			entry.lastTime = entry.time;
			Event[] events = new Event[fired.Count];
			Array.Copy(fired.Items, events, fired.Count);
			foreach (Event e in events)
				if (Event != null) Event(this, trackIndex, e);
		}
	}
}
