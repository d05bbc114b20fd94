using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public enum WaitingTask
    {
        UserAccount,
        Editor,
        LoadWorkshop,
    }

    /// <summary>
    /// Covers the screen while any task waits, with a text and a progress bar for the tasks that report them.
    /// A task added twice has to be removed twice.
    /// </summary>
    public class WaitingBlocker : MonoBehaviour
    {
        [SerializeField] private Text _text;
        [SerializeField] private Slider _progressBar;
        readonly List<WaitingTask> _tasks = new List<WaitingTask>();

        void Awake()
        {
            gameObject.SetActive(false);
        }

        public void addWaitingTask(WaitingTask task, string text = null, bool showProgress = false)
        {
            _tasks.Add(task);
            setText(text);
            setProgress(0);
            _progressBar.gameObject.SetActive(showProgress);
            gameObject.SetActive(true);
        }

        public void removeWaitingTask(WaitingTask task)
        {
            _tasks.Remove(task);
            gameObject.SetActive(_tasks.Count > 0);
        }

        public void setText(string text)
        {
            _text.text = text;
        }

        /// <summary>From 0 to 1.</summary>
        public void setProgress(float progress)
        {
            _progressBar.value = progress;
        }
    }
}
