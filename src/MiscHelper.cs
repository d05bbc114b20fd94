/// <summary>
/// Placeholder: the card manager imports this class's static members and uses none of them.
/// </summary>
public static class MiscHelper
{
}
