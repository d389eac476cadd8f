/*
 * Helpers for lists and sequences of Rational values: a stepped list between two bounds, an
 * in-order equality check of two lists, and snapping a value to a given set. Round picks between
 * Floor and Ceiling, which give null when no candidate lies on their side.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mathematics.RationalNumbers
{
	public static class RationalCollectionHelpers
	{
		#region Ranges
		public static List<Rational> Range(Rational q, Rational lowerbound, Rational upperBound)
		{
			// The first value is the lower bound snapped to a multiple of q. It is added only when
			// it is below upperBound.
			Rational cmin = Rational.Ceiling(lowerbound, q); //minimum of increment within the bounds
			Rational cindex = cmin; //index for increment
			List<Rational> res = new List<Rational>();
			while (cindex < upperBound)
			{
				res.Add(cindex);
				cindex += q;
			}
			// The upper bound is added once after the loop, so the list always ends with it, even
			// when it is off the step grid. The loop stops below it, so it is not added twice.
			res.Add(upperBound);
			return res;
		}
		//0 to 1 rational numbers
		public static List<Rational> Range(Rational q)
		{
			return Range(q, 0, 1);
		}
		#endregion

		#region Comparison
		public static bool Compare(List<Rational> list1, List<Rational> list2)
		{
			if (list1.Count != list2.Count)
				return false;
			for (int i = 0; i < list1.Count; i++)
			{
				if (list1[i] != list2[i])
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Rounding Up and Down

		public static Rational? Floor(Rational value, IEnumerable<Rational> rationals)
		{
			try
			{
				// Min throws on an empty sequence, which the catch turns into null. Example: value
				// 5/4 with {0, 1, 3/2} keeps 0 and 1, the gaps are 5/4 and 1/4, and the result is
				// 1.
				return value - rationals.Where(r => value >= r).Select(r => value - r).Min();
			}
			catch
			{
				return null;
			}
		}

		public static Rational? Ceiling(Rational value, IEnumerable<Rational> rationals)
		{
			try
			{
				return value + rationals.Where(r => r >= value).Select(r => r - value).Min();
			}
			catch
			{
				return null;
			}
		}

		public static Rational Round(Rational value, IEnumerable<Rational> rationals)
		{
			Rational? floor = Floor(value, rationals);
			Rational? ceiling = Ceiling(value, rationals);
			if (!floor.HasValue)
				return ceiling.Value;
			if (!ceiling.HasValue)
				return floor.Value;

			Rational a = floor.Value;
			Rational b = ceiling.Value;

			// On a tie the lower neighbour wins.
			return value - a <= b - value ? a : b;
		}
		#endregion
	}
}
