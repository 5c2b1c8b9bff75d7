namespace ClientCore{
	/// <summary>
	/// 音频总线表: Audio buses; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableAudioBus : TableInterface {
		
		
		public int m_ID;

		public TableAudioBus () {

		}

		/// <summary>
		/// Parse order equals column order in AudioBus.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
