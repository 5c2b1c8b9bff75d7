namespace ClientCore{
	/// <summary>
	/// 餐厅收益表
	/// </summary>
	public class TableRestaurantProfit : TableInterface {
		
		
		public int m_ID;
		public string m_RestaurantPlot; //剧情表现
		public string m_RestaurantTime; //获益时长
		public int[] m_GoldAward; //金币增减
		public float m_AccidentProbability; //意外事件概率
		public float m_ItemsProbability; //获得物品概率
		public int m_PlotNode; //结局节点
		public string m_PlotName; //剧情状态
		public int[] m_personId; //结局人物头像

		public TableRestaurantProfit () {

		}

		/// <summary>
		/// Parse order equals column order in RestaurantProfit.tab. RestaurantTime is read as a
		/// string. GoldAward and personId are int arrays.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_RestaurantPlot); // <- 剧情表现
		s.Parse (ref m_RestaurantTime); // <- 获益时长
		s.Parse (ref m_GoldAward); // <- 金币增减
		s.Parse (ref m_AccidentProbability); // <- 意外事件概率
		s.Parse (ref m_ItemsProbability); // <- 获得物品概率
		s.Parse (ref m_PlotNode); // <- 结局节点
		s.Parse (ref m_PlotName); // <- 剧情状态
		s.Parse (ref m_personId); // <- 结局人物头像
		}
	}
}
