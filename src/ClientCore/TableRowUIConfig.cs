/*
 * Maps a UI config row: the index, a name, a path, an int array of scene types, and three integer
 * columns ending with layer.
 */
namespace ClientCore{
	public class TableRowUIConfig : TableInterface {
		
		
		public int m_ID;
		public string m_Name;
		public string m_Path;
		public int[] m_SceneType;
		public int m_IsPreLoad;
		public int m_LoadedDisplay;
		public int layer;

		public TableRowUIConfig () {

		}

		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_Name);
		s.Parse (ref m_Path);
		s.Parse (ref m_SceneType);
		s.Parse (ref m_IsPreLoad);
		s.Parse (ref m_LoadedDisplay);
		s.Parse (ref layer);
		}
	}
}
