namespace ClientCore{
	/// <summary>
	/// 关卡金币表
	/// </summary>
	public class TableLevelGold : TableInterface {
		
		
		public int m_ID;
		public int m_LevelBaseAward; //关卡基础奖励
		public int m_RewardLittle; //小炸弹奖励
		public int m_RewardSmall; //中炸弹奖励
		public int m_RewardMiddle; //大炸弹奖励
		public int m_RewardLarge; //巨炸弹奖励
		public int m_RewardRainbow; //彩球奖励
		public int m_LinePowerAwards;
		public int m_LevelHard; //关卡难度

		public TableLevelGold () {

		}

		/// <summary>
		/// Parse order equals column order in levelgold.tab. LinePowerAwards sits between the
		/// rainbow reward and difficulty columns.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_LevelBaseAward); // <- 关卡基础奖励
		s.Parse (ref m_RewardLittle); // <- 小炸弹奖励
		s.Parse (ref m_RewardSmall); // <- 中炸弹奖励
		s.Parse (ref m_RewardMiddle); // <- 大炸弹奖励
		s.Parse (ref m_RewardLarge); // <- 巨炸弹奖励
		s.Parse (ref m_RewardRainbow); // <- 彩球奖励
		s.Parse (ref m_LinePowerAwards);
		s.Parse (ref m_LevelHard); // <- 关卡难度
		}
	}
}
