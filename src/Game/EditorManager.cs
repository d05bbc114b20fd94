using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MukioI18n;
using TouhouCardEngine.Shared;
using TouhouHeartstone;

namespace Game
{
    /// <summary>
    /// The card pool editor's state shared by its screens: the pool being edited and the pools its cards may
    /// use (the pool and its dependencies, with theirs); and the names the editor gives a card's sounds.
    /// </summary>
    public partial class EditorManager : Manager
    {
        [Translate("卡池编辑器-规则类型名")]
        private const string RULE_NAME_PENALTY_DRAW = "疲劳抽牌";
        [Translate("卡池编辑器-规则类型名")]
        private const string RULE_NAME_MANA = "法力水晶";
        [Translate("卡池编辑器-规则类型名")]
        private const string RULE_NAME_HEARTSTONE = "炉石规则";
        [Translate("卡池编辑器-规则类型名")]
        private const string RULE_NAME_TURN_UPDATE = "回合更新";

        private long _currentCardPoolId = -1;
        private ICardPoolReference[] _envCardPoolRefs = new ICardPoolReference[0];

        public long currentCardPoolId => _currentCardPoolId;

        public void setCurrentCardPoolId(long cardPoolId)
        {
            _currentCardPoolId = cardPoolId;
        }

        /// <summary>
        /// The pool and every dependency reached through the dependencies' infos; dependencies not loaded yet are
        /// loaded.
        /// </summary>
        public async Task reloadCardPoolEnv(Controllers.CardPoolInfo cardPoolInfo)
        {
            var env = new List<ICardPoolReference>() { cardPoolInfo.ToReference() };
            for (int i = 0; i < env.Count; i++)
            {
                var info = i == 0 ? cardPoolInfo : game.card.getCardPoolInfo(env[i]);
                if (info?.dependencyRefs == null)
                    continue;
                foreach (var depRef in info.dependencyRefs)
                {
                    if (env.Any(r => r.CardPoolID == depRef.id))
                        continue;
                    env.Add(depRef);
                    if (!game.card.tryGetCardPool(depRef, out _))
                        await game.card.getOrLoadCardPool(depRef, false);
                }
            }
            _envCardPoolRefs = env.ToArray();
        }

        public void clearCardPoolEnv()
        {
            _envCardPoolRefs = new ICardPoolReference[0];
        }

        public ICardPoolReference[] getEnvCardPoolRefs() => _envCardPoolRefs;

        public ICardPoolReference getCardPoolReference(long cardPoolId) => game.card.getCardPoolReferenceInEnv(cardPoolId, _envCardPoolRefs);

        public ICardPoolReference getCurrentCardPoolReference() => getCardPoolReference(_currentCardPoolId);

        public string getRuleLogicTypeEditorName(GameRuleLogicType type)
        {
            switch (type)
            {
                case GameRuleLogicType.PenaltyDraw:
                    return game.lang._(RULE_NAME_PENALTY_DRAW);
                case GameRuleLogicType.Mana:
                    return game.lang._(RULE_NAME_MANA);
                case GameRuleLogicType.Heartstone:
                    return game.lang._(RULE_NAME_HEARTSTONE);
                case GameRuleLogicType.TurnUpdate:
                    return game.lang._(RULE_NAME_TURN_UPDATE);
            }
            return type.ToString();
        }

        /// <summary>A skin's sound name (出场, 攻击, 死亡...) in the chosen language.</summary>
        public string translateCardSoundName(string name) => game.lang._(name);
    }
}
