/*
 * Shows and hides a window with no behavior beyond what BaseWindow provides.
 */
using UnityEngine;
using ClientCore;
using UnityEngine.UI;

public class UIAfter : BaseWindow
{

    protected override void OnShow(params object[] param) {
        base.OnShow(param);
    }

    protected override void OnHide() {
        base.OnHide();
    }
}
