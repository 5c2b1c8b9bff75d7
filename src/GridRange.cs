/// <summary>
/// Inclusive rectangle of grid cells. Spans add one, so minX 2 and maxX 4 give a column span of 3.
/// </summary>
public struct GridRange
{
    public int minX;
    public int minY;
    public int maxX;
    public int maxY;

    public int maxRowSpan
    {
        get { return maxY - minY + 1; }
    }

    public int maxColSpan
    {
        get { return maxX - minX + 1; }
    }

    public override string ToString()
    {
        return string.Format("minX;{0},minY:{1},maxX:{2},maxY:{3}", this.minX, this.minY, this.maxX, this.maxY);
    }
}
