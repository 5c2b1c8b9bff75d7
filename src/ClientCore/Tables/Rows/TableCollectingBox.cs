namespace ClientCore{
	/// <summary>
	/// 收集箱表: Collecting boxes; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableCollectingBox : TableInterface {
		
		
		public int m_ID;

		public TableCollectingBox () {

		}

		/// <summary>
		/// Parse order equals column order in CollectingBox.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
