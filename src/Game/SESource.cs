/*
 * Wraps an AudioSource that plays a single sound effect and raises onFinished when playback stops
 * or a fade-out completes. Update checks nothing until play has been called, and only the listener
 * decides whether to call remove.
 */
using UnityEngine;
namespace Game {
    [RequireComponent(typeof(AudioSource))]
    public class SESource : MonoBehaviour {
        public event System.Action<SESource> onFinished;
        private bool isStarted = false;
        public AudioClip clip {
            get => source.clip;
            set => source.clip = value;
        }
        public float pitch {
            get => source.pitch;
            set => source.pitch = value;
        }
        public bool loop {
            get => source.loop;
            set => source.loop = value;
        }

        /// <summary>
        /// The AudioSource is fetched lazily and cached, and RequireComponent guarantees that one
        /// exists on the same object.
        /// </summary>
        private AudioSource _source;
        private AudioSource source {
            get {
                if(!_source)
                    _source = GetComponent<AudioSource>();
                return _source;
            }
        }

        private bool isFadingOut = false;
        private float fadingTime = 0f;
        private float fadingTargetTime;
        
        public void play() {
            isStarted = true;
            this.source.Play();
        }

        public void fadeOut(float time) {
            isFadingOut = true;
            fadingTargetTime = time;
        }

        public void remove() {
            Destroy(this.gameObject);
        }

        /// <summary>
        /// isStarted is never reset, so once playback ends finish fires again on every frame. A
        /// listener should remove the object or unsubscribe.
        /// </summary>
        void Update() {
            if(isStarted) {
                if(!source.isPlaying) {
                    finish();
                    return;
                }

                if(isFadingOut) {
                    fadingTime += Time.deltaTime;
                    // The volume falls linearly to zero. For example, with a 2 s fade, after 0.5 s
                    // the volume is 1 - 0.25 = 0.75, and Clamp01 keeps it within 0 to 1.
                    source.volume = 1f - Mathf.Clamp01(fadingTime / fadingTargetTime);
                    if(fadingTime >= fadingTargetTime) {
                        finish();
                    }
                }
            }
        }

        void finish() {
            onFinished?.Invoke(this);
        }
    }
}
