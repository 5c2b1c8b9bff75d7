using UnityEngine;

namespace EventSystem
{
    /// <summary>Maria's own actions on the map; a film turns it off while it plays and StopFilm turns it on again.</summary>
    public class MariaAiAction : MonoBehaviour
    {
    }
}
