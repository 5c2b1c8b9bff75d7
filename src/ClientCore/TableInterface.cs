/*
 * Base of every row class. Its constructor runs the subclass MapData once against the shared
 * g_ClearSerializer, before the subclass constructor body. MapIndex reads the leading index column
 * and reports it through SetCurrentID.
 */
namespace ClientCore
{
	public abstract class TableInterface
	{
		public abstract void MapData(ISerializer s);
		
		public TableInterface()
		{
			MapData(TableRow.g_ClearSerializer);
		}

		private int	m_Index;	
		public int GetIndex()
		{
			return  m_Index;
		}

		public int MapIndex(ISerializer s)
		{
			s.Parse(ref m_Index);
			s.SetCurrentID(m_Index);
			return m_Index;
		}
		
	}
}
