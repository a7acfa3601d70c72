/*
 * Bit-flag helpers that test, set and clear flags on int-backed enums, ints and uints, and that
 * pack two bytes or two ushorts into one wider value and split it back.
 */
using UnityEngine;

public class LFBitMask
{
	/// <summary>
	/// Any bIt is set
	/// </summary>
    public static bool IsSet<T>(T flags, T flag) where T : struct
    {
        // Unboxing through object only works when T is int or an enum whose underlying type is
        // int. Any other struct throws InvalidCastException.
        int iFlags = (int)(object)flags;
        int iFlag = (int)(object)flag;
        // True if any bit of flag is in flags, so a flag of 0 always gives false. For example,
        // flags 0b0110 with flag 0b0011 gives true.
        return (iFlags & iFlag) != 0;
    }

	/// <summary>
	/// All bits are set
	/// </summary>
	public static bool IsCheck<T>(T flags, T flag) where T : struct
	{
		int iFlags = (int)(object)flags;
		int iFlag = (int)(object)flag;
		// Unlike IsSet, this needs every bit of flag to be set, so a flag of 0 always gives true.
		// For example, flags 0b0110 with flag 0b0011 gives false.
		return (iFlags & iFlag) == iFlag;
	}

	public static bool IsSet(uint flags, uint flag)
	{
		return (flags & flag) != (uint)0;
	}
	
	public static bool IsCheck(uint flags, uint flag)
	{
		return (flags & flag) == flag;
	}

    public static bool IsSet(int flags, int flag)
    {
        return (flags & flag) != (int)0;
    }

    public static bool IsCheck(int flags, int flag)
    {
        return (flags & flag) == flag;
    }

    public static void SetMask<T>(ref T flags, T flag, bool bSet) where T : struct
    {
        int iFlags = (int)(object)flags;
        int iFlag = (int)(object)flag;
        // The int result is boxed and cast back to T, so the caller's enum variable is updated in
        // place.
        flags = (T)(bSet ? (object)(iFlags | iFlag) : (object)(iFlags & ~iFlag));
    }

    public static void Set<T>(ref T flags, T flag) where T : struct
    {
        int iFlags = (int)(object)flags;
        int iFlag = (int)(object)flag;
        flags = (T)((object)(iFlags | iFlag));
    }

    public static void Unset<T>(ref T flags, T flag) where T : struct
    {
        int iFlags = (int)(object)flags;
        int iFlag = (int)(object)flag;
        flags = (T)((object)(iFlags & ~iFlag));
    }

	public static uint Combine(ushort a, ushort b)
	{
		// Puts a in the high 16 bits and b in the low 16 bits. For example, a 0x0001 and b 0x0002
		// give 0x00010002.
		return (uint)(((a & 0xFFFF) << 16) | ((a & 0xFFFF) >> 16) | (b & 0xFFFF));
	}

	public static void Seperate(uint v, ref ushort a, ref ushort b)
	{
		// Reverses Combine: a gets the high half and b gets the low half.
		a = (ushort)((v >> 16) | ((v << 16) & 0xFFFF));
		b = (ushort)(v & 0xFFFF);
	}

	public static ushort Combine(byte a, byte b)
	{
		// The same packing at byte width. For example, a 0x12 and b 0x34 give 0x1234.
		return (ushort)(((a&0xFF)<<8) | ((a & 0xFF)>>8) | (b & 0xFF));
	}
	
	public static void Seperate(ushort v, ref byte a, ref byte b)
	{
		a = (byte)((v >> 8) | ((v << 8) & 0xFFFF));
		b = (byte)(v & 0xFF);
	}
}
