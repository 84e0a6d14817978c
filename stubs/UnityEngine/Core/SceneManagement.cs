// Stand-in for Unity 5 (engine): namespace UnityEngine.SceneManagement. Seven scripts import it but
// call nothing in it (their "SceneManager" is the project's own class); Scene only gives the
// namespace a member.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_strName;

		public string name
		{
			get { return m_strName; }
		}
	}
}
