using System;
using System.Globalization;

namespace ClientCore
{
    /// <summary>
    /// Reads one line of a .tab file: cells separated by tabs, in MapData order. An array cell
    /// holds its elements separated by ';'. An empty cell gives the empty value; cells past the end
    /// of the line leave their fields as they are.
    /// </summary>
    public class TabSerializer : ISerializer
    {
        private readonly string[] _cells;
        private int _next;

        public TabSerializer(string line)
        {
            _cells = line.Split('\t');
        }

        private bool Next(out string cell)
        {
            cell = _next < _cells.Length ? _cells[_next].Trim() : null;
            _next++;
            return cell != null;
        }

        public void Parse(ref int value)
        {
            string cell;
            if (Next(out cell))
                value = cell.Length == 0 ? 0 : int.Parse(cell, CultureInfo.InvariantCulture);
        }

        public void Parse(ref float value)
        {
            string cell;
            if (Next(out cell))
                value = cell.Length == 0 ? 0f : float.Parse(cell, CultureInfo.InvariantCulture);
        }

        public void Parse(ref string value)
        {
            string cell;
            if (Next(out cell))
                value = cell;
        }

        public void Parse(ref int[] value)
        {
            string[] parts = null;
            Parse(ref parts);
            if (parts != null)
                value = Array.ConvertAll(parts, p => int.Parse(p, CultureInfo.InvariantCulture));
        }

        public void Parse(ref string[] value)
        {
            string cell;
            if (Next(out cell))
                value = cell.Length == 0 ? new string[0] : cell.Split(';');
        }

        public void SetCurrentID(int id)
        {
        }
    }
}
