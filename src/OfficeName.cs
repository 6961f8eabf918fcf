/// <summary>
/// Name shown for an office level; the code only casts a level to it and prints it.
/// </summary>
public enum OfficeName {
}
