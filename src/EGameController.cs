/// <summary>
/// An empty plain class with no fields, methods or behavior.
/// </summary>
public class EGameController
{
}
