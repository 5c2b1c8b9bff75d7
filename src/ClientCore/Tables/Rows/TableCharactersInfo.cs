namespace ClientCore{
	/// <summary>
	/// 角色信息表: Character info; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableCharactersInfo : TableInterface {
		
		
		public int m_ID;

		public TableCharactersInfo () {

		}

		/// <summary>
		/// Parse order equals column order in CharactersInfo.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
