using System.Collections.Generic;

namespace ClientCore
{
    /// <summary>The state of the current play that windows and scenes hand on to each other.</summary>
    public class GoodsManager : TSingleton<GoodsManager>
    {
        /// <summary>Which feedback the TiShiFanKui window shows (2: a purchase arrived).</summary>
        public int TiShiType;
        public bool isVectory;
        public bool isGameFail;
        public bool isPlayFilm;
        /// <summary>The gold that the level just won pays.</summary>
        public int levelRewardCount;
        /// <summary>How often the player came back to the hall from a level.</summary>
        public int BackMainSceneCount;
        public bool _isVictoryShowRandomAd;
        /// <summary>The bought hot dogs whose guests are still on the map.</summary>
        public int HotDogsCount;
        /// <summary>True while hot-dog guests act and the player waits for them.</summary>
        public bool isInHotDogPlayerActionAi;

        private GoodsManager()
        {
        }
    }

    /// <summary>The boosters chosen for the next level and the food-festival gift.</summary>
    public class ItemManager : TSingleton<ItemManager>
    {
        public List<int> _itemId = new List<int>();
        public bool isShowFoodGift;
        public int rainbowCount;

        private ItemManager()
        {
        }
    }

    /// <summary>The kinds of scene (Scene.tab's SceneType column).</summary>
    public enum SceneType
    {
        GAME = 1,
        HALL = 2,
    }

    /// <summary>The activity windows of the hall; the queue shows them in this order.</summary>
    public enum ACTIVITY_TYPE
    {
        DAILY = 1,
        DRAMA,
        PROFITS,
        GIFTBOX,
        LUCKLY,
        RATEUS,
        GOURMET,
        GOURMETMACHINE,
        JUICE,
        SPECIAL,
        SPECIALGOLD,
        HOLIDAY,
        PIGGY,
        BEGINNERGIFT,
        RANDOMGIFT,
    }

    /// <summary>The booster a reward gives besides gold.</summary>
    public enum RewardType
    {
        None,
        BombType,
        RainbowType,
        ZhaYaoType,
        HammerType,
    }
}
