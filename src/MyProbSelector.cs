/*
 * Picks an index from a table of weights by comparing one random draw with a running sum of the
 * weights. It returns the first index whose cumulative weight exceeds the draw, or -1 when no
 * index qualifies. The Selector overloads take percentage tables and return -1 unless the entries
 * add to exactly 100 (JSON and int) or at least 100 (float). The relative variants first divide
 * every entry by the number of nonzero entries. Draws come from Well512 or UnityEngine.Random,
 * depending on the method.
 */
using System;
using UnityEngine;

using SimpleJSON;



public class MyProbSelector : Singleton<MyProbSelector>
{


    /// <summary>
    /// Entries are read with AsInt. For [20, 30, 50] and a draw of 45, the running sums are 20 and
    /// then 50, so index 1 is returned.
    /// </summary>
    public int Selector(JSONArray pers)
    {
        int retval = -1;
        int sum = 0;

        uint maxex100 = 0;

        //100의 확율 expen 100의 백분률에서 확율 확장 
        for (int i = 0; i < pers.Count; i++)
        {
            maxex100 += (uint)pers[i].AsInt;
        }

        //100으로 만들었는지 확인
        if (maxex100 != 100)
            return retval;

        // Reached only when the entries total exactly 100; any other total has already returned
        // -1.
        uint weight = Well512.Next(100);
        for (int i = 0; i < pers.Count; i++)
        {
            sum += pers[i].AsInt;
            if (weight < sum)
            {
                retval = i;
                break;
            }
        }

        return retval;
    }


    /// <summary>
    /// Uses the same walk as the JSON overload, over a plain int array.
    /// </summary>
    public int Selector(int[] pers)
    {
        int retval = -1;
        int sum = 0;

        uint maxex100 = 0;

        //100의 확율 expen 100의 백분률에서 확율 확장 
        for (int i = 0; i < pers.Length; i++)
        {
            maxex100 += (uint)pers[i];
        }

        //100으로 만들었는지 확인
        if (maxex100 != 100)
            return retval;

        uint weight = Well512.Next(100);
        for (int i = 0; i < pers.Length; i++)
        {
            sum += pers[i];
            if (weight < sum)
            {
                retval = i;
                break;
            }
        }

        return retval;
    }


    /// <summary>
    /// Accepts totals of 100 or more, but the draw stays between 0 and 100. For [60, 60], index 0
    /// takes draws below 60 and index 1 the rest, a 60 to 40 split.
    /// </summary>
    public int Selector(float[] pers)
    {
        int retval = -1;
        float sum = 0;

        float maxex100 = 0;

        //100의 확율 expen 100의 백분률에서 확율 확장 
        for (int i = 0; i < pers.Length; i++)
        {
            maxex100 += pers[i];
        }

        //100으로 만들었는지 확인
        if (maxex100 < 100)
            return retval;

        float weight = UnityEngine.Random.Range(0f, 100f);
        for (int i = 0; i < pers.Length; i++)
        {
            sum += pers[i];
            if (weight < sum)
            {
                retval = i;
                break;
            }
        }

        return retval;
    }




    /// <summary>
    /// Each entry is divided by the count of nonzero entries using integer division, so small
    /// entries can drop to 0 and never be picked. [5, 10, 0] gives [2, 5, 0] with a total of 7,
    /// while [1, 9] gives [0, 4], so index 1 is always returned.
    /// </summary>
    public int SelectorRelative_Unity(int[] data)
    {
        int retval = -1;
        int sum = 0;

        int[] weights;

        int maxex100 = 0;
        int acceptIndex = 0;

        //100의 확율 expen 100의 백분률에서 확율 확장 
        foreach (var item in data)
        if (item != 0)
            acceptIndex++;


        weights = new int[data.Length];

        for (int i = 0; i < weights.Length; i++)
        {
            if (acceptIndex != 0)
            {
                weights[i] = data[i] / acceptIndex;
            }
            else
            {
                weights[i] = data[i];
            }
            maxex100 += weights[i];
        }



            int weight = 0;
            // Unity's int Range excludes its upper bound, so the draw runs from 0 to maxex100 - 1.
            weight = UnityEngine.Random.Range(0, maxex100);
            for (int i = 0; i < weights.Length; i++)
            {
                sum += weights[i];
                if (weight < sum)
                {
                    retval = i;
                    break;
                }
            }


        return retval;
    }


    /// <summary>
    /// Uses the same integer scaling as SelectorRelative_Unity, but the scaled total is passed to
    /// Well512.Next for the draw.
    /// </summary>
    public int SelectorRelative(int[] data)
    {
        int retval = -1;
        uint maxex100 = 0;

        int[] weights;

        int acceptIndex = 0;

        //100의 확율 expen 100의 백분률에서 확율 확장 
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] != 0)
                acceptIndex++;
        }

        weights = new int[data.Length];
        for (int i = 0; i < weights.Length; i++)
        {
            if (acceptIndex != 0)
            {
                weights[i] = data[i] / acceptIndex;
            }
            else
            {
                weights[i] = data[i];
            }

            maxex100 += (uint)weights[i];
        }


        int sum = 0;
        uint weight = 0;

        weight = Well512.Next(maxex100);
       

        for (int i = 0; i < weights.Length; i++)
        {
            sum += weights[i];
            if (weight < sum)
            {
                retval = i;
                break;
            }
        }

        return retval;
    }

    /// <summary>
    /// Float division keeps fractional weights: [5, 10, 0] becomes [2.5, 5, 0] with a total of 7.5,
    /// and Well512.Next receives 7 after the cast to uint.
    /// </summary>
    public int SelectorRelative_ex(int[] data)
    {
        int retval = -1;
        float maxex100 = 0;

        float[] weights;

        float acceptIndex = 0;

        //100의 확율 expen 100의 백분률에서 확율 확장 
        foreach (var item in data)
        {
            if (item != 0)
                acceptIndex++;
        }

        weights = new float[data.Length];
        for (int i = 0; i < weights.Length; i++)
        {
            if (acceptIndex != 0)
            {
                weights[i] = data[i] / acceptIndex;
            }
            else
            {
                weights[i] = data[i];
            }

            maxex100 += weights[i];
        }

        //100으로 만들었는지 확인

        if (maxex100 > 0)
        {
            float sum = 0;
            uint weight = Well512.Next((uint)maxex100);

            for (int i = 0; i < weights.Length; i++)
            {
                sum += weights[i];
                if (weight < sum)
                {
                    retval = i;
                    break;
                }
            }

        }
        else
        {
            // When every weight is zero or the array is empty, no draw is made and index 0 is
            // returned instead of -1.
            retval = 0;
        }



        return retval;
    }


    public int SelectorRelative_Well1024(int[] data)
    {
        int retval = -1;
        uint maxex100 = 0;

        int[] weights;

        int acceptIndex = 0;

        //100의 확율 expen 100의 백분률에서 확율 확장 
        foreach (var item in data)
        {
            if (item != 0)
                acceptIndex++;
        }

        weights = new int[data.Length];
        for (int i = 0; i < weights.Length; i++)
        {
            if (acceptIndex != 0)
            {
                weights[i] = data[i] / acceptIndex;
            }
            else
            {
                weights[i] = data[i];
            }
            maxex100 += (uint)weights[i];
        }


        int sum = 0;
        double weight = 0d;

        for (int i = 0; i < weights.Length; i++)
        {
            sum += weights[i];

            if (weight < sum)
            {
                retval = i;
                break;
            }
        }

        return retval;
    }
}
