/// <summary>
/// Keys 1 to 3 of a sales trip's item map, the same keys SmallUIScript reads.
/// </summary>
public class Itemtype {
	public const int ONE = 1;
	public const int TWO = 2;
	public const int THREE = 3;
}
