/// <summary>
/// Derives distance limits from mainCameraDistance in declaration order: 50000 − 10 gives 49990,
/// and 50000 − 30 gives 49970. Later changes to mainCameraDistance do not update them.
/// </summary>
public class LFSYSTEMCONST
{
	public static float mainCameraDistance = 50000f;

	public static float effectMaxDistance = mainCameraDistance - 10f;

	public static float charMaxDistance = mainCameraDistance - 30f;

	public static float bossdistance = 4f;
}
