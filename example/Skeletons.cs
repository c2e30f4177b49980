// Placeholder skeleton data for the Spine stand-in. Skeletons are art, so each one here has a root
// bone, the slots the scripts set, and the animations they name, each 0.5 s long with "OnComplete"
// keyed at its end and, in the player's attack and punch clips, "OnShoot" keyed in the middle.
using System.Collections.Generic;
using System.Linq;
using Spine;

public static class Skeletons
{
    public const float Length = 0.5f;

    public static SkeletonData Data(IEnumerable<string> animations, params string[] slots)
    {
        SkeletonData data = new SkeletonData();
        data.bones.Add(new BoneData("root", null));
        foreach (string slot in slots) data.slots.Add(new SlotData(slot));
        foreach (string name in animations)
        {
            bool shoots = name.Contains("_attack") || name.Contains("_punch");
            EventTimeline events = new EventTimeline(shoots ? 2 : 1);
            if (shoots) events.SetFrame(0, Length / 2, new Event(new EventData("OnShoot")));
            events.SetFrame(shoots ? 1 : 0, Length, new Event(new EventData("OnComplete")));
            ExposedList<Timeline> timelines = new ExposedList<Timeline>();
            timelines.Add(events);
            data.animations.Add(new Animation(name, timelines, Length));
        }
        return data;
    }

    /// <summary>Each stance's idle, turn, death and attacks (punches for fists), and the entrance.</summary>
    public static SkeletonData Player()
    {
        List<string> names = new List<string> { "entering" };
        foreach (string stance in new[] { "fists", "pistol", "swords", "greatsword", "shotgun" })
        {
            names.AddRange(new[] { "_idle", "_turn", "_death" }.Select(a => stance + a));
            if (stance == "fists") names.AddRange(Enumerable.Range(1, 4).Select(i => "fists_punch" + i));
            else names.AddRange(Enumerable.Range(1, 3).Select(i => stance + "_attack" + i));
        }
        return Data(names, "Weapon1", "Weapon2");
    }

    public static SkeletonData Enemy()
    {
        return Data(new[] { "run", "idle", "hit", "death" }.Concat(Enumerable.Range(1, 6).Select(i => "attack" + i)));
    }

    public static SkeletonData Prop(string animation) { return Data(new[] { animation }); }
}
