/// <summary>
/// 스테이지 데이터의 레이어 오브젝트 번호. Zone2(레이어1)와 Zone3(레이어2)의 nObject 값과 비교한다.
/// 번호는 emBlockLayer1Kind / emBlockLayer2Kind 와 같은 자리를 쓴다 (Bubble 2, Ghost 3, Oil 5, Secret 6, Cell 7,
/// BlockMake 8, HoneyBlock 9, Statue 10).
/// </summary>
public enum Flyto
{
	removeCandy			= 1,	// 초코: 블럭을 레이어 안에 숨긴다
	makeFly				= 2,	// 버블 플라이 아이템
	makeRootFly			= 3,	// 고스트 (UI 쪽 시작점에서 날아온다)
	makeOil				= 5,	// 오일
	secretBox			= 6,	// 시크릿 박스
	cell				= 7,	// 셀 블럭
	makeBlockMake		= 8,	// 블럭 생성기
	makeHoneyDewBlock	= 9,	// 꿀 블럭
	makeStatue			= 10,	// 석상
};
