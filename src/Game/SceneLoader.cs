/*
 * On start, loads the scene at the configured path in Single mode, and copies the operation's
 * progress to the slider each frame until the load reports done. In Single mode Unity unloads the
 * current scenes, this loader included, once the new scene is active.
 */
using System.Collections;
using System.Collections.Generic;
using BJSYGameCore;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Game {
    public class SceneLoader : MonoBehaviour {
        [SerializeField]
        private string path;
        [SerializeField]
        private Slider slider;
        private LoadSceneOperation op;

        void Start() {
            StartCoroutine(loading());
        }

        IEnumerator loading() {
            op = new LoadSceneOperation(path, LoadSceneMode.Single);

            while(!op.operation.isDone) {
                slider.value = op.operation.progress;
                yield return null;
            }
        }

        void Update() {
        }

    }
}
