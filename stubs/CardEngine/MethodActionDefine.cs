// Stand-in for the card engine's built-in node defines: static methods marked with an ActionNodeMethodAttribute,
// registered by the attribute's id and called by reflection with their parameters bound by C# name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    public class MethodActionDefine : ActionDefine
    {
        public const string ENTER_PORT = "enter";
        public const string EXIT_PORT = "exit";
        public const string RETURN_PORT = "return";
        readonly MethodInfo method;
        readonly ParameterInfo[] parameters;
        readonly bool returnsValue;

        MethodActionDefine(MethodInfo method, ActionNodeMethodAttribute attribute)
        {
            this.method = method;
            parameters = method.GetParameters();
            defineId = attribute.id;
            name = attribute.editorName;
            category = attribute.category;
            var obsolete = method.GetCustomAttribute<ObsoleteAttribute>();
            isObsolete = obsolete != null;
            obsoleteMessage = obsolete?.Message;
            type = attribute.nodeDefineType;
            var inputs = new List<PortDefine>();
            var outputs = new List<PortDefine>();
            if (type == NodeDefineType.Action)
            {
                inputs.Add(new PortDefine(typeof(ControlInput), ENTER_PORT));
                outputs.Add(new PortDefine(typeof(ControlInput), EXIT_PORT));
            }
            foreach (var param in parameters)
            {
                var paramAttr = param.GetCustomAttribute<ActionNodeParamAttribute>();
                if (paramAttr == null)
                    continue;
                var port = new PortDefine(valueType(param.ParameterType), param.Name) { displayName = paramAttr.name };
                (paramAttr.isOut || param.IsOut ? outputs : inputs).Add(port);
            }
            var returnType = method.ReturnType;
            returnsValue = returnType != typeof(void) && returnType != typeof(Task);
            if (returnsValue)
                outputs.Add(new PortDefine(valueType(returnType), RETURN_PORT) { displayName = method.ReturnParameter.GetCustomAttribute<ActionNodeParamAttribute>()?.name });
            this.inputs = inputs.ToArray();
            this.outputs = outputs.ToArray();
        }

        /// <summary>The built-in defines of a class's static methods, by attribute id (overloads share a name, never an id).</summary>
        public static Dictionary<int, MethodActionDefine> loadFrom(Type type)
        {
            var defines = new Dictionary<int, MethodActionDefine>();
            foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
            {
                var attribute = method.GetCustomAttribute<ActionNodeMethodAttribute>(true);
                if (attribute != null)
                    defines.Add(attribute.id, new MethodActionDefine(method, attribute));
            }
            return defines;
        }

        /// <summary>The type a port carries: out and Task wrappers and NodeValueRef are unwrapped.</summary>
        static Type valueType(Type type)
        {
            if (type.IsByRef)
                type = type.GetElementType();
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Task<>) || type.GetGenericTypeDefinition() == typeof(NodeValueRef<>)))
                type = type.GetGenericArguments()[0];
            return type;
        }

        internal override async Task<Dictionary<ValueOutput, object>> invoke(CardEngine game, Flow flow, ActionNode node, Dictionary<ValueOutput, object> cache)
        {
            var args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                var param = parameters[i];
                var type = param.ParameterType;
                var paramAttr = param.GetCustomAttribute<ActionNodeParamAttribute>();
                if (paramAttr == null)
                    args[i] = new object[] { game, flow, node, flow.card, flow.buff, flow.eventArg, flow.effect }.FirstOrDefault(type.IsInstanceOfType);
                else if (param.IsOut)
                    continue;
                else if (type == typeof(ControlInput))
                    // A branch gets the chain wired to it (or null); a condition gets the head at the node wired into it (or null).
                    args[i] = paramAttr.isOut ? node.getOutputPort<ControlOutput>(param.Name).target : ControlInput.headAt(node.getInputPort<ControlInput>(param.Name).srcPort);
                else if (paramAttr.isOut)
                    args[i] = CardEngine.convert(null, type);
                else
                {
                    var source = node.getInputPort<ValueInput>(param.Name).getSource() as ValueOutput;
                    object constant = node.hasInputDefaultValue(param.Name) ? node.getInputDefaultValue(param.Name, 0) : param.HasDefaultValue ? param.DefaultValue : null;
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(NodeValueRef<>))
                        args[i] = Activator.CreateInstance(type, game, source, CardEngine.convert(constant, valueType(type)));
                    else
                        args[i] = CardEngine.convert(source != null ? await game.evaluate(flow, source, cache).ConfigureAwait(false) : constant, type);
                }
            }
            object result;
            try
            {
                result = method.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is Task task)
            {
                await task.ConfigureAwait(false);
                result = returnsValue ? task.GetType().GetProperty(nameof(Task<object>.Result)).GetValue(task) : null;
            }
            var outputs = new Dictionary<ValueOutput, object>();
            for (int i = 0; i < parameters.Length; i++)
                if (parameters[i].IsOut)
                    outputs[node.getOutputPort<ValueOutput>(parameters[i].Name)] = args[i];
            if (returnsValue)
                outputs[node.getOutputPort<ValueOutput>(RETURN_PORT)] = result;
            return outputs;
        }
    }
}
