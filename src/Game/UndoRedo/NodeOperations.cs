/*
 * Undo and redo records for node-graph edits made through ActionNodeGraphCtrl. Creating and
 * removing a node mirror each other. Removal keeps the connections that removeNodeFromGraph
 * returns, so that addNodeToGraph can restore the node with the same links. Connecting swaps the
 * new connection with the links it replaced, in opposite orders for undo and redo.
 */
using System.Linq;
using System.Threading.Tasks;
using Controllers;
using TouhouCardEngine;

namespace Game.UndoRedo
{
    /// <summary>A node added to the graph; undo removes it with its connections.</summary>
    class CreateNodeOperation : IOperation
    {
        private readonly ActionNodeGraphCtrl _ctrl;
        private readonly Node _node;
        /// <summary>
        /// Null until the first undo stores what removeNodeFromGraph returns. OperationRecordList
        /// only redoes an operation after undoing it, so the value is set by then.
        /// </summary>
        private NodeConnection[] _connections;

        public CreateNodeOperation(ActionNodeGraphCtrl ctrl, Node node)
        {
            _ctrl = ctrl;
            _node = node;
        }

        public Task undo()
        {
            _connections = _ctrl.removeNodeFromGraph(_node);
            return Task.CompletedTask;
        }

        /// <summary>
        /// It passes the connections captured by undo, so the node comes back wired as it was when
        /// removed.
        /// </summary>
        public Task redo() => _ctrl.addNodeToGraph(_node, _connections);
    }

    /// <summary>A node removed from the graph with its connections; undo puts them back.</summary>
    class RemoveNodeOperation : IOperation
    {
        private readonly ActionNodeGraphCtrl _ctrl;
        private readonly Node _node;
        private NodeConnection[] _connections;

        public RemoveNodeOperation(ActionNodeGraphCtrl ctrl, Node node, NodeConnection[] connections)
        {
            _ctrl = ctrl;
            _node = node;
            _connections = connections;
        }

        public Task undo() => _ctrl.addNodeToGraph(_node, _connections);

        public Task redo()
        {
            // The connections are taken again on each redo, so the next undo restores the links
            // the node has at this moment.
            _connections = _ctrl.removeNodeFromGraph(_node);
            return Task.CompletedTask;
        }
    }

    /// <summary>Two ports connected, in the place of the links the new one replaced; undo disconnects them and puts
    /// those back.</summary>
    class ConnectOperation : IOperation
    {
        private readonly ActionNodeGraphCtrl _ctrl;
        private readonly NodeConnection _connection;
        private readonly NodeConnection[] _replaced;

        public ConnectOperation(ActionNodeGraphCtrl ctrl, NodeConnection connection, NodeConnection[] replaced = null)
        {
            _ctrl = ctrl;
            _connection = connection;
            // A null replaced list becomes an empty array, so undo and redo can loop over it
            // without checks.
            _replaced = replaced ?? new NodeConnection[0];
        }

        public Task undo()
        {
            // The order mirrors redo: here the new link leaves before the replaced links return,
            // and redo removes the replaced links before adding the new one.
            _ctrl.removeConnection(_connection);
            foreach (var connection in _replaced)
                _ctrl.addConnection(connection);
            return Task.CompletedTask;
        }

        public Task redo()
        {
            foreach (var connection in _replaced)
                _ctrl.removeConnection(connection);
            _ctrl.addConnection(_connection);
            return Task.CompletedTask;
        }
    }
}
