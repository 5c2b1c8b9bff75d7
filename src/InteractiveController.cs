/*
 * Singleton registry that maps integer interaction ids to InteractiveItem components. Items add
 * themselves on Start and remove themselves when destroyed, and other code looks them up by id. An
 * unknown id gives null. A duplicate id keeps the first item and only logs both objects' names and
 * positions.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientCore;

//游戏流程控制
public class InteractiveController : TSingleton<InteractiveController>
{
    private Dictionary<int, InteractiveItem> interactiveItems;

    private InteractiveController()
    {
        interactiveItems = new Dictionary<int, InteractiveItem>();
    }

    /// <summary>
    /// 添加交互物体
    /// </summary>
    /// <param name="_itemID"></param>
    /// <param name="_item"></param>
    public void AddItem(int _itemID, InteractiveItem _item)
    {
        if(!interactiveItems.ContainsKey(_itemID))
        {
            interactiveItems.Add(_itemID, _item);
        }
        else
        {
            // The log lists the new item's name and position, then those of the item already
            // registered, with <-> between them.
            System.Text.StringBuilder sb = new System.Text.StringBuilder("ID已存在，冲突的物体为：");
            sb.Append(_item.name);
            sb.Append(_item.transform.position);
            sb.Append("<->");
            sb.Append(interactiveItems[_itemID].name);
            sb.Append(interactiveItems[_itemID].transform.position);
            Debug.Log(sb);
        }
    }

    /// <summary>
    /// 根据ID获取物体组件
    /// </summary>
    /// <param name="_itemID"></param>
    /// <returns></returns>
    public InteractiveItem GetGameObject(int _itemID)
    {
        if(interactiveItems.ContainsKey(_itemID))
        {
            return interactiveItems[_itemID];
        }
        return null;
    }

    /// <summary>
    /// 移除物体
    /// </summary>
    /// <param name="_itemID"></param>
    public void RemoveItem(int _itemID)
    {
        if (interactiveItems.ContainsKey(_itemID))
        {
            interactiveItems.Remove(_itemID);
        }
    }

    /// <summary>
    /// 清理内存
    /// </summary>
    public void OnDestroy()
    {
        // Empties the registry without touching the item objects themselves.
        interactiveItems.Clear();
    }
}
