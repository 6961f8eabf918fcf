/// <summary>
/// Industry id from the first column of the project item list; the code names no industry.
/// </summary>
public enum IndustryType {
}
