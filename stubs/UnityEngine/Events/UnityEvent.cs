// Stand-in for Unity 5 (engine): UnityEngine.Events.UnityEvent, called members only. Its listeners come from
// the editor's wiring or AddListener, and nothing here gives it any, so Invoke has none to call.
using System;

namespace UnityEngine.Events
{
	[Serializable]
	public class UnityEvent
	{
		public void Invoke()
		{
		}
	}
}
