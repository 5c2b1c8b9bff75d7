using System.Collections.Generic;
using System.IO;

namespace ClientCore
{
    /// <summary>
    /// The rows of one .tab file, by id and in file order. Blank lines and lines starting with '#'
    /// (the column names) are skipped.
    /// </summary>
    public class Table<T> where T : TableInterface, new()
    {
        private readonly Dictionary<int, T> _rows = new Dictionary<int, T>();
        private readonly List<T> _order = new List<T>();

        public void Load(string path)
        {
            _rows.Clear();
            _order.Clear();
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                var row = new T();
                row.MapData(new TabSerializer(line));
                _rows[row.GetIndex()] = row;
                _order.Add(row);
            }
        }

        /// <summary>The row with this id, or null.</summary>
        public T this[int id]
        {
            get
            {
                T row;
                _rows.TryGetValue(id, out row);
                return row;
            }
        }

        public bool ContainsRow(int id)
        {
            return _rows.ContainsKey(id);
        }

        public int RowCount()
        {
            return _order.Count;
        }

        public T GetRowByIndex(int index)
        {
            return _order[index];
        }
    }
}
