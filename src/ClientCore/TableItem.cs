namespace ClientCore{
	/// <summary>
	/// 道具表
	/// </summary>
	public class TableItem : TableInterface {
		
		
		public int m_ID; //id
		public string m_ItemName; //名称
		public string m_ItemExplain; //说明(目前已经不用)
		public int m_ItemType; //类型
		public int m_ItemParameter; //参数
		/// <summary>
		/// Time limit is in seconds.
		/// </summary>
		public int m_ItemTimeLimit; //使用时间（以秒为单位）
		public int m_ItemTimeLimitID; //道具使用时长ID
		public int m_ItemMaxQuantity; //可携带最大数量
		public int m_ItemLockedLevel; //解锁关卡
		public string m_ItemImage; //图片
		public string m_HomelandImage; //家园图片
		public string m_DressObtainDesc; //服装获取方式描述
		/// <summary>
		/// The dress and skin fields are the last four columns.
		/// </summary>
		public int m_DressType;
		public string m_SkinName;
		public string m_SlotName;
		public string m_AttachmentName;

		public TableItem () {

		}

		/// <summary>
		/// Parse order equals column order in Item_CN.tab. The explain column is still read even
		/// when unused, so that later columns stay aligned.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_ItemName); // <- 名称
		s.Parse (ref m_ItemExplain); // <- 说明(目前已经不用)
		s.Parse (ref m_ItemType); // <- 类型
		s.Parse (ref m_ItemParameter); // <- 参数
		s.Parse (ref m_ItemTimeLimit); // <- 使用时间（以秒为单位）
		s.Parse (ref m_ItemTimeLimitID); // <- 道具使用时长ID
		s.Parse (ref m_ItemMaxQuantity); // <- 可携带最大数量
		s.Parse (ref m_ItemLockedLevel); // <- 解锁关卡
		s.Parse (ref m_ItemImage); // <- 图片
		s.Parse (ref m_HomelandImage); // <- 家园图片
		s.Parse (ref m_DressObtainDesc); // <- 服装获取方式描述
		s.Parse (ref m_DressType);
		s.Parse (ref m_SkinName);
		s.Parse (ref m_SlotName);
		s.Parse (ref m_AttachmentName);
		}
	}
}
