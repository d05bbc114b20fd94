/*
 * Sets and reads a buff skin's localized name, description and image path through the card pool
 * that owns it, the same way card skins are handled. Setters store whatever key the pool-level
 * helper returns, which is the translation itself when the language is "SOURCE". Getters default
 * to the current UI language. They fall back to a localized unknown-buff label for names, to the
 * localized KEYWORD_DESC_UNKNOWN text for descriptions, and to null for image paths. A lookup of a
 * raw localized resource by value is also provided.
 */
using System.Linq;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Shared;
using UI;
using UnityEngine;


namespace Game
{
    public partial class CardManager : Manager
    {
        #region Properities



        #endregion

        #region DataOp

        #region Setter

        public void setBuffName(ICardPoolReference poolRef, BuffSkin skin, string language, string translation)
        {
            if (skin == null)
                return;
            // Reassigned because a "SOURCE" write replaces the key with the translation; other
            // languages keep the key.
            skin.nameKey = setCardPoolLocalizedString(poolRef, skin.nameKey, language, translation);
        }

        public void setBuffDesc(ICardPoolReference poolRef, BuffSkin skin, string language, string translation)
        {
            if (skin == null)
                return;

            skin.descKey = setCardPoolLocalizedString(poolRef, skin.descKey, language, translation);
        }

        public void setBuffImagePath(ICardPoolReference poolRef, BuffSkin skin, string language, string translation)
        {
            if (skin == null)
                return;

            // Buff images are stored in the pool's resource list, separate from the string list.
            skin.imagePathKey = setCardPoolLocalizedResource(poolRef, skin.imagePathKey, language, translation);
        }

        #endregion

        #region Getter

        public string getBuffName(ICardPoolReference poolRef, int id)
        {
            // Finds the skin by id first, so an unknown id reaches the unknown-buff fallback.
            return getBuffName(poolRef, getBuffSkin(poolRef, id));
        }

        public string getBuffName(ICardPoolReference poolRef, BuffSkin skin)
        {
            return getLocalizedBuffName(poolRef, skin, game.lang.getLanguage());
        }

        /// <summary>
        /// Finds the pool by the define's cardPoolId among local pools only. A null language means
        /// the current UI language.
        /// </summary>
        public string getBuffName(BuffDefine buff, string language = null)
        {
            if (tryGetLocalCardPool(buff.cardPoolId, out CardPool cardPool))
            {
                // Skins are matched on buffId, not on their own id, against the define's id.
                BuffSkin buffSkin = cardPool.buffSkinList.FirstOrDefault((s) => s.buffId == buff.id);
                if (buffSkin != null)
                    return LocalizeHelper.localize(cardPool.localizedStringList, buffSkin.nameKey, language ?? game.lang.getLanguage());
            }
            return game.lang._("未知增益");
        }

        public string getLocalizedBuffName(ICardPoolReference poolRef, BuffSkin skin, string language)
        {
            // A missing skin and a pool that cannot be resolved both give the same unknown-buff
            // label.
            if (skin == null)
                return game.lang._("未知增益");

            if (!tryGetCardPool(poolRef, out CardPool cardPool))
                return game.lang._("未知增益");
            return LocalizeHelper.localize(cardPool.localizedStringList, skin.nameKey, language);
        }

        public string getBuffDesc(ICardPoolReference poolRef, int id)
        {
            return getBuffDesc(poolRef, getBuffSkin(poolRef, id));
        }

        public string getBuffDesc(ICardPoolReference poolRef, BuffSkin skin)
        {
            return getLocalizedBuffDesc(poolRef, skin, game.lang.getLanguage());
        }

        public string getLocalizedBuffDesc(ICardPoolReference poolRef, BuffSkin skin, string language)
        {
            // Unlike card descriptions, which fall back to an empty string, buff descriptions fall
            // back to a localized placeholder text.
            if (skin == null)
                return game.lang._(KEYWORD_DESC_UNKNOWN);

            if (!tryGetCardPool(poolRef, out CardPool cardPool))
                return game.lang._(KEYWORD_DESC_UNKNOWN);
            return LocalizeHelper.localize(cardPool.localizedStringList, skin.descKey, language);
        }

        public string getBuffImagePath(ICardPoolReference poolRef, int id)
        {
            return getBuffImagePath(poolRef, getBuffSkin(poolRef, id));
        }

        public string getBuffImagePath(ICardPoolReference poolRef, BuffSkin skin)
        {
            // The overload taking a BuffSkin is picked by the skin's type, so buff images are not
            // routed through the card image getter.
            return getLocalizedImagePath(poolRef, skin, game.lang.getLanguage());
        }

        /// <summary>
        /// Both a missing skin and a missing pool give null.
        /// </summary>
        public string getLocalizedImagePath(ICardPoolReference poolRef, BuffSkin skin, string language)
        {
            if (skin == null)
                return null;

            if (!tryGetCardPool(poolRef, out CardPool cardPool))
                return null;

            return LocalizeHelper.localize(cardPool.localizedResourceList, skin.imagePathKey, language);
        }

        #endregion

        #endregion

        #region Data

        /// <summary>
        /// 可能为null
        /// </summary>
        /// <param name="poolRef"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public LocalizedResource getLocalizedResourceFromPool(ICardPoolReference poolRef, string key)
        {
            // Returns null both when the pool cannot be resolved and when no resource matches.
            if (!tryGetCardPool(poolRef, out CardPool cardPool))
                return null;

            // Matches on the resource's value field against key; the first match wins.
            return cardPool.localizedResourceList.FirstOrDefault((res) => res.value == key);
        }

        #endregion
    }
}
