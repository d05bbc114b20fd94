using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public enum WaitingTask
    {
        UserAccount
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

        public void removeWaitingTask(WaitingTask task)
        {
            _tasks.Remove(task);
            gameObject.SetActive(_tasks.Count > 0);
        }
    }
}
