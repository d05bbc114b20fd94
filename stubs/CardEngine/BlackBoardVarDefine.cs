// Stand-in for the card engine's BlackBoardVarDefine: the known blackboard variables and lookups in a list of values.
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class BlackBoardVarDefine
    {
        public string name;
        public BlackBoardVarDefine(string name) { this.name = name; }
        public static readonly BlackBoardVarDefine delayPos = new BlackBoardVarDefine("delayPos");
        public static readonly BlackBoardVarDefine prevED = new BlackBoardVarDefine("prevED");
        public static bool matchesName(string varName, string name) => varName == name;
        public static bool hasVal(List<BlackBoardValues> values, string name) => values != null && values.Exists(v => matchesName(v.key, name));
        public static object findVal(List<BlackBoardValues> values, string name) => values?.Find(v => matchesName(v.key, name))?.value;
        public static void setVal(List<BlackBoardValues> values, BlackBoardValues value)
        {
            values.RemoveAll(v => matchesName(v.key, value.key));
            values.Add(value);
        }
    }
}
