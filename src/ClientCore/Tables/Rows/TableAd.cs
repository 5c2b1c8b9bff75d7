namespace ClientCore{
	/// <summary>
	/// 广告表: One ad placement: the level the player must be past, and the daily view limit.
	/// </summary>
	public class TableAd : TableInterface {
		
		
		public int m_ID;
		public int adLevel; //开启等级
		public int maxCount; //每日最大次数

		public TableAd () {

		}

		/// <summary>
		/// Parse order equals column order in Ad.tab.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref adLevel); // <- 开启等级
		s.Parse (ref maxCount); // <- 每日最大次数
		}
	}
}
