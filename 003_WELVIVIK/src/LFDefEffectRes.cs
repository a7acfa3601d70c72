/// <summary>
/// 스킬에서 공통으로 사용하는 이펙트나 기타엑셀데이터에 하드코딩으로 입력되어있어야하는
/// 데이터들을 미리 정의해두고 사용한다.
/// </summary>
public class LFDefEffectRes
{
	/// <summary>
	/// 공용 히트모델
	/// </summary>
	public const string HIT = "COMMON/eft_character_common_behit";
}
