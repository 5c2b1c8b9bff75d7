namespace ClientCore{
	/// <summary>
	/// 音频事件表: Audio events; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableAudioEvent : TableInterface {
		
		
		public int m_ID;

		public TableAudioEvent () {

		}

		/// <summary>
		/// Parse order equals column order in AudioEvent.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
