/*
 * Shows an activity hint with an image, a description and a live countdown, all chosen by the
 * activity type passed to OnShow. Update recomputes the remaining time every frame from a stored
 * end time. The buttons record a choice in chooseCount and close the window. OnHide then opens the
 * matching main-panel feature or returns to the main panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ClientCore;

public class UIActiveHint : BaseWindow
{
	public Image ActiveImage;
	public Text TimeText;
	public Sprite[] activeSprite;
	public Text activeText;

    ACTIVITY_TYPE currentType;

    int chooseCount;


	void Update()
	{
		if (currentType == ACTIVITY_TYPE.GOURMET) {
			TimeSpan Ts = DateTime.Parse (GameRecord.User.foodTime) - DateTime.Now;
			// TotalHours lets the hour field pass 24, so 26h 5m 3s shows "26:05:03". The JUICE
			// branch uses Hours, which shows "02:05:03" for the same span.
			TimeText.text = ((int)Ts.TotalHours).ToString ().PadLeft (2, '0') + ":" + Ts.Minutes.ToString ().PadLeft (2, '0') + ":" + Ts.Seconds.ToString ().PadLeft (2, '0');
		}
		if (currentType == ACTIVITY_TYPE.JUICE) {
			TimeSpan Ts = DateTime.Parse (PlayerData.instance.LastJuiceTime) - DateTime.Now;
			TimeText.text = Ts.Hours.ToString ().PadLeft (2, '0') + ":" + Ts.Minutes.ToString ().PadLeft (2, '0') + ":" + Ts.Seconds.ToString ().PadLeft (2, '0');
		}
		if (currentType == ACTIVITY_TYPE.GOURMETMACHINE) {
			TimeSpan Ts = DateTime.Parse (GameRecord.User.MachineCoolingTime) - DateTime.Now;
			TimeText.text = ((int)Ts.TotalHours).ToString ().PadLeft (2, '0') + ":" + Ts.Minutes.ToString ().PadLeft (2, '0') + ":" + Ts.Seconds.ToString ().PadLeft (2, '0');
		}
	}

    enum ActivitySprite
    {
        activity_meishijiehuodongtu=1,
        activity_guozhijiehuodongtu=2
    }

    /// <summary>
    /// param[0] must be a boxed int activity type. chooseCount resets to 0 on every show, so a
    /// close that bypasses both buttons does nothing in OnHide.
    /// </summary>
    protected override void OnShow(params object[] param) {
        base.OnShow(param);
        if (param.Length > 0) {
            this.showActivityContent((int)param[0]);
        }

        chooseCount = 0;
        //param[0] = act类型
    }

    void showActivityContent (int activityType){
        currentType = (ACTIVITY_TYPE)activityType;
		switch ((ACTIVITY_TYPE)activityType) {
		case ACTIVITY_TYPE.GOURMET:
			ActiveImage.sprite = activeSprite [0];
			activeText.text = "Beat levels to get valuable reward!";
			break;
		// JUICE keeps whatever sprite and text were set before.
		case ACTIVITY_TYPE.JUICE:

			break;
		case ACTIVITY_TYPE.GOURMETMACHINE:
			ActiveImage.sprite = activeSprite [1];
			activeText.text = "Passing level continuously has the opportunity to open the cooking machine and get free items!";
			break;
		}
    }

    public void CloseWindow() {
        chooseCount = 2;
        Close();
    }

	public void OpenStartGame () {
		chooseCount = 1;
		Close ();
    }

    /// <summary>
    /// A value of 1 opens the gourmet machine or starts a game, depending on the type. A value of 2
    /// reopens the main panel. A value of 0 does nothing.
    /// </summary>
    protected override void OnHide() {
        base.OnHide();
        if (chooseCount == 1)
        {
            
            if (currentType == ACTIVITY_TYPE.GOURMETMACHINE && MainPanelControl.instance != null) {
                MainPanelControl.instance.OpenGourmetMachine();
            }
            if (currentType == ACTIVITY_TYPE.GOURMET && MainPanelControl.instance != null) {
                MainPanelControl.instance.OpenStartGame();
            }
        }
        if (chooseCount == 2)
        {
            MainPanelControl.instance.ShowWindow();
        }
    }
}
