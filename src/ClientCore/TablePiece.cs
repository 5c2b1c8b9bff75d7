namespace ClientCore{
	/// <summary>
	/// 格子表
	/// </summary>
	public class TablePiece : TableInterface {
		
		
		public int m_ID; //格子ID
		public string m_PiecePrefab; //格子预设
		public string m_PieceName; //格子名称
		public int m_PieceLayer; //层级
		public int m_PieceType; //类型
		public int m_PiecePreload; //预加载个数
		public int[] m_PieceEffect; //可触发格子效果的行、列
		public int m_PieceMatchEffect; //三消格子终局效果阈值
		public string m_PieceForms; //格子形态样式
		public int m_FoodAwardItemID;

		public TablePiece () {

		}

		/// <summary>
		/// Parse order equals column order in Piece.tab. PieceEffect is an int array column.
		/// PieceForms is read as one string.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_PiecePrefab); // <- 格子预设
		s.Parse (ref m_PieceName); // <- 格子名称
		s.Parse (ref m_PieceLayer); // <- 层级
		s.Parse (ref m_PieceType); // <- 类型
		s.Parse (ref m_PiecePreload); // <- 预加载个数
		s.Parse (ref m_PieceEffect); // <- 可触发格子效果的行、列
		s.Parse (ref m_PieceMatchEffect); // <- 三消格子终局效果阈值
		s.Parse (ref m_PieceForms); // <- 格子形态样式
		s.Parse (ref m_FoodAwardItemID);
		}
	}
}
