using System.Text;
using UnityEngine;

/// <summary>
/// 내부 로그: keeps the messages the game logs (Application.logMessageReceived) for the log test
/// screen, newest last.
/// </summary>
public class LogManager
{
	private static LogManager _instance;
	public static LogManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = new LogManager();
			return _instance;
		}
	}

	private StringBuilder m_sbLog = new StringBuilder();

	private LogManager()
	{
		Application.logMessageReceived += OnLog;
	}

	private void OnLog(string condition, string stackTrace, LogType type)
	{
		m_sbLog.Append('[').Append(type.ToString()).Append("] ").Append(condition).Append('\n');
	}

	public void DeleteAllInternalLog()
	{
		m_sbLog.Length = 0;
	}

	// 로그가 없으면 null
	public string GetInternalLogList()
	{
		return m_sbLog.Length == 0 ? null : m_sbLog.ToString();
	}
}
