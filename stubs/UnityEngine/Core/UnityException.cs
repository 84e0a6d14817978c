// Stand-in for Unity 5 (engine): UnityEngine.UnityException, thrown by engine calls.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
