// Stand-in for the card engine's game: the players, a seeded random source, selections asked of players,
// and the graph runtime (running action chains and evaluating value ports).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    public class CardEngine
    {
        readonly Random random;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        public CardEngine(int randomSeed, params Player[] players)
        {
            random = new Random(randomSeed);
            this.players = players;
        }

        /// <summary>The players in turn order: the one who goes first is first.</summary>
        public Player[] players { get; }
        /// <summary>The player whose turn it is; the turn loop sets it.</summary>
        public Player currentPlayer { get; set; }
        /// <summary>Answers a selection: gets the player and the options shown, gives the chosen index
        /// (the local UI, the network or an AI sets it).</summary>
        public Func<Player, object[], Task<int>> selectHandler { get; set; }
        /// <summary>The triggers on events and the record of events done.</summary>
        public TriggerManager triggers { get; } = new TriggerManager();

        /// <summary>A new card of the define, in no pile.</summary>
        public Card createCard(CardDefine define) => new Card(define);

        public Player getCurrentPlayer() => currentPlayer;
        public Player getOpponent(Player player) => players.FirstOrDefault(p => p != player);

        public object getProp(string name) => props.TryGetValue(name, out var value) ? value : null;
        public void setProp(string name, object value) => props[name] = value;

        /// <summary>A random integer from min to max, both included.</summary>
        public int randomInt(int min, int max)
        {
            return (int)random.NextInt64(Math.Min(min, max), (long)Math.Max(min, max) + 1);
        }

        /// <summary>Shows the player count random options (all when count is not below the number of options)
        /// and gives the one the player chooses.</summary>
        public async Task<T> askSelect<T>(Player player, T[] options, int count)
        {
            if (selectHandler == null)
                throw new InvalidOperationException("Nobody answers the selections of this game.");
            var shown = options.ToArray();
            if (count > 0 && count < shown.Length)
            {
                for (int i = shown.Length - 1; i > 0; i--)
                {
                    int j = randomInt(0, i);
                    (shown[i], shown[j]) = (shown[j], shown[i]);
                }
                shown = shown.Take(count).ToArray();
            }
            return shown[await selectHandler(player, shown.Cast<object>().ToArray())];
        }

        /// <summary>Runs the action chain that starts at the port, in the flow's current scope, until it ends or the
        /// scope (or one around it) is terminated.</summary>
        public Task runActions(Flow flow, ControlInput port)
        {
            flow.game = flow.game ?? this;
            return detached(() => runChain(flow, port));
        }

        async Task runChain(Flow flow, ControlInput port)
        {
            // The chain ends at a node that isn't an action, such as the return node of an editor-made action.
            while (port?.node is ActionNode node && !flow.isTerminated)
            {
                foreach (var output in await node.define.invoke(this, flow, node, new Dictionary<ValueOutput, object>()).ConfigureAwait(false))
                    flow.setValue(output.Key, output.Value);
                port = node.getOutputPort<ControlOutput>(MethodActionDefine.EXIT_PORT)?.target;
            }
        }

        /// <summary>The value of an output port: the value set in the flow's current scope or one around it, else the
        /// value its function node computes now. An action node is never run again to read its outputs.</summary>
        public Task<T> getValue<T>(Flow flow, ValueOutput port)
        {
            return detached(async () => (T)convert(await evaluate(flow, port, new Dictionary<ValueOutput, object>()).ConfigureAwait(false), typeof(T)));
        }

        /// <summary>The cache holds the function-node results of one evaluation, so a node read twice for one node's
        /// inputs runs once, and nothing is reused by a later evaluation.</summary>
        internal async Task<object> evaluate(Flow flow, ValueOutput port, Dictionary<ValueOutput, object> cache)
        {
            if (port == null)
                return null;
            if (flow.tryGetValue(port, out var value) || cache.TryGetValue(port, out value))
                return value;
            if (!(port.node is ActionNode node) || node.define.type != NodeDefineType.Function)
                return null;
            foreach (var output in await node.define.invoke(this, flow, node, cache).ConfigureAwait(false))
                cache[output.Key] = output.Value;
            return cache.TryGetValue(port, out value) ? value : null;
        }

        /// <summary>Starts graph work with no synchronization context, so no continuation waits for the caller's
        /// thread, and nodes that block on .Result can't deadlock it.</summary>
        static TTask detached<TTask>(Func<TTask> work) where TTask : Task
        {
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                return work();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        /// <summary>Converts a port value to a parameter type: null to default, implicit operators, collections
        /// element by element (a single value as an array of one), numbers and enums.</summary>
        internal static object convert(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            var op = value.GetType().GetMethods(flags).Concat(type.GetMethods(flags)).FirstOrDefault(m => m.Name == "op_Implicit"
                && m.ReturnType == type && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (op != null)
                return op.Invoke(null, new[] { value });
            // A single value wired into an array input is an array of one.
            var elements = !type.IsArray ? null : value is IEnumerable items && !(value is string) ? items.Cast<object>().ToArray()
                : type.GetElementType().IsInstanceOfType(value) ? new[] { value } : null;
            if (elements != null)
            {
                var array = Array.CreateInstance(type.GetElementType(), elements.Length);
                for (int i = 0; i < elements.Length; i++)
                    array.SetValue(convert(elements[i], type.GetElementType()), i);
                return array;
            }
            if (type.IsEnum)
                return Enum.ToObject(type, value);
            return Convert.ChangeType(value, type);
        }
    }
}
