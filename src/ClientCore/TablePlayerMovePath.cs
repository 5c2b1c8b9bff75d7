namespace ClientCore{
	/// <summary>
	/// 人物移动路径
	/// </summary>
	public class TablePlayerMovePath : TableInterface {
		
		
		public int m_ID;
		public string m_PathName; //路径名
		public float m_MoveTime; //移动时间
		public string m_Note; //注释

		public TablePlayerMovePath () {

		}

		/// <summary>
		/// Parse order equals column order in PlayerMovePath.tab.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_PathName); // <- 路径名
		s.Parse (ref m_MoveTime); // <- 移动时间
		s.Parse (ref m_Note); // <- 注释
		}
	}
}
