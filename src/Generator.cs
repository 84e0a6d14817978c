/*
 * Hands out each integer from minValue to maxValue in random order without repeats, then -1 once
 * all are used, until Clear resets the list.
 */
using System;
using System.Collections.Generic;

class Generator
{
	private			int				minValue;
	private			int				maxValue;

	private			List<int>		numberList					= new List<int>();

	public			Generator(int minValue, int maxValue)
	{
		this.minValue				= minValue;
		this.maxValue				= maxValue;
	}

	public			int				Generate()
	{
		while (this.numberList.Count < this.maxValue - this.minValue + 1)
		{
			// The int overload of Range excludes its upper bound, so maxValue + 1 lets maxValue
			// itself be drawn.
			int number				= UnityEngine.Random.Range(minValue, maxValue + 1);
			if (this.numberList.FindAll(x => x == number).Count != 0)
			{
				continue;
			}
			else
			{
				this.numberList.Add(number);
				return number;
			}
		}
		
		return -1;
	}

	public			void			Clear()
	{
		this.numberList.Clear();
	}
}
