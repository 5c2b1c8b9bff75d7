/*
 * Keeps one process-wide set of game configuration tables. Each Table<T> field is typed by the row
 * class that maps that file's columns. The fields are created when TableDB is constructed. The
 * load methods fill them by joining a file name onto PathUtils.ClientTableWWWPath with
 * PathUtils.CombinePath and passing the result to that table's Load. There are two load paths.
 * LoadTables goes through the private LoadClientTables for every non-audio table. LoadAudioTable
 * fills the six audio tables and has to be called on its own.
 */
using ClientCore;

namespace ClientCore
{
    /// <summary>
    /// Passes itself as the type argument of the generic TSingleton base. The private constructor
    /// below keeps other classes from creating an instance with new.
    /// </summary>
    public class TableDB : TSingleton<TableDB>
    {
        /// <summary>
        /// The six audio tables are filled by LoadAudioTable; neither LoadTables nor
        /// LoadClientTables touches them.
        /// </summary>
        public Table<TableAudioAction> AudioActionTable = new Table<TableAudioAction>();
        public Table<TableAudioBus> AudioBusTable = new Table<TableAudioBus>();
        public Table<TableAudioDefine> AudioDefineTable = new Table<TableAudioDefine>();
        public Table<TableAudioEvent> AudioEventTable = new Table<TableAudioEvent>();
        public Table<TableAudioFile> AudioFileTable = new Table<TableAudioFile>();
        public Table<TableAudioGlobal> AudioGlobalTable = new Table<TableAudioGlobal>();


        /// <summary>
        /// Each table from here down is filled by LoadClientTables from a file name written there.
        /// That name does not always match the field name; for example, IAPTable reads GameIAP.tab
        /// and BubblePic reads 2DBubblePic.tab.
        /// </summary>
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
        /// Private, so only TableDB code can construct it. The field initializers above run before
        /// this empty body, so every table reference exists before any load method runs.
        /// </summary>
        private TableDB()
        {
        }

       /// <summary>
       /// Loads the audio tables, event table first. LoadTables does not call this method, so code
       /// that needs audio rows has to call it separately.
       /// </summary>
       public void LoadAudioTable()
        {
            // The folder is read once, so all six files resolve against the same folder; for a
            // folder F, the first call loads CombinePath(F, "AudioEvent.tab").
            string tablePath = PathUtils.ClientTableWWWPath;
            AudioEventTable.Load(PathUtils.CombinePath(tablePath, "AudioEvent.tab"));
            AudioActionTable.Load(PathUtils.CombinePath(tablePath, "AudioAction.tab"));
            AudioDefineTable.Load(PathUtils.CombinePath(tablePath, "AudioDefine.tab"));
            AudioFileTable.Load(PathUtils.CombinePath(tablePath, "AudioFile_CN.tab"));
            AudioBusTable.Load(PathUtils.CombinePath(tablePath, "AudioBus.tab"));
            AudioGlobalTable.Load(PathUtils.CombinePath(tablePath, "AudioGlobal.tab"));
        }

