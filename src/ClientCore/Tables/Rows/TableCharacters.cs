namespace ClientCore{
	/// <summary>
	/// 角色表: One map character: the prefab name it is made from.
	/// </summary>
	public class TableCharacters : TableInterface {
		
		
		public int m_ID;
		public string m_CharacterName; //角色预设名

		public TableCharacters () {

		}

		/// <summary>
		/// Parse order equals column order in Characters.tab.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_CharacterName); // <- 角色预设名
		}
	}
}
