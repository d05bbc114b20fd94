// Stand-in for UnityEngine's Animator, AnimationCurve and Keyframe: curves evaluate as Unity's do; an animator plays
// one clip at a time by name, for the clip's length; nothing is drawn.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The state played is the clip of that name. An enabled animator plays on with frame time; a disabled one only
    /// when stepped by Update. Triggers change nothing.
    /// </summary>
    public class Animator : Behaviour
    {
        AnimationClip _clip;
        float _playedAt, _stepped;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public void Play(string stateName)
        {
            _clip = System.Array.Find(runtimeAnimatorController?.animationClips ?? new AnimationClip[0], c => c.name == stateName);
            _playedAt = Time.time;
            _stepped = 0;
        }
        public void Update(float deltaTime) => _stepped += deltaTime;
        public void SetTrigger(string name) { }
        /// <summary>Played time over the clip's length; a missing or empty clip is at its end.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float played = enabled ? Time.time - _playedAt : _stepped;
            return new AnimatorStateInfo { normalizedTime = _clip != null && _clip.length > 0 ? played / _clip.length : 1 };
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd == timeStart ? 0 : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, slope), new Keyframe(timeEnd, valueEnd, slope, 0));
        }
        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) => Linear(timeStart, value, timeEnd, value);

        /// <summary>Hermite interpolation between the keys around the time; before the first or after the last key the curve holds its end value.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                var a = keys[i - 1];
                var b = keys[i];
                if (time > b.time) continue;
                float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                    + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
