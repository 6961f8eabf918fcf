using AssemblyCSharp;

/// <summary>
/// The counting label under the name the zoom, floor and project boxes use; it counts as
/// SelfTextCountingLabel does.
/// </summary>
public class SelfCountingLabel : SelfTextCountingLabel
{
}
