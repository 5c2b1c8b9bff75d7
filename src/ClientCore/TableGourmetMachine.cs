/*
 * Maps a gourmet machine row: the index, a string read into m_activityOpen, then five integer
 * columns in Parse order.
 */
namespace ClientCore{
	/// <summary>
	/// 饕餮机
	/// </summary>
	public class TableGourmetMachine : TableInterface {
		
		
		public int m_ID; //开启条件
		public string m_activityOpen;
		public int m_openHours; //开启时间
		public int m_CoolingTime; //冷却时间
		public int m_addRainbow;
		public int m_addLittltBomb;
		public int m_addStep;

		public TableGourmetMachine () {

		}

		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_activityOpen);
		s.Parse (ref m_openHours); // <- 开启时间
		s.Parse (ref m_CoolingTime); // <- 冷却时间
		s.Parse (ref m_addRainbow);
		s.Parse (ref m_addLittltBomb);
		s.Parse (ref m_addStep);
		}
	}
}
