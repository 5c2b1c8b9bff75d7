/*
 * Maps a scene config row: the index, then an integer scene type and a scene name string.
 */
namespace ClientCore{
	public class TableRowSceneConfig : TableInterface {
		
		
		public int m_ID;
		public int m_SceneType;
		public string m_SceneName;

		public TableRowSceneConfig () {

		}

		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_SceneType);
		s.Parse (ref m_SceneName);
		}
	}
}
