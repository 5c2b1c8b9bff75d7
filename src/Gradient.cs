/*
 * UI mesh effect that tints a graphic from bottom to top. It reads the vertex stream and finds the
 * lowest and highest vertex y. It multiplies each vertex colour by a blend of bottomColor and
 * topColor according to that vertex's height. Finally it rebuilds the mesh from the changed
 * triangle stream.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField]
    private Color32 topColor = Color.white;
    [SerializeField]
    private Color32 bottomColor = Color.black;


    /// <summary>
    /// Modifies the mesh.
    /// </summary>
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        var vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        ModifyVertices(vertexList);

        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }

    public void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive())
            return;

        var count = vertexList.Count;
        float bottomY = float.MaxValue;
        float topY = float.MinValue;

        float y;
        for (var i = 0; i < count; i++)
        {
            var vertex = vertexList[i];
            y = vertex.position.y;

            if (y > topY)
            {
                topY = y;
            }
            if (y < bottomY)
            {
                bottomY = y;
            }
        }


        float uiElementHeight = topY - bottomY;

        for (var i = 0; i < count; i++)
        {
            UIVertex uiVertex = vertexList[i];
            // The blend factor is the vertex's share of the height. With bottom 0 and top 100, a
            // vertex at y 25 takes the colour a quarter of the way from bottomColor to topColor,
            // multiplied into its own colour.
            Color color = (Color)uiVertex.color * (Color)Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            uiVertex.color = color;

            vertexList[i] = uiVertex;
        }
    }
}
