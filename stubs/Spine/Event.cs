// Plain stand-in for spine-csharp 2.x (Spine): a keyed animation event as the game's handlers see
// it: ToString() is the event name, Int and String its payloads.
namespace Spine
{
    public class Event
    {
        readonly string name;
        public int Int { get; set; }
        public string String { get; set; }

        public Event(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
