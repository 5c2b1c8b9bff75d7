using ClientCore;

namespace ClientCore
{
    /// <summary>
    /// Holds one Table per config file. Each Table is filled by loading the matching .tab file from
    /// the client table path.
    /// </summary>
    public class TableDB : TSingleton<TableDB>
    {
        /// <summary>
        /// Audio tables are filled only by LoadAudioTable. LoadTables does not load them.
        /// </summary>
        public Table<TableAudioAction> AudioActionTable = new Table<TableAudioAction>();
        public Table<TableAudioBus> AudioBusTable = new Table<TableAudioBus>();
        public Table<TableAudioDefine> AudioDefineTable = new Table<TableAudioDefine>();
        public Table<TableAudioEvent> AudioEventTable = new Table<TableAudioEvent>();
        public Table<TableAudioFile> AudioFileTable = new Table<TableAudioFile>();
        public Table<TableAudioGlobal> AudioGlobalTable = new Table<TableAudioGlobal>();


        public Table<TablePiece> PieceTable = new Table<TablePiece>();
        public Table<TablePieceEffect> PieceEffctTable = new Table<TablePieceEffect>();
        public Table<TableObstacle> ObstacleTable = new Table<TableObstacle>();
        public Table<TableRowLoading> LoadingTable = new Table<TableRowLoading>();
        public Table<TableRowSceneConfig> SceneConfigTable = new Table<TableRowSceneConfig>();
        public Table<TableRowUIConfig> UIConfigTable = new Table<TableRowUIConfig>();
        public Table<TableGameConfig> GameCofnigTable = new Table<TableGameConfig>();
        public Table<TableItem> ItemTable = new Table<TableItem>();
        public Table<TableLevelGold> LevelGoldTable = new Table<TableLevelGold>();
        public Table<TableGoods> GoodsTable = new Table<TableGoods>();
        public Table<TableShop> ShopTable = new Table<TableShop>();
        public Table<TableItems> ItemsTable = new Table<TableItems>();
        public Table<TableStoryPoint> StoryPointTable = new Table<TableStoryPoint>();
        public Table<TableStoryPoint_Extra> StoryPointExtraTable = new Table<TableStoryPoint_Extra>();
        public Table<TableCharactersDialog> CharactersDialogTable = new Table<TableCharactersDialog>();
        public Table<TableCharactersInfo> CharactersInfoTable = new Table<TableCharactersInfo>();
        public Table<TableActivity> ActivityTable = new Table<TableActivity>();
        public Table<TableNewbieGuide> NewbieGuideTable = new Table<TableNewbieGuide>();
        public Table<TableStoryPointDialog> StoryPointDialog = new Table<TableStoryPointDialog>();
        public Table<TableCharacters> Characters = new Table<TableCharacters>();
        public Table<TableLevelDifficult> LevelDifficultTable = new Table<TableLevelDifficult>();
        public Table<TableDifficultControl> DifficultControl = new Table<TableDifficultControl>();
        public Table<TableNormalItem> NormalItemTable = new Table<TableNormalItem>();
        public Table<TablePlayerMovePath> PlayerMovePath = new Table<TablePlayerMovePath>();
        public Table<TableDailyReward> DailyRewardTable = new Table<TableDailyReward>();
        public Table<TableFoods> FoodsTable = new Table<TableFoods>();
        public Table<TableStep> StepTable = new Table<TableStep>();
        public Table<TableSoundFile> SoundFileTable = new Table<TableSoundFile>();
        public Table<TableIAP> IAPTable = new Table<TableIAP>();
        public Table<TableRewardImage> RewardImageTable = new Table<TableRewardImage>();
        public Table<TableRestaurantProfit> RestaurantProfitTable = new Table<TableRestaurantProfit>();
        public Table<TableGourmetMachine> GourmetMachineTable = new Table<TableGourmetMachine>();
        public Table<TableAd> AdTable = new Table<TableAd>();
        public Table<TableBuyStepPrice> BuyStepPrice = new Table<TableBuyStepPrice>();
        public Table<TableFBUI> fbUITable = new Table<TableFBUI>();
        public Table<TableCollectingBox> CollectingBox = new Table<TableCollectingBox>();
        public Table<TableRandomAction> RandomAction = new Table<TableRandomAction>();
        public Table<TableLevelEffect> LevelEffectTable = new Table<TableLevelEffect>();
        public Table<Table2DBubblePic> BubblePic = new Table<Table2DBubblePic>();

        /// <summary>
        /// Private so that instances come only through the TSingleton base.
        /// </summary>
        private TableDB()
        {
        }

       /// <summary>
       /// Loads the six audio tables. Call this separately from LoadTables. The audio file list is
       /// read from the _CN variant of AudioFile.
       /// </summary>
       public void LoadAudioTable()
        {
            // Every audio file is resolved against the same client table path.
            string strResPlatform = PathUtils.ClientTableWWWPath;
            AudioEventTable.Load(PathUtils.CombinePath(strResPlatform, "AudioEvent.tab"));
            AudioActionTable.Load(PathUtils.CombinePath(strResPlatform, "AudioAction.tab"));
            AudioDefineTable.Load(PathUtils.CombinePath(strResPlatform, "AudioDefine.tab"));
            AudioFileTable.Load(PathUtils.CombinePath(strResPlatform, "AudioFile_CN.tab"));
            AudioBusTable.Load(PathUtils.CombinePath(strResPlatform, "AudioBus.tab"));
            AudioGlobalTable.Load(PathUtils.CombinePath(strResPlatform, "AudioGlobal.tab"));
        }

