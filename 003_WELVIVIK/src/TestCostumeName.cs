/// <summary>
/// 제작 패턴에 사용될 장비이름
/// </summary>
public class TestCostumeName
{
	/// <summary>
	/// Each value is the matching CharacterName code with "_train" appended, so the two classes
	/// have to change together.
	/// </summary>
	public const string GAI = "gi_train";
	public const string LIU = "lu_train";
	public const string KUGA = "kg_train";
	public const string PALA = "pl_train";
	public const string POPO = "pp_train";
	public const string MIYO = "my_train";

	public const string BD = "cg_train";
	public const string LONKY = "lk_train";
	/// <summary>
	/// 악마 전용으로 체인지된 코스츔임 
	/// </summary>
	public const string DGAI = "MK_301";
	/// <summary>
	/// The seven devil-only codes follow a different pattern and have no entry for BD.
	/// </summary>
	public const string DLIU = "BU_301";
	public const string DKUGA = "TG_301";
	public const string DPALA = "IP_301";
	public const string DPOPO = "PP_301";
	public const string DMIYO = "CT_301";
	public const string DLONKY = "KR_301";
}
