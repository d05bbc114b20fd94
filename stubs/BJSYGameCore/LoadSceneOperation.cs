// Stand-in for BJSYGameCore's LoadSceneOperation: starts an asynchronous scene load and exposes its operation.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BJSYGameCore
{
    public class LoadSceneOperation
    {
        public AsyncOperation operation { get; }
        public LoadSceneOperation(string path, LoadSceneMode mode)
        {
            operation = SceneManager.LoadSceneAsync(path, mode);
        }
    }
}
