namespace ClientCore{
	/// <summary>
	/// 游戏商品表
	/// </summary>
	public class TableGoods : TableInterface {
		
		
		public int m_ID;
		public string m_Desc; //描述
		public int m_Type; //道具类型1,2,,,
		public int m_ItemID; //道具ID
		public int m_Count; //买入数量
		public int m_Send; //赠送数量
		public int m_StatisticsId; //统计用Id
		/// <summary>
		/// Price, Sale and OriginalPrice are separate columns. None of them is derived from another
		/// here.
		/// </summary>
		public float m_Price; //价格（美元$）
		public float m_Sale; //现价（美元$）
		public float m_OriginalPrice; //原价（美元$）
		public string m_SpecialImage; //特殊图片
		public int m_ZhadanItem;
		public int m_CaihongItem;
		public int m_ZhayaoItem;
		public int m_ChuiziItem;
		public int m_BigHammerItem;
		public int m_WuXianItem;
		public int m_ShowType; //显示类型
		public int m_IAPId; //IAP的ID

		public TableGoods () {

		}

		/// <summary>
		/// Parse order equals column order in Goods.tab. The three prices are read as floats.
		/// m_IAPId is the last column.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_Desc); // <- 描述
		s.Parse (ref m_Type); // <- 道具类型1,2,,,
		s.Parse (ref m_ItemID); // <- 道具ID
		s.Parse (ref m_Count); // <- 买入数量
		s.Parse (ref m_Send); // <- 赠送数量
		s.Parse (ref m_StatisticsId); // <- 统计用Id
		s.Parse (ref m_Price); // <- 价格（美元$）
		s.Parse (ref m_Sale); // <- 现价（美元$）
		s.Parse (ref m_OriginalPrice); // <- 原价（美元$）
		s.Parse (ref m_SpecialImage); // <- 特殊图片
		s.Parse (ref m_ZhadanItem);
		s.Parse (ref m_CaihongItem);
		s.Parse (ref m_ZhayaoItem);
		s.Parse (ref m_ChuiziItem);
		s.Parse (ref m_BigHammerItem);
		s.Parse (ref m_WuXianItem);
		s.Parse (ref m_ShowType); // <- 显示类型
		s.Parse (ref m_IAPId); // <- IAP的ID
		}
	}
}
