// Stand-in for BJSYGameCore's Timer: frame time counted from start against a duration.
using UnityEngine;

namespace BJSYGameCore
{
    public class Timer
    {
        float startTime;
        public float duration { get; set; }
        public bool isStarted { get; private set; }
        /// <summary>Seconds since start; 0 before it.</summary>
        public float time => isStarted ? Time.time - startTime : 0;
        public void start()
        {
            startTime = Time.time;
            isStarted = true;
        }
        public bool isExpired() => isStarted && time >= duration;
    }
}
