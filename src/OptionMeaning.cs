/// <summary>
/// createBlock 의 option 값: 일반 블록, 공, AI 블록의 안쪽 터짐.
/// </summary>
public enum OptionMeaning
{
	normal = 0,
	ball = 1,
	emAiBlock_InSidePang = 2,
	emAiBlock_InSidePangFish = 3,
}
