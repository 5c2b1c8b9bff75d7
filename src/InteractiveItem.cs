/*
 * Scene object that registers itself with InteractiveController under its InteractiveID and
 * unregisters when destroyed. PlayAni either hides it or shows its children.
 */
using UnityEngine;

/// <summary>
/// 故事线交互物体组件
/// </summary>
public class InteractiveItem : MonoBehaviour
{
    public int InteractiveID;//物体自身的交互ID

    private void Start()
    {
        InteractiveController.Singleton.AddItem(InteractiveID, this);
    }

    private void OnDestroy()
    {
        // Removes the entry only if it points at this object. A duplicate that lost the id clash
        // therefore leaves the first item registered.
        if (InteractiveController.Singleton.GetGameObject(InteractiveID) == this)
            InteractiveController.Singleton.RemoveItem(InteractiveID);
    }

    /// <summary>
    /// 物体状态跳转
    /// </summary>
    /// <param name="_ani">跳转状态值 0:碎掉消失 大于0:掉落进入下一阶段</param>
    public void PlayAni(int _ani)
    {
        if (_ani == 0)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            // Shows only the direct children; grandchildren keep their own active state.
            foreach (Transform t in this.transform)
            {
                t.gameObject.SetActive(true);
            }
        }
    }

}
