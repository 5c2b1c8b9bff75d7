/*
 * Maps a level difficulty row: index, a name string, an integer and a float, read in that order.
 */
namespace ClientCore{
	/// <summary>
	/// 关卡难度
	/// </summary>
	public class TableLevelDifficult : TableInterface {
		
		
		public int m_ID;
		public string m_Name;
		public int m_Num; //(N 2)
		public float m_floatNum; //(N 20002）

		public TableLevelDifficult () {

		}

		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_Name);
		s.Parse (ref m_Num); // <- (N 2)
		s.Parse (ref m_floatNum); // <- (N 20002）
		}
	}
}
