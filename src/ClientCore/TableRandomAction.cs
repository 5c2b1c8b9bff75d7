namespace ClientCore{
	/// <summary>
	/// 随机动作表
	/// </summary>
	public class TableRandomAction : TableInterface {
		
		
		public int m_ID; //ID
		public int[] m_ActionIDs; //执行动作ID数组
		public string m_Transform; //目标tranform
		public int m_Action; //动作
		public string m_ActionName; //动作名
		public int m_Chance; //执行机率，万分比
		public int[] m_SaySomethingID; //说话内容
		public int m_SpeakChance; //出说话随机内容机率(万分比)
		public int m_StoryPointIDStart; //剧情起点ID
		public int m_StoryPointIDEnd; //剧情终点ID
		public int m_Restaurant; //目标餐厅

		public TableRandomAction () {

		}

		/// <summary>
		/// Parse order equals column order in RandomAction.tab. Chance and SpeakChance are in units
		/// of 1/10000, so 2500 means 25%.
		/// </summary>
		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_ActionIDs); // <- 执行动作ID数组
		s.Parse (ref m_Transform); // <- 目标tranform
		s.Parse (ref m_Action); // <- 动作
		s.Parse (ref m_ActionName); // <- 动作名
		s.Parse (ref m_Chance); // <- 执行机率，万分比
		s.Parse (ref m_SaySomethingID); // <- 说话内容
		s.Parse (ref m_SpeakChance); // <- 出说话随机内容机率(万分比)
		s.Parse (ref m_StoryPointIDStart); // <- 剧情起点ID
		s.Parse (ref m_StoryPointIDEnd); // <- 剧情终点ID
		s.Parse (ref m_Restaurant); // <- 目标餐厅
		}
	}
}
