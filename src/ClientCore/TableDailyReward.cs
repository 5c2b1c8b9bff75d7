/*
 * Maps one daily reward row: an index column, a note string, then seven integer award amounts,
 * read in the order of the Parse calls below.
 */
namespace ClientCore{
	/// <summary>
	/// 每日奖励表
	/// </summary>
	public class TableDailyReward : TableInterface {
		
		
		public int m_ID;
		public string m_Note; //说明
		public int m_GoldAward; //金币奖励
		public int m_ChuiZiAward; //锤子奖励
		public int m_ZhaDanAward; //炸弹奖励
		public int m_CaiHongAward; //炫彩奖励
		public int m_ZhaYaoAward;
		public int m_InfiniteStrength;
		public int m_BigHammerAward;


		public TableDailyReward () {

		}

		public override void MapData(ISerializer s)
		{
		// MapIndex must come first. It reads the index column and registers it with the serializer
		// through SetCurrentID before any award column is read.
		m_ID = MapIndex (s);
		s.Parse (ref m_Note); // <- 说明
		s.Parse (ref m_GoldAward); // <- 金币奖励
		s.Parse (ref m_ChuiZiAward); // <- 锤子奖励
		s.Parse (ref m_ZhaDanAward); // <- 炸弹奖励
		s.Parse (ref m_CaiHongAward); // <- 炫彩奖励
		s.Parse (ref m_ZhaYaoAward);
		s.Parse (ref m_InfiniteStrength);
		s.Parse (ref m_BigHammerAward);
		}
	}
}
