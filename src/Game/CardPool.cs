using System.Collections.Generic;
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using TouhouHeartstone;

namespace Game
{
    /// <summary>
    /// The contents of a card pool: cards, buffs, actions, events and rules, their skins and the pool's
    /// localized texts and resources.
    /// </summary>
    public class CardPool
    {
        public List<CardDefine> cardDefineList = new List<CardDefine>();
        public List<UI.CardSkinData> cardSkinList = new List<UI.CardSkinData>();
        public List<BuffDefine> buffDefineList = new List<BuffDefine>();
        public List<BuffSkin> buffSkinList = new List<BuffSkin>();
        public List<ActionDefine> actionDefineList = new List<ActionDefine>();
        public List<EventDefine> eventDefineList = new List<EventDefine>();
        public List<GeneratedRuleLogic> ruleLogicList = new List<GeneratedRuleLogic>();
        public List<LocalizedString> localizedStringList = new List<LocalizedString>();
        public List<LocalizedResource> localizedResourceList = new List<LocalizedResource>();
        public LocalizedString getLocalizedString(string key)
        {
            return LocalizeHelper.getLocalizedObject<string, LocalizedString>(localizedStringList, key);
        }
    }
}
