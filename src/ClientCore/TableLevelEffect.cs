namespace ClientCore{
	/// <summary>
	/// 关卡天气效果
	/// </summary>
	public class TableLevelEffect : TableInterface {
		
		
		public int m_ID; //ID
		public string m_note; //注释
		public float m_param; //参数

		public TableLevelEffect () {

		}

		/// <summary>
		/// Parse order equals column order in LevelEffect.tab.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_note); // <- 注释
		s.Parse (ref m_param); // <- 参数
		}
	}
}
