/// <summary>
/// One row of the CatchCharlie level table in Resources/xml/Level.xml, one row a speed.
/// </summary>
public class CatchCharlieLevel
{
    public float _GameTime;                 //게임 시간 (시작 값)
    public int _SpawnNum;                   //모기 수
    public int _BossSpawnNum;               //보스 모기 수
    public float _BossMosSpeed;             //보스 모기 이동 속도
    public int _BossMosquitoHpNum;          //보스 모기 HP
    public float _MosSpeed;                 //모기 이동 속도
}
