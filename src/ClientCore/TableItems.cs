namespace ClientCore{
	/// <summary>
	/// 家园物品
	/// </summary>
	public class TableItems : TableInterface {
		
		
		public int m_ID;
		public string m_ItemName; //名称
		public string m_EffectName; //模型表现中名称
		public int[] m_UnlockContent; //解锁条件
		public int m_BuyPrice; //物品售价（Buy:获得)
		public string m_PictureName; //图片
		public string m_ModleName; //资源名（模型）

		public TableItems () {

		}

		/// <summary>
		/// Parse order equals column order in Items.tab. UnlockContent is an int array column.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_ItemName); // <- 名称
		s.Parse (ref m_EffectName); // <- 模型表现中名称
		s.Parse (ref m_UnlockContent); // <- 解锁条件
		s.Parse (ref m_BuyPrice); // <- 物品售价（Buy:获得)
		s.Parse (ref m_PictureName); // <- 图片
		s.Parse (ref m_ModleName); // <- 资源名（模型）
		}
	}
}
