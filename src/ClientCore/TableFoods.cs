namespace ClientCore{
	/// <summary>
	/// 餐厅食品表
	/// </summary>
	public class TableFoods : TableInterface {
		
		
		public int m_ID;
		public string m_PictureName; //图片名字
		public string m_FoodName; //食品名字
		public string m_Note; //说明

		public TableFoods () {

		}

		/// <summary>
		/// Parse order equals column order in Foods.tab.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_PictureName); // <- 图片名字
		s.Parse (ref m_FoodName); // <- 食品名字
		s.Parse (ref m_Note); // <- 说明
		}
	}
}
