using System.Linq;
using TouhouCardEngine;

namespace UI
{
    /// <summary>
    /// Edits a buff: its name and effects.
    /// </summary>
    internal class BuffEditor : DefineEditor
    {
        private string _name;

        private GeneratedBuffDefine buff => displayInfo.displayObj.buffDefine;
        private Game.BuffSkin skin => displayInfo.skins?.OfType<Game.BuffSkin>().FirstOrDefault();

        protected override string getName() => _name;

        protected override void setName(string name)
        {
            _name = name;
        }

        protected override GeneratedEffect[] getEffects() => buff.getGeneratedEffects();

        public override System.Threading.Tasks.Task display(CardPoolDisplayPage info)
        {
            displayInfo = info;
            _name = game.card.getBuffName(getCardPoolReference(buff.cardPoolId), skin);
            return base.display(info);
        }

        protected override void saveToCardPool(Game.CardPool cardPool)
        {
            game.card.setBuffName(getCardPoolReference(buff.cardPoolId), skin, game.lang.getLanguage(), _name);
            int index = cardPool.buffDefineList.FindIndex(b => b.id == buff.id);
            var saved = game.card.cloneBuffDefine(buff);
            if (index >= 0)
                cardPool.buffDefineList[index] = saved;
            else
                cardPool.buffDefineList.Add(saved);
            cardPool.buffSkinList.RemoveAll(s => s.buffId == buff.id);
            cardPool.buffSkinList.AddRange(displayInfo.skins.OfType<Game.BuffSkin>());
        }
    }
}
