/// <summary>
/// Holds a grid position x,y plus a settable symbolID, but equality and hashing ignore symbolID, so
/// entries with different symbols at one position count as the same set or dictionary key.
/// </summary>
public class PayLineIndex : System.IEquatable<PayLineIndex>
{
    public int x;
    public int y;

    public PayLineIndex(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public int symbolID { get; set; }

    public override int GetHashCode()
    {
        // For example, (0,31) and (1,0) both hash to 31, and Equals tells them apart.
        return this.x * 31 + this.y;
    }

    public override bool Equals(object obj)
    {
        return this.Equals(obj as PayLineIndex);
    }

    public bool Equals(PayLineIndex obj)
    {
        return obj != null && obj.x == this.x && obj.y == this.y;
    }
}
