namespace ClientCore{
	/// <summary>
	/// 剧情点附加表: Extra story point data; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableStoryPoint_Extra : TableInterface {
		
		
		public int m_ID;

		public TableStoryPoint_Extra () {

		}

		/// <summary>
		/// Parse order equals column order in StoryPoint_Extra.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
