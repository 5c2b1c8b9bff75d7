namespace ClientCore{
	/// <summary>
	/// 音频文件表: Audio files (the _CN variant); nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableAudioFile : TableInterface {
		
		
		public int m_ID;

		public TableAudioFile () {

		}

		/// <summary>
		/// Parse order equals column order in AudioFile_CN.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
