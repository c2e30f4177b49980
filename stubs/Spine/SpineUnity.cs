// Stand-in for the spine-unity components that the scripts use: a renderer that builds its skeleton
// from its skeleton data when it wakes, and an animation component that plays and applies an
// AnimationState every frame while enabled.
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour {
	/// <summary>Spine reads this from an exported data asset; here the scene hands it in.</summary>
	public Spine.SkeletonData skeletonData;
	public Spine.Skeleton skeleton;

	public virtual void Awake () {
		skeleton = new Spine.Skeleton(skeletonData);
	}
}

public class SkeletonAnimation : SkeletonRenderer {
	public Spine.AnimationState state;
	public bool loop;
	string _animationName;

	/// <summary>The animation on track 0; a new name plays it there with the current loop.</summary>
	public string AnimationName {
		get {
			Spine.TrackEntry entry = state == null ? null : state.GetCurrent(0);
			return entry == null ? _animationName : entry.Animation.Name;
		}
		set {
			if (state == null) { _animationName = value; return; }
			if (value == AnimationName) return;
			_animationName = value;
			state.SetAnimation(0, value, loop);
		}
	}

	public override void Awake () {
		base.Awake();
		state = new Spine.AnimationState(skeletonData);
		if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
	}

	void Update () {
		state.Update(Time.deltaTime);
		state.Apply(skeleton);
		skeleton.Update(Time.deltaTime);
		skeleton.UpdateWorldTransform();
	}
}

[System.AttributeUsage(System.AttributeTargets.Field)]
public class SpineAnimation : System.Attribute {
	public string startsWith, dataField;

	public SpineAnimation (string startsWith = "", string dataField = "") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}
}

namespace Spine.Unity {
	/// <summary>Attaches sprites to skeleton slots in spine-unity; the scripts only look it up.</summary>
	public class SpriteAttacher : MonoBehaviour { }
}
