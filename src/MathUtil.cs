/*
 * Random-number helpers built on UnityEngine.Random: a float picker truncated to one decimal, an
 * int picker, a picker of distinct ints and a percentage test.
 */
using UnityEngine;

public class MathUtil
{

    /// <summary>
    /// 获取某个浮点数范围内随机数
    /// </summary>
    /// <param name="min">最小值</param>
    /// <param name="max">最大值</param>
    public static float getRandomNum(float min, float max)
    {
        float num = Random.Range(min, max);
        // Values are cut toward zero to one decimal, for example 2.37 becomes 2.3 and -2.37
        // becomes -2.3; zero is returned unchanged.
        if (num > 0)
        {
            if (num.ToString().Length >= 3)
            {
                num = Mathf.FloorToInt(num * 10) / 10f;
            }
        }
        else if (num < 0)
        {
            if ((-num).ToString().Length >= 3)
            {
                num = (-1) * (Mathf.FloorToInt(-num * 10) / 10f);
            }
        }
        return num;
    }

    /// <summary>
    /// 获取某个整数范围内随机数
    /// </summary>
    /// <param name="min">最小值</param>
    /// <param name="max">最大值</param>
    public static int getRandomNum(int min, int max)
    {
        // The upper bound is exclusive for ints, so (1, 4) returns 1, 2 or 3.
        int num = Random.Range(min, max);

        return num;
    }

    /// <summary>
    /// 从一个范围内随机数数据中不重复的获取几个
    /// </summary>
    /// <param name="min">最小值</param>
    /// <param name="max">最大值</param>
    /// <param name="count">要得到的数量</param>
    /// <returns>集合</returns>
    public static int[] getRandomNums(int min, int max, int count)
    {
        // 健壮性判断，成功时返回集合，失败时返回null
        if (count < 1) { return null; }
        // The range holds max - min values because max is excluded, so asking for more distinct
        // numbers than that returns null.
        if ((max - min) < count) { return null; }

        // 开始随机不重复数
        int[] nums = new int[count];
        int index = 0;
        while (index < count)
        {
            // 随机数
            int randomNum = Random.Range(min, max);
            // Compares the candidate with the numbers stored so far; a match drops it and draws
            // again, otherwise it is stored at index. With min 0, max 5, count 3 the loop runs
            // until three different values from 0 to 4 have been drawn.
            for (int i = 0; i < index + 1; i++)
            {
                if (i == index)
                {
                    nums[index++] = randomNum;
                    break;
                }
                else
                {
                    if (nums[i] == randomNum) { break; }
                }
            }
        }
        return nums;
    }


    /// <summary>
    /// 概率  p
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public static bool isProbalityTrue(float p)
    {
        int totalProbaity = 100;
        float numInt = p * totalProbaity;
        // num is an integer from 0 to 99, so p = 0.5 is true for the 50 values below 50; p <= 0 is
        // never true and p >= 1 is always true.
        int num = Random.Range(0, totalProbaity);
        return (num < numInt);//简单的几何概型
    }
}
