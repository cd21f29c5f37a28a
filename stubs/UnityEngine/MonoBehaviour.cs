// Stand-in for Unity's MonoBehaviour, Invoke and coroutines (not the engine; plain behaviour for the game's scripts).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Awake sent; OnEnable sent and no OnDisable since; Start sent.
        internal bool awoken, live, started;

        // Calls the method after time seconds of scaled time, even while the object is inactive.
        public void Invoke(string methodName, float time) => Loop.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Loop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Loop.invokes.RemoveAll(i => i.owner == (object)this);
        public void CancelInvoke(string methodName) => Loop.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);

        // Runs to its first yield now; stops when the object is deactivated or destroyed.
        public Coroutine StartCoroutine(IEnumerator routine) => Loop.StartRoutine(this, routine);
        public void StopAllCoroutines() => Loop.StopRoutines(this);
    }

    public class YieldInstruction
    {
    }

    // Waits in scaled time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Resumes after the next fixed step's physics.
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object waitFor;
        internal long resumeAt, frame;
    }
}
