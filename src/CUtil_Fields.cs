using UnityEngine;

using System;

[Serializable]
public class Arrangement<T>
{
    /// <summary>
    /// 배열입니다
    /// </summary>
    [SerializeField]
    private T[] elements = null;

    /// <summary>
    /// 범위를 벗어나지 않게 가져와 반환
    /// </summary>
    public T this[int i]
    {
        get
        {
            // Out-of-range reads return default(T), which is null for object types, and
            // out-of-range writes are dropped. No index exception from the array reaches the
            // caller, and the array keeps its serialized size.
            if(CRule.OutOfRange(i, elements))
            {
                return default(T);
            }

            return elements[i];
        }

        set
        {
            if(CRule.OutOfRange(i, elements))
            {
                return;
            }

            elements[i] = value;
        }
    }

    public int Length
    {
        get
        {
            return elements.Length;
        }
    }
}

/// <summary>
/// 게임오브젝트의 배열
/// </summary>
[Serializable]
public class GameObjectArrangement : Arrangement<UnityEngine.GameObject>
{

}

/// <summary>
/// UILabel 배열
/// </summary>
[Serializable]
public class UILabelArrangement : Arrangement<UILabel>
{

}

/// <summary>
/// UILabelShadow 배열
/// </summary>
[Serializable]
public class UILabelShadowArrangement : Arrangement<UILabelShadow>
{

}
