/*
 * Maps a difficulty control row: an index followed by five integer columns. Parse calls take no
 * column name, so each value lands in a field according to call order.
 */
namespace ClientCore{
	/// <summary>
	/// 难易度控制表
	/// </summary>
	public class TableDifficultControl : TableInterface {
		
		
		public int m_ID;
		public int m_difficult_n;
		public int m_difficult_s1;
		public int m_difficult_s2;
		public int m_difficult_n1;
		public int m_difficult_p1;

		public TableDifficultControl () {

		}

		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_difficult_n);
		s.Parse (ref m_difficult_s1);
		s.Parse (ref m_difficult_s2);
		s.Parse (ref m_difficult_n1);
		s.Parse (ref m_difficult_p1);
		}
	}
}
