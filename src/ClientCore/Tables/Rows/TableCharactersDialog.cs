namespace ClientCore{
	/// <summary>
	/// 角色对话表: One line that a character says.
	/// </summary>
	public class TableCharactersDialog : TableInterface {
		
		
		public int m_ID;
		public string m_Content; //对话内容

		public TableCharactersDialog () {

		}

		/// <summary>
		/// Parse order equals column order in CharactersDialog.tab.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_Content); // <- 对话内容
		}
	}
}
