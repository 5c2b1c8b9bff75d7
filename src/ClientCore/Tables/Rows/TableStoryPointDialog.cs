namespace ClientCore{
	/// <summary>
	/// 剧情点对话表: Story point dialogs; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableStoryPointDialog : TableInterface {
		
		
		public int m_ID;

		public TableStoryPointDialog () {

		}

		/// <summary>
		/// Parse order equals column order in StoryPointDialog.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
