using UnityEngine;
using System.Collections.Generic;
using System;

public class MyMathTools
{
	/// <summary>
	/// Gets the random nums.[0-x)
	/// </summary>
	/// <returns>The random nums.</returns>
	/// <param name="min">最小値.</param>
	/// <param name="max">最大値.</param>	
	/// <param name="count">乱数個数.</param>
	/// ruturn  返回乱数 array . 
	public static int[] getRandomNums(int min,int max, int count){
		//每次获取到的count个随机不重复数组
		if (count < 1) {
			return null;
		}
		// Draws until count distinct values in [min, max) are found; needs max - min >= count or
		// the loop never ends.
		int[] nums = new int[count];
		int index = 0;
		while (true) {
			//获取到的随机一个数
		
			int randomNum=UnityEngine.Random.Range(min,max);
			// i reaches index only when randomNum matches no earlier pick, so only then is it
			// appended.
			for (int i=0; i< index+1; i++) {
				if(i==index){
					nums [index++] = randomNum;
					break;
				}
				if(nums[i]==randomNum){
					break;
				}
			}
			if (index == count) {
				break;
			} 
		}
		return nums;
	}
	/// <summary>
	/// Determines if is probalility true with the specified p.
	/// </summary>
	/// <returns><c>true</c> if is probalility true with the specified p; otherwise, <c>false</c>.</returns>
	/// <param name="p">0<p<1</param>
	public static bool isProbalilityTrue(float p){
		int nums = 100;
		float count = nums * p;
		// Whole-percent roll: p = 0.25 makes count 25, so rolls 0..24 pass.
		int probability = UnityEngine.Random.Range (0, nums);
		if (probability < count) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gets the random list.
	/// </summary>
	/// <returns>The random list.</returns>
	/// <param name="count">列数</param>
	/// <param name="list">原始數據list</param>
	public static List<int> getRandomList(int count,List<int> list){
		List<int> ret = new List<int>();
		for (int i=0; i<count; i++) {
			// Picked values are removed from the caller's list; count must not exceed list.Count.
			int pickIndex = UnityEngine.Random.Range(0,list.Count);
			ret.Add(list[pickIndex]);
			list.Remove(list[pickIndex]);
		}	
		return ret;
	}

	public static string TrimExtension(string fileName)
	{
		if (!fileName.Contains(".")) {
			return fileName;
		}
		string ret = fileName.Substring(0, fileName.LastIndexOf("."));
		return ret;
	}

	public static Vector3 GetIntersectionOfRayAndPlane(Ray ray, Plane plane) {
		float rayDistance;
		plane.Raycast(ray, out rayDistance);
		return ray.GetPoint(rayDistance);
	}

	/// <summary>
	/// 根據概率列表 -- 返回隨機數 - index；
	/// </summary>
	/// <returns>The index in array.</returns>
	/// <param name="probability">probality must be positive.</param>
	public static int RandomIndexInArray(int[] probability){
		if (probability == null || probability.Length <= 0) {
			return -1;
		}
		if (probability.Length == 1) {
			return 0;
		}
		int sum = 0;
		foreach (var item in probability) 
		{
			sum += item;
		}
		// Roll in [1, sum] against running totals: {2,3,5} gives 1-2 -> 0, 3-5 -> 1, 6-10 -> 2.
		int randomNum = UnityEngine.Random.Range (1, sum + 1);
		int temp = probability [0];
		for (int i = 0; i < probability.Length; i++) {
			if (randomNum <= temp) {
				return i;
			}
			temp += probability [i + 1];
		}
		return -1;
	}

	public static float GetDistanceSquareBetween(Vector3 p1,Vector3 p2){
		float ret = (p1.x - p2.x) * (p1.x - p2.x) + (p1.y - p2.y) * (p1.y-p2.y) + (p1.z-p2.z)*(p1.z-p2.z);
		return ret;
	}
	/// <summary>
	/// Gets the time of the frames. 根據30 f為標準
	/// </summary>
	/// <returns>The frame time.</returns>
	/// <param name="frames">Frames.</param>
	public static float GetTimeByFrame(int frames,int targetFPS = 30){
		// 45 frames at 30 fps give 1.5 seconds.
		float ret = 1.0f / targetFPS * frames;
		return ret;
	}

	public static int GetFrameByTime(float time,int targetFPS = 30){
		// Rounds down: 0.99 s at 30 fps is 29.7, so 29 frames.
		int ret = Mathf.FloorToInt(time * targetFPS);
		return ret;
	}
/// <summary>
/// 獨對值不小於
/// </summary>
/// <returns>The value.</returns>
/// <param name="lastValue">Last value.</param>
/// <param name="currentValue">Current value.</param>
/// <param name="maxValue">Max value.</param>
	public static int ProtectValue(int lastValue,int currentValue,int maxValue){
		// Forces current above last, e.g. last 3, current 2 gives 4, unless last + 1 reaches
		// maxValue.
		if (currentValue <= lastValue && lastValue + 1 < maxValue) {
			currentValue = lastValue + 1;
		}
		return currentValue;
	}  
}
