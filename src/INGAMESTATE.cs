/// <summary>
/// The round's states in CatchCharlieMgr, in the order they follow.
/// </summary>
public enum INGAMESTATE
{
    Ingame_Ready = 0,
    Ingame_Start,
    Ingame_Play,
    Ingame_End,
    Ingame_Result
}
