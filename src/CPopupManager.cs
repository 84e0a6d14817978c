using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 팝업 이벤트 콜백 메서드의 기본단위.
/// </summary>
public class CActionMethod
{
	/// <summary>
	/// Only one of the delegate fields is set by each constructor; the matching argument field is
	/// meaningful only with it.
	/// </summary>
	int _index;
	bool _boolean;
	emListRankingType _emRankType;
	CMethod.FunctionVoid _functionVoid;
	CMethod.FunctionBool _functionBool;
	CMethod.FunctionInt _functionInt;
	CMethod.FunctionRankType _functionRankType;
	CMethod.FunctionCoroutine _functionCoroutine;

	public CActionMethod(CMethod.FunctionVoid func)
	{
		InitFiled();
		_functionVoid = func;
		_functionInt = null;
	}

	public CActionMethod(CMethod.FunctionCoroutine func)
	{
		InitFiled();
		_functionCoroutine = func;
	}

	public CActionMethod(CMethod.FunctionInt func, int index)
	{
		InitFiled();
		_index = index;
		_functionInt = func;
	}

	public CActionMethod(CMethod.FunctionBool func, bool arg)
	{
		InitFiled();
		_boolean = arg;
		_functionBool = func;
	}

	public CActionMethod(CMethod.FunctionRankType func, emListRankingType arg)
	{
		InitFiled();
		_emRankType = arg;
		_functionRankType = func;
	}

	/// <summary>
	/// Clears every field so CallBackAction runs exactly the one delegate the constructor assigned.
	/// </summary>
	void InitFiled()
	{
		_index = -1;
		_boolean = false;
		_emRankType = emListRankingType.FRIEND;
		_functionVoid = null;
		_functionBool = null;
		_functionInt = null;
		_functionCoroutine = null;
		_functionRankType = null;
	}

	/// <summary>
	/// Each non-null delegate is called in turn; with the constructors as written only one is ever
	/// set, and an action built with a null delegate does nothing.
	/// </summary>
	public void CallBackAction()
	{
		if (_functionVoid != null)
		{
			_functionVoid();
		}

		if (_functionBool != null)
		{
			_functionBool(_boolean);
		}

		if (_functionInt != null)
		{
			_functionInt(_index);
		}

		if (_functionCoroutine != null)
		{
			// Coroutine popups are started on the shared StaticCoroutine object and return at
			// once, without waiting for the coroutine to finish.
			SingletonNotCreate<StaticCoroutine>.Instance.DoCoroutine(_functionCoroutine());
		}

		if (_functionRankType != null)
		{
			_functionRankType(_emRankType);
		}
	}
}


/// <summary>
///  팝업 매니저 컨트롤러(팝업 큐).
/// </summary>
public class CPopupController
{
	/// <summary>
	/// First in, first out: popups open in the order they were enqueued.
	/// </summary>
	Queue<CActionMethod> _callbackPopups = new Queue<CActionMethod>();

	public int Count
	{
		get { return _callbackPopups.Count; }
	}

	/// <summary>
	/// 팝업 시작.
	/// </summary>
	public bool StartPopup()
	{
		if (_callbackPopups.Count <= 0)
			return false;

		CActionMethod action = DequeuePopupForm();
		if (action != null)
		{
			action.CallBackAction();
			return true;
		}
		return false;
	}

	/// <summary>
	/// 팝업을 콜백 메서드 큐(void)에 넣음.
	/// </summary>
	public void EnqueuePopupCallback(CMethod.FunctionVoid func)
	{
		CActionMethod action = new CActionMethod(func);
		_callbackPopups.Enqueue(action);
	}

	/// <summary>
	/// 팝업을 콜백 메서드 큐(int)에 넣음.
	/// </summary>
	public void EnqueuePopupCallback(CMethod.FunctionInt func, int index)
	{
		CActionMethod action = new CActionMethod(func, index);
		_callbackPopups.Enqueue(action);
	}

