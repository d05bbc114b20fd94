using System.Linq;
using TouhouCardEngine;

namespace UI
{
    /// <summary>
    /// Edits a buff: its name and effects.
    /// </summary>
    internal class BuffEditor : DefineEditor
    {
        private GeneratedBuffDefine buff => displayInfo.displayObj.buffDefine;
        private Game.BuffSkin skin => displayInfo.skins?.OfType<Game.BuffSkin>().FirstOrDefault();

        protected override string getName() => game.card.getBuffName(getCardPoolReference(buff.cardPoolId), skin);

        /// <summary>
        /// The name is the source-language key of the page's skin.
        /// </summary>
        protected override void setName(string name)
        {
            game.card.setBuffName(getCardPoolReference(buff.cardPoolId), skin, "SOURCE", name);
        }

        protected override GeneratedEffect[] getEffects() => buff.getGeneratedEffects();

        protected override void saveToCardPool(Game.CardPool cardPool)
        {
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
