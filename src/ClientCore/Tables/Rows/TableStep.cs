namespace ClientCore{
	/// <summary>
	/// 步数表: Steps; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableStep : TableInterface {
		
		
		public int m_ID;

		public TableStep () {

		}

		/// <summary>
		/// Parse order equals column order in Step.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
