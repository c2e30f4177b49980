namespace Spine {
/// <summary>
/// frames holds triples of [time, x, y], and keyframe i sits at 3i. Values multiply the bone's
/// setup scale rather than replacing it.
/// </summary>
public class ScaleTimeline : TranslateTimeline {
	public ScaleTimeline (int frameCount)
		: base(frameCount) {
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

		if (time >= frames[frames.Length - 3]) { // Time is after last frame.
			// For example, setup scale 2 and key 1.5 give target 3. With alpha 0.5 and a current
			// scale of 2, the result is 2.5.
			bone.scaleX += (bone.data.scaleX * frames[frames.Length - 2] - bone.scaleX) * alpha;
			bone.scaleY += (bone.data.scaleY * frames[frames.Length - 1] - bone.scaleY) * alpha;
			return;
		}

		// Interpolate between the previous frame and the current frame.
		int frame = Animation.binarySearch(frames, time, 3);
		float prevX = frames[frame - 2];
		float prevY = frames[frame - 1];
		float frameTime = frames[frame];
		// Same time fraction as the rotation timeline. For example, times 1 and 2 with time 1.5
		// give 0.5, which is clamped to [0, 1] before the curve.
		float percent = 1 - (time - frameTime) / (frames[frame - 3] - frameTime);
		// frame / 3 - 1 is the previous keyframe's index.
		percent = GetCurvePercent(frame / 3 - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

		bone.scaleX += (bone.data.scaleX * (prevX + (frames[frame + 1] - prevX) * percent) - bone.scaleX) * alpha;
		bone.scaleY += (bone.data.scaleY * (prevY + (frames[frame + 2] - prevY) * percent) - bone.scaleY) * alpha;
	}
}
}
