/// <summary>
/// 프롤로그에 나오는 보스 스파인. 팝업의 보스와 같이, 요청한 애니메이션을 한 번 보여주고 기본 동작으로 돌아간다.
/// </summary>
public class CSpinePrologBossManager : CSpineBossManager
{
}
