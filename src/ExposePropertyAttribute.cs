using System;

/// <summary>
/// 인스펙터에 프로퍼티를 노출하라는 표시. Marks a localize-data property for the editor; it carries
/// no data.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}
