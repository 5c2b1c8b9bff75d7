namespace ClientCore{
	/// <summary>
	/// 格子特效表
	/// </summary>
	public class TablePieceEffect : TableInterface {
		
		
		public int m_ID; //格子效果ID
		public string m_PieceEffectDescription; //格子效果描述
		public string m_PieceEffectName; //格子效果资源地址
		public int m_PieceEffectType; //格子效果类型
		public string m_PieceEffectHolders; //格子效果的触发源
		public int m_Preload; //是否预加载, 1代表预加载, 0 代表不预加载, 默认0
		public int m_PreloadCount; //格子效果预加载个数

		public TablePieceEffect () {

		}

		/// <summary>
		/// Parse order equals column order in PieceEffect.tab. Preload is 1 to preload and 0 not
		/// to, and PreloadCount gives how many.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_PieceEffectDescription); // <- 格子效果描述
		s.Parse (ref m_PieceEffectName); // <- 格子效果资源地址
		s.Parse (ref m_PieceEffectType); // <- 格子效果类型
		s.Parse (ref m_PieceEffectHolders); // <- 格子效果的触发源
		s.Parse (ref m_Preload); // <- 是否预加载, 1代表预加载, 0 代表不预加载, 默认0
		s.Parse (ref m_PreloadCount); // <- 格子效果预加载个数
		}
	}
}
