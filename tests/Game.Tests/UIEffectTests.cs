/*
 * Checks three UI helpers: the Gradient mesh modifier, SetSortingLayer on UGUI and renderer
 * objects, and the case-insensitive lookup of ItemIconAtlas. Quad builds white test vertices that
 * vary only in height.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UIEffectTests
    {
        static IEnumerable<UIVertex> Quad(float bottom, float top)
        {
            // The order bottom, top, top, top, bottom, bottom gives two triangles that differ only
            // in y.
            foreach (float y in new[] { bottom, top, top, top, bottom, bottom })
                yield return new UIVertex { position = new Vector3(0f, y, 0f), color = Color.white };
        }

        [Fact]
        public void GradientColoursTheMeshFromTopToBottom()
        {
            GameHost.Reset();
            var gradient = new GameObject("Label").AddComponent<Gradient>();
            // Two quads stacked at 0–5 and 5–10 give 12 vertices spanning y 0 to 10.
            var quads = new List<UIVertex>(Quad(0f, 5f));
            quads.AddRange(Quad(5f, 10f));
            var vh = new VertexHelper();
            vh.AddUIVertexTriangleStream(quads);
            gradient.ModifyMesh(vh);
            var colours = new List<UIVertex>();
            vh.GetUIVertexStream(colours);
            Assert.Equal(12, colours.Count);
            // The gradient spans the whole mesh. Vertex 0 at y 0 has red 0, vertex 1 at y 5 is
            // halfway and has red 127, and vertex 7 (the second quad's top) at y 10 has red 255.
            Assert.Equal(0, colours[0].color.r);
            Assert.Equal(127, colours[1].color.r);
            Assert.Equal(255, colours[7].color.r);
        }

        [Fact]
        public void SetSortingLayerSortsTheCanvasOrTheChildRenderers()
        {
            GameHost.Reset();
            // With isUGUI set, the settings go to an overriding Canvas. Without it, they go to the
            // object's renderer and to its child spark renderer.
            GameObject ui = GameHost.Make("Panel", "QuabeTec.SetSortingLayer", "QuabeTec.SetSortingLayer.isUGUI = true",
                "QuabeTec.SetSortingLayer.sortingLayerName = UI", "QuabeTec.SetSortingLayer.sortingOrder = 4");
            GameObject fx = GameHost.Make("Effect", "QuabeTec.SetSortingLayer", "QuabeTec.SetSortingLayer.sortingLayerName = Effect",
                "QuabeTec.SetSortingLayer.sortingOrder = 7", "SpriteRenderer", "spark: SpriteRenderer");
            Host.Frame();
            Canvas canvas = ui.GetComponent<Canvas>();
            Assert.True(canvas.overrideSorting);
            Assert.Equal("UI", canvas.sortingLayerName);
            Assert.Equal(4, canvas.sortingOrder);
            foreach (Renderer r in fx.GetComponentsInChildren<Renderer>())
            {
                Assert.Equal("Effect", r.sortingLayerName);
                Assert.Equal(7, r.sortingOrder);
            }
            // Two renderers: the object's own SpriteRenderer and the spark child.
            Assert.Equal(2, fx.GetComponentsInChildren<Renderer>().Length);
        }

        [Fact]
        public void ItemIconAtlasFindsASpriteIgnoringCase()
        {
            GameHost.Reset();
            var atlas = new ItemIconAtlas();
            atlas.items = new[] { new Sprite { name = "icon_bomb" }, new Sprite { name = "Icon_Hammer" } };
            // The lookup ignores case and returns the same Sprite instance; a name with no match
            // gives null.
            Assert.Same(atlas.items[1], atlas.GetByName("icon_hammer"));
            Assert.Null(atlas.GetByName("icon_rainbow"));
        }
    }
}
