/// <summary>
/// One entry of GlobalGameData in Resources/xml/Level.xml: the lives of a run and the time bonus
/// maximum.
/// </summary>
public class GlobalGameData
{
    public int _LifeNum;                    //찰리 목숨
    public int _GatherMaxScore;             //최대 점수 N
}
