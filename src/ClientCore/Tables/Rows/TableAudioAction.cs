namespace ClientCore{
	/// <summary>
	/// 音频动作表: Audio actions; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableAudioAction : TableInterface {
		
		
		public int m_ID;

		public TableAudioAction () {

		}

		/// <summary>
		/// Parse order equals column order in AudioAction.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
