/*
 * On Start, applies the inspector's sorting layer name and order once. For UGUI, they go to this
 * object's Canvas, which is added if it is missing. Otherwise they go to every Renderer on this
 * object and its children. Changes made after Start are not applied.
 */
using UnityEngine;

namespace QuabeTec
{
    public class SetSortingLayer : MonoBehaviour
    {
        public int sortingOrder;
        public string sortingLayerName;
        public bool isUGUI;

        // Use this for initialization
        void Start()
        {
            if (isUGUI)
            {
                Canvas canvas = GetComponent<Canvas>();
                if (canvas == null)
                {
                    canvas = gameObject.AddComponent<Canvas>();
                }
                // A nested Canvas uses its own sorting layer and order only when overrideSorting
                // is on.
                canvas.overrideSorting = true;
                canvas.sortingLayerName = sortingLayerName;
                canvas.sortingOrder = sortingOrder;
            }
            else
            {
                Renderer[] renderers = GetComponentsInChildren<Renderer>();
                foreach (Renderer r in renderers)
                {
                    r.sortingLayerName = sortingLayerName;
                    r.sortingOrder = sortingOrder;
                }
            }
        }
    }
}
