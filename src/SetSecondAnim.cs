/*
 * Sets the Animator integer Recover to 1 on the map object whose id is the current story point's
 * m_RewardId plus 100. For example, reward 5 gives object 105.
 */
using UnityEngine;
using CinemaDirector;


[CutsceneItem("Match3", "SetSecondAnim", CutsceneItemGenre.GlobalItem)]
public class SetSecondAnim : CinemaCamearaEvent {

    public override void Trigger()
    {
        try
        {
            MapObjectManager.instance.GetMapObject(ClientCore.TableDB.Singleton.StoryPointTable[ClientCore.GameRecord.User.progressPlot].m_RewardId + 100).GetComponent<Animator>().SetInteger("Recover", 1);
        }
        catch
        {
            print("设置二次动画出错！");
        }
    }
}
