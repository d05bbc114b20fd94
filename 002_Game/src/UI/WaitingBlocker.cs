using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public enum WaitingTask
    {
        UserAccount,
        Editor
    }

    /// <summary>
    /// Covers the screen while any task waits. A task added twice has to be removed twice.
    /// </summary>
    public class WaitingBlocker : MonoBehaviour
    {
        readonly List<WaitingTask> _tasks = new List<WaitingTask>();

        void Awake()
        {
            gameObject.SetActive(false);
        }

        public void addWaitingTask(WaitingTask task)
        {
            _tasks.Add(task);
            gameObject.SetActive(true);
        }

        /// <summary>The blocker shows no text and can't be cancelled, so the text and the cancel choice aren't used.</summary>
        public void addWaitingTask(WaitingTask task, string text, bool cancelable)
        {
            addWaitingTask(task);
        }

        public void removeWaitingTask(WaitingTask task)
        {
            _tasks.Remove(task);
            gameObject.SetActive(_tasks.Count > 0);
        }
    }
}
