namespace ClientCore{
	/// <summary>
	/// 活动表: Activities; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableActivity : TableInterface {
		
		
		public int m_ID;

		public TableActivity () {

		}

		/// <summary>
		/// Parse order equals column order in Activity.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
