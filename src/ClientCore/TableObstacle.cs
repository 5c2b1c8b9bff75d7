/*
 * Maps an obstacle row: the index, a path string and a name string, then seven integer columns in
 * Parse order.
 */
namespace ClientCore{
	/// <summary>
	/// 障碍表
	/// </summary>
	public class TableObstacle : TableInterface {
		
		
		public int m_ID; //防障碍物ID
		public string m_ObstaclePath; //模型叶子界面
		public string m_ObstacleName; //障碍物名称
		public int m_ObstacleLayer; //障碍物层级
		public int m_ObstacleHP; //障碍物初始化的血量
		public int m_ObstacleType;
		public int m_ObstaclePreload;
		public int m_ObstacleEffect;
		public int m_ObstacleMatchEffect; //终局消除阈值
		public int m_FoodAwardItemID; //障碍物所属的食物ID

		public TableObstacle () {

		}

		public override void MapData(ISerializer s)
		{
		// m_ID takes the index column returned by MapIndex, which also reports it to the
		// serializer through SetCurrentID.
		m_ID = MapIndex (s);
		s.Parse (ref m_ObstaclePath); // <- 模型叶子界面
		s.Parse (ref m_ObstacleName); // <- 障碍物名称
		s.Parse (ref m_ObstacleLayer); // <- 障碍物层级
		s.Parse (ref m_ObstacleHP); // <- 障碍物初始化的血量
		s.Parse (ref m_ObstacleType);
		s.Parse (ref m_ObstaclePreload);
		s.Parse (ref m_ObstacleEffect);
		s.Parse (ref m_ObstacleMatchEffect); // <- 终局消除阈值
		s.Parse (ref m_FoodAwardItemID); // <- 障碍物所属的食物ID
		}
	}
}
