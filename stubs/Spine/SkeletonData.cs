// Plain stand-in for spine-csharp 2.x (Spine): a model's animations, read from the placeholder
// skeleton data Resources/Spine/<model>.json, which holds only each animation's duration and its
// keyed events: { "animations": { "Idle": { "duration": 1.0,
//   "events": [ { "time": 0.3, "name": "Hurt", "int": 0, "string": "" } ] } } }.
// A missing file or animation counts as a zero-length animation without events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Spine
{
    internal class AnimationData
    {
        internal float Duration;
        internal List<KeyValuePair<float, Event>> Events = new List<KeyValuePair<float, Event>>();
    }

    internal class SkeletonData
    {
        static readonly Dictionary<string, SkeletonData> loaded = new Dictionary<string, SkeletonData>();
        static readonly AnimationData empty = new AnimationData();
        readonly Dictionary<string, AnimationData> animations = new Dictionary<string, AnimationData>();

        internal static SkeletonData ForModel(string model)
        {
            SkeletonData data;
            if (loaded.TryGetValue(model, out data))
                return data;
            data = new SkeletonData();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Spine", model + ".json");
            if (File.Exists(path))
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    JsonElement anims;
                    if (doc.RootElement.TryGetProperty("animations", out anims))
                        foreach (JsonProperty anim in anims.EnumerateObject())
                            data.animations[anim.Name] = ReadAnimation(anim.Value);
                }
            }
            loaded[model] = data;
            return data;
        }

        static AnimationData ReadAnimation(JsonElement json)
        {
            AnimationData anim = new AnimationData();
            JsonElement value;
            if (json.TryGetProperty("duration", out value))
                anim.Duration = value.GetSingle();
            if (json.TryGetProperty("events", out value))
            {
                foreach (JsonElement e in value.EnumerateArray())
                {
                    Event ev = new Event(e.GetProperty("name").GetString());
                    JsonElement field;
                    if (e.TryGetProperty("int", out field))
                        ev.Int = field.GetInt32();
                    if (e.TryGetProperty("string", out field))
                        ev.String = field.GetString();
                    float time = e.TryGetProperty("time", out field) ? field.GetSingle() : 0f;
                    anim.Events.Add(new KeyValuePair<float, Event>(time, ev));
                }
                anim.Events = anim.Events.OrderBy(e => e.Key).ToList();
            }
            return anim;
        }

        internal AnimationData FindAnimation(string name)
        {
            AnimationData anim;
            // An unknown or null name gives the shared empty animation here, whereas
            // spine-csharp's FindAnimation returns null for an unknown name and throws on a null
            // one.
            return name != null && animations.TryGetValue(name, out anim) ? anim : empty;
        }
    }
}