        /// <summary>
        /// Private, and within TableDB it is called only by LoadTables. It makes one Load call per
        /// field for all 39 non-audio tables, all from the same folder.
        /// </summary>
        private void LoadClientTables()
        {
            string tablePath = PathUtils.ClientTableWWWPath;
            GameCofnigTable.Load(PathUtils.CombinePath(tablePath, "GameConfig.tab"));
            SceneConfigTable.Load(PathUtils.CombinePath(tablePath, "Scene.tab"));
            UIConfigTable.Load(PathUtils.CombinePath(tablePath, "UIConfig.tab"));
            // Item rows come from a file with a _CN suffix, as the audio file rows do, rather than
            // from a plain Item.tab.
            ItemTable.Load(PathUtils.CombinePath(tablePath, "Item_CN.tab"));
            PieceTable.Load(PathUtils.CombinePath(tablePath, "Piece.tab"));
            PieceEffctTable.Load(PathUtils.CombinePath(tablePath, "PieceEffect.tab"));
            ObstacleTable.Load(PathUtils.CombinePath(tablePath, "Obstacle.tab"));
            GoodsTable.Load(PathUtils.CombinePath(tablePath, "Goods.tab"));
            // levelgold.tab and shop.tab are spelled in lowercase. Where the path is
            // case-sensitive, the name has to match the file on disk exactly.
            LevelGoldTable.Load(PathUtils.CombinePath(tablePath, "levelgold.tab"));
            ShopTable.Load(PathUtils.CombinePath(tablePath, "shop.tab"));
            ItemsTable.Load(PathUtils.CombinePath(tablePath, "Items.tab"));
            StoryPointTable.Load(PathUtils.CombinePath(tablePath, "StoryPoint.tab"));
            CharactersDialogTable.Load(PathUtils.CombinePath(tablePath, "CharactersDialog.tab"));
            CharactersInfoTable.Load(PathUtils.CombinePath(tablePath, "CharactersInfo.tab"));
            LoadingTable.Load(PathUtils.CombinePath(tablePath, "LoadingConfig.tab"));
            ActivityTable.Load(PathUtils.CombinePath(tablePath, "Activity.tab"));
            NewbieGuideTable.Load(PathUtils.CombinePath(tablePath, "NewbieGuide.tab"));
            StoryPointDialog.Load(PathUtils.CombinePath(tablePath, "StoryPointDialog.tab"));
            Characters.Load(PathUtils.CombinePath(tablePath, "Characters.tab"));
            LevelDifficultTable.Load(PathUtils.CombinePath(tablePath, "LevelDifficult.tab"));
            DifficultControl.Load(PathUtils.CombinePath(tablePath, "DifficultControl.tab"));
            NormalItemTable.Load(PathUtils.CombinePath(tablePath, "NormalItem.tab"));
            PlayerMovePath.Load(PathUtils.CombinePath(tablePath, "PlayerMovePath.tab"));
            DailyRewardTable.Load(PathUtils.CombinePath(tablePath, "DailyReward.tab"));
            FoodsTable.Load(PathUtils.CombinePath(tablePath, "Foods.tab"));
            StepTable.Load(PathUtils.CombinePath(tablePath, "Step.tab"));
            SoundFileTable.Load(PathUtils.CombinePath(tablePath, "SoundFile.tab"));
            // IAP rows come from GameIAP.tab, so a file named after the field, such as IAP.tab,
            // would not be read.
            IAPTable.Load(PathUtils.CombinePath(tablePath, "GameIAP.tab"));
            RewardImageTable.Load(PathUtils.CombinePath(tablePath, "RewardImage.tab"));
            RestaurantProfitTable.Load(PathUtils.CombinePath(tablePath, "RestaurantProfit.tab"));
            GourmetMachineTable.Load(PathUtils.CombinePath(tablePath, "GourmetMachine.tab"));
            AdTable.Load(PathUtils.CombinePath(tablePath, "Ad.tab"));
            BuyStepPrice.Load(PathUtils.CombinePath(tablePath, "BuyStepPrice.tab"));
            fbUITable.Load(PathUtils.CombinePath(tablePath, "fbUI.tab"));
            CollectingBox.Load(PathUtils.CombinePath(tablePath, "CollectingBox.tab"));
            RandomAction.Load(PathUtils.CombinePath(tablePath, "RandomAction.tab"));
            LevelEffectTable.Load(PathUtils.CombinePath(tablePath, "LevelEffect.tab"));
            BubblePic.Load(PathUtils.CombinePath(tablePath, "2DBubblePic.tab"));
            // StoryPoint_Extra.tab is loaded last and goes into its own StoryPointExtraTable,
            // apart from StoryPoint.tab.
            StoryPointExtraTable.Load(PathUtils.CombinePath(tablePath, "StoryPoint_Extra.tab"));
          
        }
        /// <summary>
        /// Public entry point for table loading. It forwards only to LoadClientTables, so the audio
        /// tables still need a LoadAudioTable call.
        /// </summary>
        public void LoadTables()
        {
            LoadClientTables();
        }
      

    }
}
