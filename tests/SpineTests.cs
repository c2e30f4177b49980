/*
 * Tests Spine runtime parts without loading scenes. Keyed rotate and scale timelines are applied
 * to a one-bone skeleton, and SpineGauge, Raptor and Spineboy components are built on an object
 * that starts inactive. Host.Reset and Host.Run or Host.Frame then drive time.
 */
using System;
using System.IO;
using Spine;
using UnityEngine;
using Xunit;

public class SpineTests
{
    static SkeletonData Arm()
    {
        SkeletonData data = new SkeletonData();
        // The setup pose is rotation 10 and scaleX 2. Rotate keys add to the rotation and scale
        // keys multiply the scale.
        data.bones.Add(new BoneData("arm", null) { rotation = 10, scaleX = 2 });
        return data;
    }

    static Spine.Animation Pose()
    {
        // Rotation keys are 0 at 0 s, 90 at 1 s and -170 at 2 s. Scale keys are (1, 1) at 0 s and
        // (3, 2) at 1 s, and the animation lasts 2 seconds.
        RotateTimeline rotate = new RotateTimeline(3) { BoneIndex = 0 };
        rotate.SetFrame(0, 0, 0);
        rotate.SetFrame(1, 1, 90);
        rotate.SetFrame(2, 2, -170);
        ScaleTimeline scale = new ScaleTimeline(2) { BoneIndex = 0 };
        scale.SetFrame(0, 0, 1, 1);
        scale.SetFrame(1, 1, 3, 2);
        ExposedList<Timeline> timelines = new ExposedList<Timeline>();
        timelines.Add(rotate);
        timelines.Add(scale);
        return new Spine.Animation("pose", timelines, 2);
    }

    static Bone PoseAt(float time, bool loop = false)
    {
        // A new skeleton on each call keeps one pose from carrying over into the next assert.
        Skeleton skeleton = new Skeleton(Arm());
        Pose().Apply(skeleton, 0, time, loop, null);
        return skeleton.Bones.Items[0];
    }

    [Fact]
    public void RotateAndScaleTimelinesInterpolateKeysFromTheSetupPose()
    {
        Bone half = PoseAt(0.5f);
        // At 0.5 s the rotation is 10 + 45 = 55, scaleX is 2 × 2 = 4 and scaleY is 1.5. At 1.5 s
        // the rotation turns the short way from 90 to -170 (+100), so it is 10 + 140 = 150. At 2.5
        // s the last keys hold (-160, and scaleX 6) unless looping wraps back to 0.5 s. Before the
        // first key the setup 10 stays.
        Assert.Equal(55, half.rotation, 3);
        Assert.Equal(4, half.scaleX, 3);
        Assert.Equal(1.5f, half.scaleY, 3);
        Assert.Equal(150, PoseAt(1.5f).rotation, 3);
        Assert.Equal(-160, PoseAt(2.5f).rotation, 3);
        Assert.Equal(6, PoseAt(2.5f).scaleX, 3);
        Assert.Equal(55, PoseAt(2.5f, true).rotation, 3);
        Assert.Equal(10, PoseAt(-1).rotation, 3);
    }

    /// <summary>Adds the components to an inactive object, sets them, then wakes it, as a scene does.</summary>
    static GameObject Build(Action<GameObject> add)
    {
        GameObject go = new GameObject("Spine");
        go.SetActive(false);
        add(go);
        go.SetActive(true);
        return go;
    }

    [Fact]
    public void SpineGaugePosesItsSkeletonAtItsFill()
    {
        Host.Reset(1);
        SkeletonData data = Arm();
        data.animations.Add(Pose());
        GameObject gauge = Build(go => {
            go.AddComponent<SkeletonRenderer>().skeletonData = data;
            SpineGauge g = go.AddComponent<SpineGauge>();
            g.fill = 0.5f;
            g.fillAnimationName = "pose";
        });
        Host.Frame();
        Bone bone = gauge.GetComponent<SkeletonRenderer>().skeleton.Bones.Items[0];
        // A fill of 0.5 poses the bone at half time, so scaleX is 4. The root bone has no parent,
        // so its world scale matches.
        Assert.Equal(4, bone.scaleX, 3);
        Assert.Equal(4, bone.worldScaleX, 3);
    }

    [Fact]
    public void RaptorQueuesGungrabOnTrackOneAfterTwoSeconds()
    {
        Host.Reset(1);
        GameObject raptor = Build(go => {
            go.AddComponent<SkeletonAnimation>().skeletonData = Skeletons.Data(new[] { "walk", "empty", "gungrab" });
            go.AddComponent<Raptor>();
        });
        Spine.AnimationState state = raptor.GetComponent<SkeletonAnimation>().state;
        // Track 1 is expected to hold "empty" until just past two seconds.
        Host.Run(1.9f);
        Assert.Equal("empty", state.GetCurrent(1).ToString());
        Host.Run(0.2f);
        Assert.Equal("gungrab", state.GetCurrent(1).ToString());
    }

    [Fact]
    public void SpineboyJumpsAfterTwoSecondsThenRunsAndJumpsAgainWhenClicked()
    {
        Host.Reset(1);
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // Adds a main camera before Spineboy wakes, which the click below needs.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject boy = Build(go => {
            go.AddComponent<SkeletonAnimation>().skeletonData = Skeletons.Data(new[] { "jump", "run" });
            go.AddComponent<BoxCollider>().size = new UnityEngine.Vector3(2, 4, 1);
            go.AddComponent<Spineboy>();
        });
        Spine.AnimationState state = boy.GetComponent<SkeletonAnimation>().state;
        Host.Run(1.9f);
        Assert.True(state.GetCurrent(0).Time < 0);
        Host.Run(0.2f);
        Assert.Equal("jump", state.GetCurrent(0).ToString());
        Host.Run(0.5f);
        Assert.Equal("run", state.GetCurrent(0).ToString());
        Assert.Contains(": event OnComplete, 0", log.ToString());
        Assert.Contains("start: run", log.ToString());

        // The pointer at (0, 0) falls inside the 2 × 4 collider centred on the object.
        Host.SetPointer(0, 0);
        Host.PressMouse();
        Host.Frame();
        Assert.Equal("jump", state.GetCurrent(0).ToString());
        Host.Run(0.6f);
        Assert.Equal("run", state.GetCurrent(0).ToString());
        Assert.Empty(Host.Errors);
    }
}
