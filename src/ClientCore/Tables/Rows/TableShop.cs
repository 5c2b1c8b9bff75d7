namespace ClientCore{
	/// <summary>
	/// 商店表: Shop entries; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableShop : TableInterface {
		
		
		public int m_ID;

		public TableShop () {

		}

		/// <summary>
		/// Parse order equals column order in shop.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
