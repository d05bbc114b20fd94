/*
 * Plays sound effects, by the configured name or from a given clip, through the SEManager that
 * InstanceFinder finds for this component. Nothing plays if no manager is found.
 */
using UnityEngine;
using BJSYGameCore;

namespace Game {
    public class SEPlayer : MonoBehaviour {
        [SerializeField]
        private string se_name;

        public void Play() {
            PlaySE(se_name);
        }

        public void PlaySE(string name) {
            InstanceFinder.findInstance<SEManager>(this)?.PlaySE(name);
        }

        public void PlaySE(AudioClip clip) {
            InstanceFinder.findInstance<SEManager>(this)?.playSE(clip);
        }
    }
}
