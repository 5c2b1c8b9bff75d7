namespace ClientCore{
	/// <summary>
	/// 购买步数价格表: Step prices; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableBuyStepPrice : TableInterface {
		
		
		public int m_ID;

		public TableBuyStepPrice () {

		}

		/// <summary>
		/// Parse order equals column order in BuyStepPrice.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
