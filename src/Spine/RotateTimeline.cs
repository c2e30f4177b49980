namespace Spine {
/// <summary>
/// frames holds pairs of [time, angle], so keyframe i sits at 2i and 2i+1. For example, 3 keyframes
/// take 6 floats.
/// </summary>
public class RotateTimeline : CurveTimeline {
	/// <summary>
	/// Offsets from a keyframe's time index: -2 reaches the previous keyframe's time, and +1
	/// reaches this keyframe's angle.
	/// </summary>
	protected const int PREV_FRAME_TIME = -2;
	protected const int FRAME_VALUE = 1;

	internal int boneIndex;
	internal float[] frames;

	public RotateTimeline (int frameCount)
		: base(frameCount) {
		frames = new float[frameCount << 1];
	}

	public int BoneIndex {
		get { return boneIndex; }
		set { boneIndex = value; }
	}

	public float[] Frames {
		get { return frames; }
		set { frames = value; }
	}

	/// <summary>Sets the time and angle of the specified keyframe.</summary>
	public void SetFrame (int frameIndex, float time, float angle) {
		frameIndex <<= 1;
		frames[frameIndex] = time;
		frames[frameIndex + 1] = angle;
	}

	/// <summary>Applies the timeline to the skeleton.</summary>
	/// <param name="skeleton">The skeleton the timeline is being applied to.</param>
	/// <param name="lastTime">The last time in seconds the timeline was applied.</param>
	/// <param name="time">The time in seconds the skeleton is being posed for. The frame before and the frame after this time are interpolated.</param>
	/// <param name="firedEvents">Not used by this timeline.</param>
	/// <param name="alpha">0 keeps the current value, 1 applies the timeline value,
	/// values in between mix the current value and the timeline value.</param>
	override public void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
		float[] frames = this.frames;

		if (time < frames[0]) {
			return; // Time is before first frame.
		}

		Bone bone = skeleton.bones.Items[boneIndex];
		float r;
                
		// Angles are relative to the bone's setup rotation. Each difference is wrapped into [-180,
		// 180] so the bone turns the short way. For example, -340 becomes 20.
		if (time >= frames[frames.Length - 2]) { // Time is after last frame.
			r = bone.data.rotation + frames[frames.Length - 1] - bone.rotation;
			while (r > 180)
				r -= 360;
			while (r < -180)
				r += 360;
	                        
			bone.rotation += r * alpha;
			return;
		}
                
		// Interpolate between the previous frame and the current frame.
		int frame = Animation.binarySearch(frames, time, 2);
		float prevRotation = frames[frame - 1];
		float frameTime = frames[frame];
		// With previous time 1, next time 2 and time 1.25, percent = 1 - (-0.75 / -1) = 0.25.
		float percent = 1 - (time - frameTime) / (frames[frame + PREV_FRAME_TIME] - frameTime);
		// (frame >> 1) - 1 is the previous keyframe's index, whose curve shapes this segment.
		percent = GetCurvePercent((frame >> 1) - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));
                
		r = frames[frame + FRAME_VALUE] - prevRotation;
		while (r > 180)
			r -= 360;
		while (r < -180)
			r += 360;
		r = bone.data.rotation + (prevRotation + r * percent) - bone.rotation;
		while (r > 180)
			r -= 360;
		while (r < -180)
			r += 360;
		bone.rotation += r * alpha;
	}
}
}
