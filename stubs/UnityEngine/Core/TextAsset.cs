// Stand-in for Unity 5 (engine): UnityEngine.TextAsset, called members only. Resources.Load reads
// one from a .txt, .json or .bytes file under the Resources folder.
using System;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_bytes = new byte[0];

		public TextAsset()
		{
		}

		internal TextAsset(string strName, byte[] bytes)
		{
			m_strName = strName;
			m_bytes = bytes ?? new byte[0];
		}

		public string text
		{
			get
			{
				// A UTF-8 byte order mark is not part of the text.
				if (m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF)
					return Encoding.UTF8.GetString(m_bytes, 3, m_bytes.Length - 3);
				return Encoding.UTF8.GetString(m_bytes);
			}
		}

		public byte[] bytes
		{
			get { return m_bytes; }
		}

		public override string ToString()
		{
			return text;
		}
	}
}
