/*
 * Gets a key string from the native ixtezo library by converting the native pointer it returns
 * into a managed string.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace IxteZo
{
	public static class CIxteZoController
	{
		[DllImport("ixtezo", CallingConvention = CallingConvention.Cdecl)]
		private extern static IntPtr ReturnKey();

		public static string GetReturnKey()
		{
			return Marshal.PtrToStringAuto(ReturnKey());
		}
	}
}
