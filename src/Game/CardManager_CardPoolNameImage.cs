/*
 * Sets and reads a card pool's own display name and image path, which are stored in the
 * CardPoolInfo's localized lists rather than in any card pool's lists. Setters go through the same
 * translation helper as card fields, so language "SOURCE" replaces the key itself. Getters default
 * to the current UI language and fall back to a localized unknown-pool label for names, or null
 * for image paths.
 */
using Controllers;
using TouhouCardEngine.Shared;

namespace Game
{
    public partial class CardManager : Manager
    {
        #region DataOp

        #region Setter

        public void setCardPoolName(CardPoolInfo info, string language, string translation)
        {
            if (info == null)
                return;
            // Writes into info.localizedStrings, so this works even when the pool itself is not
            // loaded.
            info.cardPoolNameKey = setCardPoolInfoLocalizedString(info, info.cardPoolNameKey, language, translation);
        }

        public void setCardPoolImagePath(CardPoolInfo info, string language, string translation)
        {
            if (info == null)
                return;
            info.imageResPathKey = setCardPoolInfoLocalizedResource(info, info.imageResPathKey, language, translation);
        }

        #endregion

        #region Getter

        public string getCardPoolName(CardPoolInfo info)
        {
            return getLocalizedCardPoolName(info, game.lang.getLanguage());
        }

        /// <summary>
        /// A null reference and a reference whose info cannot be found both end at the same
        /// unknown-pool label. The second case reaches it through the null check in
        /// getLocalizedCardPoolName.
        /// </summary>
        public string getCardPoolName(ICardPoolReference poolRef)
        {
            if (poolRef == null)
                return game.lang._("未知卡池");
            return getLocalizedCardPoolName(getCardPoolInfo(poolRef), game.lang.getLanguage());
        }

        public string getLocalizedCardPoolName(CardPoolInfo info, string language)
        {
            if (info == null)
                return game.lang._("未知卡池");
            // The actual lookup for the language is done by CardPoolInfo itself.
            return info.getCardPoolName(language);
        }

        public string getCardPoolImagePath(CardPoolInfo info)
        {
            return getLocalizedCardPoolImagePath(info, game.lang.getLanguage());
        }

        public string getLocalizedCardPoolImagePath(CardPoolInfo info, string language)
        {
            // A missing info gives null rather than a placeholder path.
            if (info == null)
                return null;
            return info.getCardPoolImagePath(language);
        }

        #endregion

        #endregion
    }
}
