/*
 * Holds the shared ClearSerializer that the TableInterface constructor passes to MapData.
 */
namespace ClientCore
{
    public class TableRow
    {
        public static ClearSerializer g_ClearSerializer = new ClearSerializer();
    }
}
