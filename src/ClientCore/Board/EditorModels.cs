using System;
using System.Collections.Generic;
using System.IO;
using ClientCore;
using UnityEngine;

namespace MatchGame.MapEditor
{
    /// <summary>A level as the map editor saves it (Level/&lt;name&gt;.json).</summary>
    [Serializable]
    public class EditorModelTarget
    {
        public int column;
        public int row;
        /// <summary>Row-major, one char a cell: '1' playable.</summary>
        public string grid;
        /// <summary>The layers of piece ids (0 none): 0 bottom, 1 middle, 2 top, 3 under.</summary>
        public EditorModelLayer[] piece;
        public EditorModelPieceItem[] target_common = new EditorModelPieceItem[0];
        public int[] target_collect;
        public EditorModelHidden[] hidden = new EditorModelHidden[0];
        public string leveltype;
    }

    [Serializable]
    public class EditorModelLayer
    {
        public EditorModelRow[] row;
    }

    [Serializable]
    public class EditorModelRow
    {
        public int[] col;
    }

    /// <summary>A goal: how many of a piece id to crush.</summary>
    [Serializable]
    public class EditorModelPieceItem
    {
        public int pet_id;
        public int piece;
        public int count;

        public EditorModelPieceItem()
        {
        }

        public EditorModelPieceItem(int pet_id, int piece, int count)
        {
            this.pet_id = pet_id;
            this.piece = piece;
            this.count = count;
        }
    }

    /// <summary>A group of hidden things: each lies under the cells from..to.</summary>
    [Serializable]
    public class EditorModelHidden
    {
        public int count;
        public EditorModelHiddenItem[] list = new EditorModelHiddenItem[0];
    }

    [Serializable]
    public class EditorModelHiddenItem
    {
        public EditorModelPosition from;
        public EditorModelPosition to;
    }

    [Serializable]
    public class EditorModelPosition
    {
        public int x;
        public int y;
    }

    /// <summary>A hidden group at play: its count and the corners of its things.</summary>
    public class HiddenType
    {
        public int count;
        public List<Point> list;
    }

    public static class EditorFileManager
    {
        /// <summary>The level file of this name (weekly levels are cached in the storable folder), or null.</summary>
        public static EditorModelTarget getTargetByName(string name, bool weeklyCache)
        {
            string folder = weeklyCache ? Application.persistentDataPath : Application.streamingAssetsPath;
            string path = Path.Combine(folder, "Level", name + ".json");
            if (!File.Exists(path))
                return null;
            return JsonUtility.FromJson<EditorModelTarget>(File.ReadAllText(path));
        }
    }
}
