/*
 * Poses a skeleton by sampling one animation at fill seconds, so fill in 0–1 selects a pose within
 * its first second, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(SkeletonRenderer))]
public class SpineGauge : MonoBehaviour {

	[Range(0, 1)]
	public float fill;
	[SpineAnimation]
	public string fillAnimationName;
	Spine.Animation fillAnimation;
	SkeletonRenderer skeletonRenderer;

	void Start () {
		skeletonRenderer = GetComponent<SkeletonRenderer>();
	}

	void Update () {

		Spine.Skeleton skeleton = skeletonRenderer.skeleton;
		if (skeleton == null) return;

		// The lookup is cached after its first success.
		if (fillAnimation == null) {
			fillAnimation = skeleton.Data.FindAnimation(fillAnimationName);
			if (fillAnimation == null) return;
		}

		fillAnimation.Apply(skeleton, 0, fill, false, null);
		skeleton.Update(Time.deltaTime);
		skeleton.UpdateWorldTransform();
	}
}
