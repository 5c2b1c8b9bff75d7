namespace ClientCore{
	/// <summary>
	/// 音频定义表: Audio definitions; nothing reads a column yet, so only the id is mapped.
	/// </summary>
	public class TableAudioDefine : TableInterface {
		
		
		public int m_ID;

		public TableAudioDefine () {

		}

		/// <summary>
		/// Parse order equals column order in AudioDefine.tab. Only the index column is read.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		}
	}
}
