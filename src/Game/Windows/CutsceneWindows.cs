using System;
using ClientCore;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A window a cutscene shows while it waits (buy task, collecting box, naming, letter, photo...); closing it calls the action among its show parameters (the cutscene's Play).</summary>
public class UIBuyTaskBox : BaseWindow
{
    private Action _onClose;

    protected override void OnShow(params object[] param)
    {
        _onClose = Array.Find(param, p => p is Action) as Action;
    }

    protected override void OnHide()
    {
        Action onClose = _onClose;
        _onClose = null;
        if (onClose != null)
            onClose();
    }
}

/// <summary>The opening dialog box of a story: shown with (dialog id), it shows that line of the CharactersDialog table.</summary>
public class UIDialogBoxStart : BaseWindow
{
    public Text content;

    protected override void OnShow(params object[] param)
    {
        content.text = TSingleton<TableDB>.Singleton.CharactersDialogTable[(int)param[0]].m_Content;
    }
}

/// <summary>A dialog bubble over a character's head: shown with (kind, text, head target, scene camera), it follows the target on screen.</summary>
public class UIDialogBubble : BaseWindow
{
    public Text content;
    public ContentSizeFitter SizeFitter;

    private Transform _target;
    private Camera _camera;

    protected override void OnShow(params object[] param)
    {
        content.text = (string)param[1];
        _target = (Transform)param[2];
        _camera = (Camera)param[3];
        LateUpdate();
    }

    void LateUpdate()
    {
        if (_target != null && _camera != null)
            transform.position = _camera.WorldToScreenPoint(_target.position);
    }

    /// <summary>Empties the bubble and gives it back its default fit for the next text.</summary>
    public void ResetBubble()
    {
        content.text = string.Empty;
        SizeFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
        _target = null;
    }
}

/// <summary>The story window; a cutscene shows it with the reward of a day (DailyReward row).</summary>
public class UIDrama : UIQueuedWindow
{
    public Text rewardText;

    /// <summary>Shows the gold reward of the day dayId.</summary>
    public void InitReward(int dayId)
    {
        rewardText.text = TSingleton<TableDB>.Singleton.DailyRewardTable[dayId].m_GoldAward.ToString();
    }
}

/// <summary>The new-day notice of a cutscene.</summary>
public class UINewDay : BaseWindow
{
}
