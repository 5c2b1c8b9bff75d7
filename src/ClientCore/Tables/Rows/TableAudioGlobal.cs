namespace ClientCore{
	/// <summary>
	/// 音频全局设置: Global audio settings; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableAudioGlobal : TableInterface {
		
		
		public int m_ID;

		public TableAudioGlobal () {

		}

		/// <summary>
		/// Parse order equals column order in AudioGlobal.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
