/*
 * Reads and writes a card skin's localized name, subname, description and image path through the
 * card pool that owns the skin. Setters pass the skin's current key to the pool-level localize
 * helpers and store whatever key comes back. Getters turn an id into a skin, pick the current UI
 * language and look the key up in the pool's string list, or its resource list for images. Each
 * getter family has its own fallback when the skin or pool is missing: a localized unknown-card
 * label for names, an empty string for subnames and descriptions, and null for image paths.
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

        /// <summary>
        /// Writes one language's translation of the card name; a null skin leaves everything
        /// unchanged.
        /// </summary>
        public void setCardName(ICardPoolReference poolRef, CardSkinData skin, string language, string translation)
        {
            if (skin == null)
                return;

            // The result is assigned back because it is not always the old key: with language
            // "SOURCE" the helper returns the translation itself, so the text becomes the new key.
            // For any other language, such as "en", the pool's entry under the existing key gets
            // an "en" translation and the key stays the same.
            skin.nameKey = setCardPoolLocalizedString(poolRef, skin.nameKey, language, translation);
        }

        public void setCardSubname(ICardPoolReference poolRef, CardSkinData skin, string language, string translation)
        {
            if (skin == null)
                return;

            skin.subnameKey = setCardPoolLocalizedString(poolRef, skin.subnameKey, language, translation);
        }

        public void setCardDesc(ICardPoolReference poolRef, CardSkinData skin, string language, string translation)
        {
            if (skin == null)
                return;

            skin.descKey = setCardPoolLocalizedString(poolRef, skin.descKey, language, translation);
        }

        public void setCardImagePath(ICardPoolReference poolRef, CardSkinData skin, string language, string translation)
        {
            if (skin == null)
                return;

            // Image paths go through the resource list, not the string list, so they are stored
            // apart from the name, subname and description text.
            skin.imagePathKey = setCardPoolLocalizedResource(poolRef, skin.imagePathKey, language, translation);
        }

        #endregion

        #region Getter

        /// <summary>
        /// The id overload finds the skin in the given pool first, so an unknown id reaches the
        /// null-skin fallback further down.
        /// </summary>
        public string getCardName(ICardPoolReference poolRef, int id)
        {
            return getCardName(poolRef, getCardSkin(poolRef, id));
        }

        public string getCardName(ICardPoolReference poolRef, CardSkinData skin)
        {
            // Uses the language currently selected in game.lang. Call getLocalizedCardName to ask
            // for another language.
            return getLocalizedCardName(poolRef, skin, game.lang.getLanguage());
        }

        public string getLocalizedCardName(ICardPoolReference poolRef, CardSkinData skin, string language)
        {
            // Both a missing skin and a pool that cannot be resolved give the same localized
            // unknown-card label, so callers cannot tell the two cases apart.
            if (skin == null)
                return game.lang._("未知卡牌");

            if (!tryGetCardPool(poolRef, out CardPool cardPool))
                return game.lang._("未知卡牌");
            return LocalizeHelper.localize(cardPool.localizedStringList, skin.nameKey, language);
        }

        /// <summary>
        /// Finds the pool by the define's cardPoolId among local pools only, not through an
        /// ICardPoolReference. A null language means the current UI language.
        /// </summary>
        public string getCardName(CardDefine card, string language = null)
        {
            if (tryGetLocalCardPool(card.cardPoolId, out CardPool cardPool))
            {
                // The skin is matched by its id against the define's id; the first match wins.
                CardSkinData cardSkin = cardPool.cardSkinList.FirstOrDefault((s) => s.id == card.id);
                if (cardSkin != null)
                    return LocalizeHelper.localize(cardPool.localizedStringList, cardSkin.nameKey, language ?? game.lang.getLanguage());
            }
            // Reached when the local pool is missing or has no skin for this card.
            return game.lang._("未知卡牌");
        }

        public string getCardSubname(ICardPoolReference poolRef, int cardId)
        {
            return getCardSubname(poolRef, getCardSkin(poolRef, cardId));
        }

        public string getCardSubname(ICardPoolReference poolRef, CardSkinData skin)
        {
            return getLocalizedCardSubname(poolRef, skin, game.lang.getLanguage());
        }

        public string getLocalizedCardSubname(ICardPoolReference poolRef, CardSkinData skin, string language)
        {
            // Subnames fall back to an empty string rather than a label, so a card without one
            // shows nothing.
            if (skin == null)
                return string.Empty;

            if (!tryGetCardPool(poolRef, out CardPool cardPool))
                return string.Empty;
            return LocalizeHelper.localize(cardPool.localizedStringList, skin.subnameKey, language);
        }

        public string getCardDesc(ICardPoolReference poolRef, int id)
        {
            return getCardDesc(poolRef, getCardSkin(poolRef, id));
        }

        public string getCardDesc(ICardPoolReference poolRef, CardSkinData skin)
        {
            return getLocalizedCardDesc(poolRef, skin, game.lang.getLanguage());
        }

        public string getLocalizedCardDesc(ICardPoolReference poolRef, CardSkinData skin, string language)
        {
            if (skin == null)
                return string.Empty;
            // Descriptions use the same empty-string fallback as subnames.
            if (!tryGetCardPool(poolRef, out CardPool cardPool))
                return string.Empty;
            return LocalizeHelper.localize(cardPool.localizedStringList, skin.descKey, language);
        }

        public string getCardImagePath(ICardPoolReference poolRef, int id)
        {
            return getCardImagePath(poolRef, getCardSkin(poolRef, id));
        }

        public string getCardImagePath(ICardPoolReference poolRef, CardSkinData skin)
        {
            return getLocalizedImagePath(poolRef, skin, game.lang.getLanguage());
        }

        public string getLocalizedImagePath(ICardPoolReference poolRef, CardSkinData skin, string language)
        {
            // Image paths fall back to null, not an empty string, so callers must check for null
            // before loading.
            if (skin == null)
                return null;

            if (!tryGetCardPool(poolRef, out CardPool cardPool))
                return null;
            return LocalizeHelper.localize(cardPool.localizedResourceList, skin.imagePathKey, language);
        }

        #endregion

        #endregion
    }
}
