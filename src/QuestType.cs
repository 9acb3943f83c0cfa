/// <summary>
/// What an old quest asks for.
/// </summary>
public enum QuestType
{
    Pickup,
    Kill
}
