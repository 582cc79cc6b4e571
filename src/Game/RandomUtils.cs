/*
 * Draws integers from one shared generator seeded with the tick count; the upper bound is
 * excluded.
 */
using UnityEngine;

namespace Game
{
	public class RandomUtils
	{
		static System.Random r = new System.Random(System.Environment.TickCount);
		public static int RandomRange(int from, int to)
		{
			return r.Next(from, to);
		}
	}
}
