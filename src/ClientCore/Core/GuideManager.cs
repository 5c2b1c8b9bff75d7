namespace ClientCore
{
    /// <summary>The newbie guide: the step set last and its window.</summary>
    public class GuideManager : TSingleton<GuideManager>
    {
        public TableNewbieGuide curGuideCfg;

        private GuideManager()
        {
        }

        public void SetGuide(int guideId)
        {
            curGuideCfg = TSingleton<TableDB>.Singleton.NewbieGuideTable[guideId];
        }

        /// <summary>Shows the guide window of the current step.</summary>
        public void ShowGuide()
        {
            if (curGuideCfg != null)
                UIManager.instance.ShowWindow("NewbieGuide", new object[] { curGuideCfg }, UILayer.Guide);
        }
    }
}
