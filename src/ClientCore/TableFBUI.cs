namespace ClientCore{
	/// <summary>
	/// facebook界面表
	/// </summary>
	public class TableFBUI : TableInterface {
		
		
		public int m_ID; //回合数
		public string m_UserPic; //用户头像
		public string m_UserName; //用户昵称
		public string m_Title; //文章标题
		public string m_Content; //文章正文内容
		public string m_RestaurantPic1; //餐厅照片1
		public string m_RestaurantPic2; //餐厅照片2
		public string m_Name1; //评论人昵称1
		public string m_HeadPic1; //评论人头像1
		public string m_Comment1; //评论内容1
		public string m_Name2; //评论人昵称2
		public string m_HeadPic2; //评论人头像2
		public string m_Comment2; //评论内容2

		public TableFBUI () {

		}

		/// <summary>
		/// Parse order equals column order in fbUI.tab. There are thirteen columns including the
		/// index, and all of them except the index are strings.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_UserPic); // <- 用户头像
		s.Parse (ref m_UserName); // <- 用户昵称
		s.Parse (ref m_Title); // <- 文章标题
		s.Parse (ref m_Content); // <- 文章正文内容
		s.Parse (ref m_RestaurantPic1); // <- 餐厅照片1
		s.Parse (ref m_RestaurantPic2); // <- 餐厅照片2
		s.Parse (ref m_Name1); // <- 评论人昵称1
		s.Parse (ref m_HeadPic1); // <- 评论人头像1
		s.Parse (ref m_Comment1); // <- 评论内容1
		s.Parse (ref m_Name2); // <- 评论人昵称2
		s.Parse (ref m_HeadPic2); // <- 评论人头像2
		s.Parse (ref m_Comment2); // <- 评论内容2
		}
	}
}
