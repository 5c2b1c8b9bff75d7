namespace ClientCore{
	/// <summary>
	/// 2D气泡图片表: 2D bubble pictures; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class Table2DBubblePic : TableInterface {
		
		
		public int m_ID;

		public Table2DBubblePic () {

		}

		/// <summary>
		/// Parse order equals column order in 2DBubblePic.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
