namespace ClientCore{
	/// <summary>
	/// 音效文件表: One sound effect: the clip name looked up in the sound holders.
	/// </summary>
	public class TableSoundFile : TableInterface {
		
		
		public int m_ID;
		public string m_SoundName; //音效名

		public TableSoundFile () {

		}

		/// <summary>
		/// Parse order equals column order in SoundFile.tab.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_SoundName); // <- 音效名
		}
	}
}
