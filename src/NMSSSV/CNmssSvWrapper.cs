/*
 * Exposes functions from the native nmsssv library to C# through P/Invoke, each using the Cdecl
 * calling convention. ctsvar takes an int type code and returns a long handle. The other entry
 * points take that handle and form three families by value type (long, float and double), each
 * with a set call, a get call and two more bool-returning calls that take a value. The nested VAR
 * and tsvar classes turn NM_SECUREVAR_TYPE members into int constants so they can be passed
 * straight to ctsvar.
 */
using System.Runtime.InteropServices;

namespace NMSSSV
{
	public static class CNmssSvWrapper
	{
		/// <summary>
		/// The runtime resolves the native library on the first call to any of these methods; if it
		/// cannot be found, that call throws DllNotFoundException instead of returning.
		/// </summary>
		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern long ctsvar(int type);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern bool setnvl(long hHandle, long value);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern long getnvl(long hHandle);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern bool nvlad(long hHandle, long value);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern bool nvlsu(long hHandle, long value);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern bool setfvl(long hHandle, float value);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern float getfvl(long hHandle);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern bool fvlad(long hHandle, float value);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern bool fvlsu(long hHandle, float value);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern bool setdvl(long hHandle, double value);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern double getdvl(long hHandle);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern bool dvlad(long hHandle, double value);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern bool dvlsu(long hHandle, double value);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern void rlsvar(long hHandle);

		[DllImport("nmsssv", CallingConvention = CallingConvention.Cdecl)]
		static public extern void rlsvarall();

		/// <summary>
		/// Type codes for ctsvar, as ints (NM_SECUREVAR_TYPE values).
		/// </summary>
		public static class VAR
		{
			/// <summary>
			/// Equals 4, the int value of S_LONG.
			/// </summary>
			public const int LNG = (int)NM_SECUREVAR_TYPE.S_LONG;
		}

		public static class tsvar
		{
			/// <summary>
			/// Equals 3, the int value of S_INT; the cast is needed because an enum member does not
			/// convert to int implicitly.
			/// </summary>
			public const int emTSVAR_INT = (int)NM_SECUREVAR_TYPE.S_INT;
		}
	}

	public enum NM_SECUREVAR_TYPE
	{
		/// <summary>
		/// Values start at 1, so 0 matches no member of this enum.
		/// </summary>
		S_BYTE = 1,
		S_SHORT = 2,
		S_INT = 3,
		S_LONG = 4,
		S_INT64 = 5,
		S_FLOAT = 6,
		S_DOUBLE = 7,
		S_USHORT = 8,
		S_UINT = 9,
		S_ULONG = 10,
		S_UINT64 = 11
	};
}
