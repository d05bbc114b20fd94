using System.Collections.Generic;
using System.Threading.Tasks;

namespace Game.UndoRedo
{
    /// <summary>An edit that can be taken back and done again.</summary>
    public interface IOperation
    {
        Task undo();
        Task redo();
    }

    /// <summary>
    /// The edits in the order they were made. Undo takes back the last one not yet taken back; redo does it again.
    /// A new edit drops the ones taken back.
    /// </summary>
    public class OperationRecordList
    {
        private readonly List<IOperation> _records = new List<IOperation>();
        private int _doneCount;

        public void add(IOperation operation)
        {
            _records.RemoveRange(_doneCount, _records.Count - _doneCount);
            _records.Add(operation);
            _doneCount = _records.Count;
        }

        public Task undo()
        {
            if (_doneCount == 0) return Task.CompletedTask;
            _doneCount--;
            return _records[_doneCount].undo();
        }

        public Task redo()
        {
            if (_doneCount == _records.Count) return Task.CompletedTask;
            _doneCount++;
            return _records[_doneCount - 1].redo();
        }

        public void clear()
        {
            _records.Clear();
            _doneCount = 0;
        }
    }
}
