/*
 * Maps the game configuration row. After the index it reads integer stamina and timing settings,
 * two integer-array columns and one float column, each assigned by the position of its Parse call.
 */
namespace ClientCore{
	/// <summary>
	/// 游戏配置
	/// </summary>
	public class TableGameConfig : TableInterface {
		
        public const int GAME_CONFIG_DEFAULT_ID = 1;
		
		public int m_ID;
		public int m_InitStamina; //初始体力
		public int m_MaxStamina; //最大体力
		public int m_StaminaPiece; //每多少秒增加1体力值
		public int m_UseStamina; //每局消耗的体力值
		public int m_StaminaRecoverTime; //体力恢复时间
		public int[] m_Money; //各家的余额
		public int m_MaxGiveMeStamina; //每日可领取体力最大次数
		public int m_MaxGiftStamina;
		public int m_GameBeginTime;
		public int m_MaxPetTouchTime;
		public int m_ObtainPetFoodAwardID;
		public float m_LastMapReduceHeight;
		public int[] m_GiftLimitTime;

		public TableGameConfig () {

		}

		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_InitStamina); // <- 初始体力
		s.Parse (ref m_MaxStamina); // <- 最大体力
		s.Parse (ref m_StaminaPiece); // <- 每多少秒增加1体力值
		s.Parse (ref m_UseStamina); // <- 每局消耗的体力值
		s.Parse (ref m_StaminaRecoverTime); // <- 体力恢复时间
		// Parsed as an int array, so this single column holds several values; the array length
		// comes from the data, not from this class.
		s.Parse (ref m_Money); // <- 各家的余额
		s.Parse (ref m_MaxGiveMeStamina); // <- 每日可领取体力最大次数
		s.Parse (ref m_MaxGiftStamina);
		s.Parse (ref m_GameBeginTime);
		s.Parse (ref m_MaxPetTouchTime);
		s.Parse (ref m_ObtainPetFoodAwardID);
		// The only column in this row parsed as a float; every other scalar here is an int.
		s.Parse (ref m_LastMapReduceHeight);
		s.Parse (ref m_GiftLimitTime);
		}
	}
}
