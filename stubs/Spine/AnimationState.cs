// Stand-in for the spine-csharp runtime's AnimationState and Event: the events a SkeletonAnimation raises.
namespace Spine
{
    public class Event
    {
        public string Name;

        public Event(string name = "")
        {
            Name = name;
        }
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

        public event StartEndDelegate End;
        public event EventDelegate Event;

        // The host raises an animation's keyed event (no animation data in the stand-in).
        public void RaiseEvent(Event e)
        {
            if (Event != null) Event(this, 0, e);
        }

        internal void RaiseEnd(int trackIndex)
        {
            if (End != null) End(this, trackIndex);
        }
    }
}
