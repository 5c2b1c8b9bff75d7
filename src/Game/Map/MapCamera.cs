using UnityEngine;

/// <summary>
/// The hall map's camera. While operable the player may move it; FollowTarget keeps it over a
/// target. The hall's camera is made when it is first asked for.
/// </summary>
public class MapCamera : MonoBehaviour
{
    private static MapCamera _current;

    public bool operable = true;

    private Transform _target;
    private float _speed;

    public static MapCamera current
    {
        get
        {
            if (_current == null)
            {
                var obj = new GameObject("MapCamera");
                obj.tag = "SceneCamera";
                obj.AddComponent<Camera>();
                _current = obj.AddComponent<MapCamera>();
            }
            return _current;
        }
    }

    void Awake()
    {
        _current = this;
    }

    /// <summary>Moves toward the target at speed units a second; null stops following.</summary>
    public void FollowTarget(Transform target, float speed)
    {
        _target = target;
        _speed = speed;
    }

    void LateUpdate()
    {
        if (_target == null)
            return;
        Vector3 goal = new Vector3(_target.position.x, transform.position.y, _target.position.z);
        transform.position = Vector3.MoveTowards(transform.position, goal, _speed * Time.deltaTime);
    }
}
