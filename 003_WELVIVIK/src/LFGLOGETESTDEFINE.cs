/// <summary>
/// Test switch bits, each a distinct power of two from 1 to 1024, so several can be ORed into one
/// value; DONOTTOUCHENABLE is 512.
/// </summary>
public enum LFGLOGETESTDEFINE
{
	NONE = 0,
	AIOFF = 1 << 0, // 1
	COOLTIMETEST = 1 << 1, // 2
	AIEMPTYSLOT = 1 << 2, // 4
	STORYMODETEST = 1 << 3, // 8
	SHOWFRAME = 1 << 4, // 16
	SURVIVALFENCETEST = 1 << 5, // 32
	BOSSAIOFF = 1 << 6, // 64
	DAMAGEOFF = 1 << 7, // 128
    BOSSATTACKTEST = 1 << 8, // 256
	DONOTTOUCHENABLE = 1 << 9,
    PLUGINRENEWAL = 1 << 10,// 1024
}
