/*
 * Shows a text bubble at a screen point. OnShow expects the message in param[0] and a Vector3
 * position in param[1].
 */
using UnityEngine;
using ClientCore;
using UnityEngine.UI;

public class UIAIBubble : BaseWindow
{
    public Text bgText;
    public Text showText;
    RectTransform rectTran;
    Vector2 ancPos;

	protected override void OnCreated ()
	{
		base.OnCreated ();
		lockCamera = false;
		// Caches the RectTransform that OnShow moves.
		rectTran = transform.GetComponent<RectTransform>();
	}


	protected override void OnShow (object[] param)
	{
		base.OnShow (param);

        // Divides by scaleFactor and shifts x right by 50, e.g. (300, 200) at scale 2 gives (200,
        // 100).
        ancPos = new Vector2((((Vector3)param[1]).x / UIManager.instance.scaleFactor) + 50f,(((Vector3)param[1]).y / UIManager.instance.scaleFactor));
        rectTran.anchoredPosition = ancPos;
        ShowMes(param[0].ToString());
	}

    void ShowMes(string str)
    {
        bgText.gameObject.SetActive(true);
        bgText.text = showText.text = str;
	}
}