	/// <summary>
	/// 팝업을 콜백 메서드 큐(bool)에 넣음.
	/// </summary>
	public void EnqueuePopupCallback(CMethod.FunctionBool func, bool arg)
	{
		CActionMethod action = new CActionMethod(func, arg);
		_callbackPopups.Enqueue(action);
	}

	/// <summary>
	/// 팝업을 콜백 메서드 큐(emListRankingType)에 넣음.
	/// </summary>
	public void EnqueuePopupCallback(CMethod.FunctionRankType func, emListRankingType arg)
	{
		CActionMethod action = new CActionMethod(func, arg);
		_callbackPopups.Enqueue(action);
	}

	/// <summary>
	/// 팝업을 코루틴 콜백 메서드 큐에 넣음.
	/// </summary>
	public void EnqueuePopupCallbackCoroutine(CMethod.FunctionCoroutine func)
	{
		CActionMethod action = new CActionMethod(func);
		_callbackPopups.Enqueue(action);
	}

	/// <summary>
	/// 큐 앞에 있는 팝업은 제거 하지 않고 소스 반환.
	/// </summary>
	public CActionMethod PeekPopupForm()
	{
		// Throws InvalidOperationException when the queue is empty, unlike StartPopup.
		return _callbackPopups.Peek();
	}

	/// <summary>
	/// 큐 앞에 있는 팝업은 제거 하고 소스 반환.
	/// </summary>
	public CActionMethod DequeuePopupForm()
	{
		// Throws InvalidOperationException when the queue is empty; check Count first.
		return _callbackPopups.Dequeue();
	}

	/// <summary>
	/// 큐 초기화.
	/// </summary>
	public void ClearPopupForm()
	{
		_callbackPopups.Clear();
	}
}

/// <summary>
/// 팝업 매니저.
/// </summary>
public class CPopupManager
{
	/// <summary>
	/// One shared queue for the whole game, separate from the start-up queue in CStartPopupManager.
	/// </summary>
	public static CPopupController popupController = new CPopupController();

	/// <summary>
	/// 팝업 시작.
	/// </summary>
	public static bool StartPopup()
	{
		return popupController.StartPopup();
	}

	/// <summary>
	/// 팝업을 콜백 메서드 큐(void)에 넣음.
	/// </summary>
	public static void EnqueuePopupCallback(CMethod.FunctionVoid func)
	{
		popupController.EnqueuePopupCallback(func);
	}

	/// <summary>
	/// 팝업을 콜백 메서드 큐(int)에 넣음.
	/// </summary>
	public static void EnqueuePopupCallback(CMethod.FunctionInt func, int index)
	{
		popupController.EnqueuePopupCallback(func, index);
	}

	/// <summary>
	/// 팝업을 콜백 메서드 큐(emListRankingType)에 넣음.
	/// </summary>
	public static void EnqueuePopupCallback(CMethod.FunctionRankType func, emListRankingType index)
	{
		popupController.EnqueuePopupCallback(func, index);
	}

	/// <summary>
	/// 팝업을 콜백 메서드 큐(bool)에 넣음.
	/// </summary>
	public static void EnqueuePopupCallback(CMethod.FunctionBool func, bool index)
	{
		popupController.EnqueuePopupCallback(func, index);
	}

	/// <summary>
	/// 팝업을 코루틴 콜백 메서드 큐에 넣음.
	/// </summary>
	public static void EnqueuePopupCallbackCoroutine(CMethod.FunctionCoroutine func)
	{
		popupController.EnqueuePopupCallbackCoroutine(func);
	}

	/// <summary>
	/// 큐 앞에 있는 팝업은 제거 하지 않고 소스 반환.
	/// </summary>
	public static CActionMethod PeekPopupForm()
	{
		return popupController.PeekPopupForm();
	}

	/// <summary>
	/// 큐 앞에 있는 팝업은 제거 하고 소스 반환.
	/// </summary>
	public static CActionMethod DequeuePopupForm()
	{
		return popupController.DequeuePopupForm();
	}

	/// <summary>
	/// 큐 초기화.
	/// </summary>
	public static void ClearPopupForm()
	{
		popupController.ClearPopupForm();
	}
}
