/*
 * Maps a reward image row. After the integer index, each of the seven remaining columns is a
 * string, one per reward kind.
 */
namespace ClientCore{
	/// <summary>
	/// 活动结算图片
	/// </summary>
	public class TableRewardImage : TableInterface {
		
		
		/// <summary>
		/// m_ID is the integer index column set in MapData, unlike the string fields that follow
		/// it.
		/// </summary>
		public int m_ID; //普通结算背景图
		public string m_RewardGold; //金币
		public string m_RewardHammer; //锤子
		public string m_RewardBomb; //炸弹
		public string m_RewardRainbow; //炫彩
		public string m_RewardSalute; //炸药
		public string m_RewardInfiniteStrength;
		public string m_Reward_BigHammer;

		public TableRewardImage () {

		}

		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_RewardGold); // <- 金币
		s.Parse (ref m_RewardHammer); // <- 锤子
		s.Parse (ref m_RewardBomb); // <- 炸弹
		s.Parse (ref m_RewardRainbow); // <- 炫彩
		s.Parse (ref m_RewardSalute); // <- 炸药
		s.Parse (ref m_RewardInfiniteStrength);
		s.Parse (ref m_Reward_BigHammer);
		}
	}
}