        /// <summary>
        /// Each Load call names the file that feeds one table. If you add a table field, it stays
        /// empty unless a Load line is added here.
        /// </summary>
        private void _LoadClientTablePath()
        {
            string strClient = PathUtils.ClientTableWWWPath;
            // Files load one after another in this order. A reader that depends on another table
            // being filled must run after this method returns.
            GameCofnigTable.Load(PathUtils.CombinePath(strClient, "GameConfig.tab"));
            SceneConfigTable.Load(PathUtils.CombinePath(strClient, "Scene.tab"));
            UIConfigTable.Load(PathUtils.CombinePath(strClient, "UIConfig.tab"));
            // Items are read from the _CN variant of the item file.
            ItemTable.Load(PathUtils.CombinePath(strClient, "Item_CN.tab"));
            PieceTable.Load(PathUtils.CombinePath(strClient, "Piece.tab"));
            PieceEffctTable.Load(PathUtils.CombinePath(strClient, "PieceEffect.tab"));
            ObstacleTable.Load(PathUtils.CombinePath(strClient, "Obstacle.tab"));
            GoodsTable.Load(PathUtils.CombinePath(strClient, "Goods.tab"));
            LevelGoldTable.Load(PathUtils.CombinePath(strClient, "levelgold.tab"));
            ShopTable.Load(PathUtils.CombinePath(strClient, "shop.tab"));
            ItemsTable.Load(PathUtils.CombinePath(strClient, "Items.tab"));
            StoryPointTable.Load(PathUtils.CombinePath(strClient, "StoryPoint.tab"));
            CharactersDialogTable.Load(PathUtils.CombinePath(strClient, "CharactersDialog.tab"));
            CharactersInfoTable.Load(PathUtils.CombinePath(strClient, "CharactersInfo.tab"));
            LoadingTable.Load(PathUtils.CombinePath(strClient, "LoadingConfig.tab"));
            ActivityTable.Load(PathUtils.CombinePath(strClient, "Activity.tab"));
            NewbieGuideTable.Load(PathUtils.CombinePath(strClient, "NewbieGuide.tab"));
            StoryPointDialog.Load(PathUtils.CombinePath(strClient, "StoryPointDialog.tab"));
            Characters.Load(PathUtils.CombinePath(strClient, "Characters.tab"));
            LevelDifficultTable.Load(PathUtils.CombinePath(strClient, "LevelDifficult.tab"));
            DifficultControl.Load(PathUtils.CombinePath(strClient, "DifficultControl.tab"));
            NormalItemTable.Load(PathUtils.CombinePath(strClient, "NormalItem.tab"));
            PlayerMovePath.Load(PathUtils.CombinePath(strClient, "PlayerMovePath.tab"));
            DailyRewardTable.Load(PathUtils.CombinePath(strClient, "DailyReward.tab"));
            FoodsTable.Load(PathUtils.CombinePath(strClient, "Foods.tab"));
            StepTable.Load(PathUtils.CombinePath(strClient, "Step.tab"));
            SoundFileTable.Load(PathUtils.CombinePath(strClient, "SoundFile.tab"));
            IAPTable.Load(PathUtils.CombinePath(strClient, "GameIAP.tab"));
            RewardImageTable.Load(PathUtils.CombinePath(strClient, "RewardImage.tab"));
            RestaurantProfitTable.Load(PathUtils.CombinePath(strClient, "RestaurantProfit.tab"));
            GourmetMachineTable.Load(PathUtils.CombinePath(strClient, "GourmetMachine.tab"));
            AdTable.Load(PathUtils.CombinePath(strClient, "Ad.tab"));
            BuyStepPrice.Load(PathUtils.CombinePath(strClient, "BuyStepPrice.tab"));
            fbUITable.Load(PathUtils.CombinePath(strClient, "fbUI.tab"));
            CollectingBox.Load(PathUtils.CombinePath(strClient, "CollectingBox.tab"));
            RandomAction.Load(PathUtils.CombinePath(strClient, "RandomAction.tab"));
            LevelEffectTable.Load(PathUtils.CombinePath(strClient, "LevelEffect.tab"));
            BubblePic.Load(PathUtils.CombinePath(strClient, "2DBubblePic.tab"));
            // The StoryPoint extra file loads last, after all other client tables.
            StoryPointExtraTable.Load(PathUtils.CombinePath(strClient, "StoryPoint_Extra.tab"));
          
        }
        /// <summary>
        /// Loads every non-audio client table. Audio tables need LoadAudioTable.
        /// </summary>
        public void LoadTables()
        {
            _LoadClientTablePath();
        }
      

    }
}
