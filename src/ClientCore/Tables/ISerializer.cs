namespace ClientCore
{
    /// <summary>Reads (or clears) a table row's fields one column at a time, in MapData order.</summary>
    public interface ISerializer
    {
        void Parse(ref int value);
        void Parse(ref float value);
        void Parse(ref string value);
        void Parse(ref int[] value);
        void Parse(ref string[] value);
        void SetCurrentID(int id);
    }

    /// <summary>Gives every field its empty value: 0, an empty string, an empty array.</summary>
    public class ClearSerializer : ISerializer
    {
        public void Parse(ref int value) { value = 0; }
        public void Parse(ref float value) { value = 0f; }
        public void Parse(ref string value) { value = string.Empty; }
        public void Parse(ref int[] value) { value = new int[0]; }
        public void Parse(ref string[] value) { value = new string[0]; }
        public void SetCurrentID(int id) { }
    }
}
