/// <summary>
/// The round's result in CatchCharlieMgr.
/// </summary>
public enum GMARESUT
{
    Game_Succed = 0,
    Game_Fail
}
