/*
 * Builds a match level's goals and its mask of playable cells from an editor target config, loaded
 * by level name or parsed from a JSON string. The constructor's order matters. initGridMap runs
 * first, because initTargets uses getGridCount for stream goals. initTargets sets the level type
 * and the first goal list. initHiddens and initCollect then append to that list, and initHiddens
 * can also change the target type. Callers read the goals through getTargetCopy and
 * getTargetCount, and check cells through isValid.
 */
using ClientCore;
using MatchGame.MapEditor;
using System.Collections.Generic;

public class Targets
{
    public EditorModelTarget targetConfig;
    private List<HiddenType> hiddens;
    private List<EditorModelPieceItem> targets;
    private bool[,] gridMap;
    /// <summary>
    /// SetGridRange only widens these bounds from whatever values gridRang starts with; nothing
    /// here sets the starting values.
    /// </summary>
    public GridRange gridRang;

    public string levelname;
    public TARGET_TYPE m_TargetType;

    /// <summary>
    /// Stays "common" when the config's leveltype is null.
    /// </summary>
    private string _levelType = "common";

    public Targets(string _levelname, string _jsonStr = "")
    {
        this.levelname = _levelname;

        // The config is loaded by level name only when _jsonStr is empty; else it is parsed from it.
        if (string.IsNullOrEmpty(_jsonStr))
        {
            loadJson();
         }
        else
            targetConfig = UnityEngine.JsonUtility.FromJson<EditorModelTarget>(_jsonStr);

        initGridMap();
        initTargets();
        initHiddens();
        initCollect();
    }

    /// <summary>
    /// Builds new items, so callers can change counts without altering the stored goals.
    /// </summary>
    public EditorModelPieceItem[] getTargetCopy()
    {
        EditorModelPieceItem[] list = new EditorModelPieceItem[targets.Count];
        for (int i = 0; i < targets.Count; i++)
        {
            list[i] = new EditorModelPieceItem(targets[i].pet_id, targets[i].piece, targets[i].count);
        }
        return list;
    }

