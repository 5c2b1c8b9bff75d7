namespace ClientCore{
	/// <summary>
	/// 加载界面配置: Loading screen entries; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableRowLoading : TableInterface {
		
		
		public int m_ID;

		public TableRowLoading () {

		}

		/// <summary>
		/// Parse order equals column order in LoadingConfig.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
