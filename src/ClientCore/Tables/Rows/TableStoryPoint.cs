namespace ClientCore{
	/// <summary>
	/// 剧情点表: One story point: the cutscene it plays, its first dialog, the reward object, its line power
	/// cost, and the points it unlocks once their premises are finished.
	/// </summary>
	public class TableStoryPoint : TableInterface {
		
		
		public int m_ID;
		public string m_AniName; //剧情动画名
		public int m_DialogId; //对话ID (CharactersDialog)
		public int m_RewardId; //奖励物体ID
		public int m_UseLinePower; //消耗的连线能量
		public int[] m_UnlockId; //完成后解锁的剧情点
		public int[] m_PremisId; //前提剧情点

		public TableStoryPoint () {

		}

		/// <summary>
		/// Parse order equals column order in StoryPoint.tab.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_AniName); // <- 剧情动画名
		s.Parse (ref m_DialogId); // <- 对话ID (CharactersDialog)
		s.Parse (ref m_RewardId); // <- 奖励物体ID
		s.Parse (ref m_UseLinePower); // <- 消耗的连线能量
		s.Parse (ref m_UnlockId); // <- 完成后解锁的剧情点
		s.Parse (ref m_PremisId); // <- 前提剧情点
		}
	}
}
