using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A player chooses one of several card defines; var 所选卡牌 holds the choice.</summary>
    public class SelectCardDefineEventDefine : EventDefine
    {
        public SelectCardDefineEventDefine() : base(0, "选择卡牌定义") { }

        public static Task<EventArg> doEvent(CardEngine game, Player player, CardDefine[] defines, int count, string title, bool hidden)
        {
            return SelectCardEventDefine.select(new SelectCardDefineEventDefine(), game, player, defines, count);
        }
    }
}
