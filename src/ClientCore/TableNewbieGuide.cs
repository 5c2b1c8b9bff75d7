/*
 * Maps one tutorial guide step row. While parsing, it turns two string-array columns of piece
 * positions into lists of Points. Each entry has the form column#row, so "3#5" becomes Point(3,
 * 5). m_PiecePos feeds pieces and m_PiecePos2 feeds pieces2.
 */
using System.Collections.Generic;

namespace ClientCore{
	/// <summary>
	/// 新手引导界面表
	/// </summary>
	public class TableNewbieGuide : TableInterface {
		
		
		public int m_ID; //ID
		public int m_NextId; //下一步的id
		public string m_GuideContent; //引导文本
		public int m_HeadSide; //人物相对在左在右（1左 2右）
		public string[] m_HeadImgContentPos; //人物头像，文本位置
		public string[] m_GuideContentPos; //指引文本的位置
		public string[] m_OperationContentPos; //操作文本的文位置
		public int m_ShowArrowImg; //是否显示指引箭头（1显示 0不显示）
		public int m_fingerAnimation; //点击操作动画（1点击 2长按 3滑动）
		public int m_GuideType; //引导方式（1文字引导  2操作型引导）
		public string m_transformPath;
		public string m_TutorialName; //操作指引动画名字
		public int m_NextRound; //下一回合开启
		public int m_UnlockLevel; //解锁条件
		public int m_Scene; //场景
		public string[] m_PiecePos;
		/// <summary>
		/// Built from m_PiecePos during MapData; not assigned there when that column gives a null
		/// or empty array.
		/// </summary>
		public List<Point> pieces;
		public string[] m_PiecePos2;
		public List<Point> pieces2;
		public int m_Rotation; //操作旋转角度
		public string m_WindowName; //界面名字
		public int m_needTap2; //是否强制第二次点击(默认为0);

		public TableNewbieGuide () {

		}

		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref m_NextId); // <- 下一步的id
		s.Parse (ref m_GuideContent); // <- 引导文本
		s.Parse (ref m_HeadSide); // <- 人物相对在左在右（1左 2右）
		s.Parse (ref m_HeadImgContentPos); // <- 人物头像，文本位置
		s.Parse (ref m_GuideContentPos); // <- 指引文本的位置
		s.Parse (ref m_OperationContentPos); // <- 操作文本的文位置
		s.Parse (ref m_ShowArrowImg); // <- 是否显示指引箭头（1显示 0不显示）
		s.Parse (ref m_fingerAnimation); // <- 点击操作动画（1点击 2长按 3滑动）
		s.Parse (ref m_GuideType); // <- 引导方式（1文字引导  2操作型引导）
		s.Parse (ref m_transformPath);
		s.Parse (ref m_TutorialName); // <- 操作指引动画名字
		s.Parse (ref m_NextRound); // <- 下一回合开启
		s.Parse (ref m_UnlockLevel); // <- 解锁条件
		s.Parse (ref m_Scene); // <- 场景
		s.Parse (ref m_PiecePos);
		// Only a non-empty array is converted. Otherwise pieces keeps whatever value it already
		// held, and is not reset.
		if(m_PiecePos != null && m_PiecePos.Length > 0)
		{
		pieces = new List<Point> ();
			for (int i = 0; i < m_PiecePos.Length;i++ )  
			{
				// Each entry must be two integers joined by '#'; any parts after the second are
				// ignored. A missing '#' throws IndexOutOfRangeException and a non-number throws
				// FormatException, either of which ends this row's MapData.
				string[] posParts = m_PiecePos[i].Split ('#');
				int column = int.Parse (posParts [0]);
				int row = int.Parse (posParts [1]);
				pieces.Add (new Point (column, row));
			}
		}
		s.Parse (ref m_PiecePos2);
		// The second position list uses the same format and rules, so pieces2 is built exactly as
		// pieces is.
		if(m_PiecePos2 != null && m_PiecePos2.Length > 0)
		{
		pieces2 = new List<Point> ();
			for (int i = 0; i < m_PiecePos2.Length;i++ )  
			{
				string[] posParts = m_PiecePos2[i].Split ('#');
				int column = int.Parse (posParts [0]);
				int row = int.Parse (posParts [1]);
				pieces2.Add (new Point (column, row));
			}
		}
		s.Parse (ref m_Rotation); // <- 操作旋转角度
		s.Parse (ref m_WindowName); // <- 界面名字
		s.Parse (ref m_needTap2); // <- 是否强制第二次点击(默认为0);
		}
	}
}
