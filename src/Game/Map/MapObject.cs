using System.Collections.Generic;
using ClientCore;
using CinemaDirector;
using UnityEngine;

/// <summary>An object of the hall map with its id (characters, story props); it registers itself with MapObjectManager.</summary>
public class MapObject : MonoBehaviour
{
    public int instanceId;

    void Awake()
    {
        MapObjectManager.instance.AddObject(this);
    }

    void OnDestroy()
    {
        MapObjectManager.instance.RemoveObject(this, false);
    }
}

/// <summary>The hall map's objects by id, and the stories (cutscenes) that are played on the map.</summary>
public class MapObjectManager : TSingleton<MapObjectManager>
{
    private readonly Dictionary<int, MapObject> _objects = new Dictionary<int, MapObject>();

    private MapObjectManager()
    {
    }

    public void AddObject(MapObject obj)
    {
        _objects[obj.instanceId] = obj;
    }

    /// <summary>The map object with this id, or null.</summary>
    public MapObject GetMapObject(int id)
    {
        MapObject obj;
        return _objects.TryGetValue(id, out obj) && obj != null ? obj : null;
    }

    /// <summary>Forgets the object; with destroy it is removed from the map too.</summary>
    public void RemoveObject(MapObject obj, bool destroy)
    {
        if (obj == null)
            return;
        MapObject known;
        if (_objects.TryGetValue(obj.instanceId, out known) && known == obj)
            _objects.Remove(obj.instanceId);
        if (destroy)
            Object.Destroy(obj.gameObject);
    }

    /// <summary>Puts a story on the map: the story's cutscene prefab (Prefabs/Story/aniName) plays, opening with its dialog.</summary>
    public void LoadStoryPersonWithStoryID(string aniName, int dialogId)
    {
        GameObject story = TSingleton<RPrefab>.Singleton.Instantiate("Prefabs/Story", aniName);
        if (story == null)
            return;
        GoodsManager.Singleton.isPlayFilm = true;
        foreach (ShowFirstDialogBox box in story.GetComponentsInChildren<ShowFirstDialogBox>(true))
            if (box.isShow)
                box.DialogId = dialogId;
        Cutscene cutscene = story.GetComponent<Cutscene>();
        if (cutscene != null)
            cutscene.Play();
    }

    /// <summary>Plays the restaurant profits story of the guide step.</summary>
    public void LoadProfitsStory(int guideId)
    {
        LoadStoryPersonWithStoryID("Profits_" + guideId, 0);
    }
}