    private void initCollect()
    {
        // When this condition holds, initTargets has already added a 201 goal, so collectTarget
        // normally ends up being the last such goal.
        if (_levelType == "collect" || (targetConfig.target_collect != null && targetConfig.target_collect.Length > 0))
        {
            EditorModelPieceItem collectTarget = null;
            for (int i = 0; i < targets.Count; i++)
            {
                if (targets[i].piece == 201)
                {
                    collectTarget = targets[i];
                }
            }
            // Scans a fixed 12 by 9 area of layer 1 (x up to 12, y up to 9) rather than the
            // config's column and row counts. Each "collect" cell adds one, so 3 collect entries
            // and 4 cells give a count of 7.
            for (int i = 0; i < 12; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    if (getPieceForLayer(1, i, j) == "collect")
                    {
                        if (collectTarget == null)
                            this.targets.Add(new EditorModelPieceItem(0, 201, targetConfig.target_collect.Length));
                        else
                            collectTarget.count++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the id at piece[layer].row[y].col[x]. An id of 0 gives "none". Otherwise the piece
    /// prefab is returned, and the obstacle path replaces it when the id is in both tables; an id
    /// found in neither table gives an empty string.
    /// </summary>
    public string getPieceForLayer(int layer, int x, int y)
    {
        if (targetConfig.piece[layer].row[y].col[x] == 0)
            return "none";

        string value = string.Empty;
        int id = targetConfig.piece[layer].row[y].col[x];

        if (TSingleton<TableDB>.Singleton.PieceTable.ContainsRow(id))
            value = TSingleton<TableDB>.Singleton.PieceTable[id].m_PiecePrefab;

        if (TSingleton<TableDB>.Singleton.ObstacleTable.ContainsRow(id))
            value = TSingleton<TableDB>.Singleton.ObstacleTable[id].m_ObstaclePath;

        return value;
    }

    /// <summary>
    /// COMMON counts the goal entries, while COLLECT and HIDDEN use the first entry's count; COOKY,
    /// STREAM and any other type return 0.
    /// </summary>
    public int getTargetCount()
    {
        if (m_TargetType == TARGET_TYPE.COMMON)
        {
            return this.targets.Count;
        }
        else if (m_TargetType == TARGET_TYPE.COLLECT)
        {
            return this.targets[0].count;
        }
        else if (m_TargetType == TARGET_TYPE.HIDDEN)
        {
            return this.targets[0].count;
        }

        return 0;
    }

    public string getType()
    {
        return _levelType;
    }

    /// <summary>
    /// Each hidden group stores its from and to points in pairs. The group counts are summed, so
    /// groups of 2 and 3 append a 191 goal with count 5 and switch the type to HIDDEN unless it is
    /// WEEKLY.
    /// </summary>
    public void initHiddens()
    {
        this.hiddens = new List<HiddenType>();
        int count = 0;
        for (int i = 0; i < this.targetConfig.hidden.Length; i++)
        {
            EditorModelHidden hiddenConfig = this.targetConfig.hidden[i];
            HiddenType hiddenGroup = new HiddenType();
            hiddenGroup.count = hiddenConfig.count;
            hiddenGroup.list = new List<Point>();
            for (int j = 0; j < hiddenConfig.list.Length; j++)
            {
                hiddenGroup.list.Add(new Point(hiddenConfig.list[j].from.x, hiddenConfig.list[j].from.y));
                hiddenGroup.list.Add(new Point(hiddenConfig.list[j].to.x, hiddenConfig.list[j].to.y));
            }

            hiddens.Add(hiddenGroup);
            count += hiddenGroup.count;
        }

        if (count > 0)
        {
            if (this.m_TargetType != TARGET_TYPE.WEEKLY)
            {
                this.m_TargetType = TARGET_TYPE.HIDDEN;
            }
            this.targets.Add(new EditorModelPieceItem(0, 191, count));
        }
    }

    public int getGridCount()
    {
        int count = 0;
        for (int i = 0; i < getColumn(); i++)
        {
            for (int j = 0; j < getRow(); j++)
            {
                if (isValid(i, j))
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Coordinates outside the board return false instead of indexing the array.
    /// </summary>
    public bool isValid(int x, int y)
    {
        if (x < 0 || x >= getColumn())
        {
            return false;
        }
        else if (y < 0 || y >= getRow())
        {
            return false;
        }

        return this.gridMap[x, y];
    }

    public int getColumn()
    {
        return this.targetConfig.column;
    }

    public int getRow()
    {
        return this.targetConfig.row;
    }

    public void initGridMap()
    {
        this.gridMap = new bool[getColumn(), getRow()];
        for (int i = 0; i < getColumn(); i++)
        {
            for (int j = 0; j < getRow(); j++)
            {
                // The grid string is row-major with one character per cell, and '1' means
                // playable. With 9 columns, cell (2,1) reads character 11; a string shorter than
                // column times row throws.
                this.gridMap[i, j] = this.targetConfig.grid.ToCharArray()[j * getColumn() + i] == '1';

                if(this.gridMap[i, j])
                {
                    SetGridRange(i, j);
                }
            }
        }
    }

    private void SetGridRange(int x, int y)
    {
        if(x < gridRang.minX)
        {
            gridRang.minX = x;
        }

        if(y < gridRang.minY)
        {
            gridRang.minY = y;
        }

        if(x > gridRang.maxX)
        {
            gridRang.maxX = x;
        }

        if(y > gridRang.maxY)
        {
            gridRang.maxY = y;
        }
    }

    /// <summary>
    /// Common levels copy the configured goals. A lone 181 goal makes the type COOKY. A lone 161
    /// goal makes it STREAM and replaces the count with valid cells minus the configured count, so
    /// 60 cells and 10 give 50.
    /// </summary>
    private void initTargets()
    {
        this.targets = new List<EditorModelPieceItem>();

        if (this.targetConfig.leveltype != null)
            _levelType = this.targetConfig.leveltype;

        if (_levelType == "common")
        {
            this.m_TargetType = TARGET_TYPE.COMMON;
            for (int i = 0; i < this.targetConfig.target_common.Length; i++)
            {
                EditorModelPieceItem target = this.targetConfig.target_common[i];
                this.targets.Add(new EditorModelPieceItem(target.pet_id, target.piece, target.count));
            }

            if (this.targets.Count == 1 && this.targets[0].piece == 181)
            {
                this.m_TargetType = TARGET_TYPE.COOKY;
            }

            if (this.targets.Count == 1 && this.targets[0].piece == 161)
            {
                this.m_TargetType = TARGET_TYPE.STREAM;
                this.targets[0].count = getGridCount() - this.targets[0].count;
            }
        }

        // This check runs after the common branch, so a common level that has target_collect
        // entries becomes a collect level and its common goals are cleared.
        if (_levelType == "collect" || (this.targetConfig.target_collect != null && this.targetConfig.target_collect.Length > 0))
        {
            _levelType = "collect";
            this.m_TargetType = TARGET_TYPE.COLLECT;
            this.targets.Clear();
            this.targets.Add(new EditorModelPieceItem(0, 201, this.targetConfig.target_collect.Length));
        }
    }

    public void loadJson(bool weeklyCache = false)
    {
        // If the name is not found, the config falls back to "level_temp" and a warning is logged,
        // so the constructor still gets a config.
        this.targetConfig = EditorFileManager.getTargetByName(this.levelname, weeklyCache);
        if (this.targetConfig == null)
        {
            this.targetConfig = EditorFileManager.getTargetByName("level_temp", false);
            string[] strs = { "Load level Error! level name ", levelname };
            ToolsFunctions.LogWarning(StringUtils.LinkText(strs));
        }
    }
}
