// Plain stand-in for the Unity engine (UnityEngine): coroutine handles and yield instructions.
// EngineLoop steps coroutines: null = next frame, WaitForSeconds = scaled time, WaitForEndOfFrame = end of frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;          // null (next frame), WaitForSeconds, WaitForEndOfFrame or Coroutine
        internal int yieldFrame;       // frame in which the last yield happened
        internal double resumeAt;      // WaitForSeconds: scaled time to resume at
        internal int endFrame;         // WaitForEndOfFrame: frame whose end resumes it
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
