// Plain stand-in for spine-csharp 2.x (Spine): a keyed animation event as the game's handlers see
// it: ToString() is the event name, Int and String its payloads.
namespace Spine
{
    public class EventData
    {
        public string Name { get; private set; }

        public EventData(string name)
        {
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class Event
    {
        public EventData Data { get; private set; }
        public int Int { get; set; }
        public string String { get; set; }

        public Event(EventData data)
        {
            Data = data;
        }

        public override string ToString()
        {
            return Data.Name;
        }
    }
}
