/*
 * Exact fraction arithmetic on BigInteger. Every operator and conversion builds its result through
 * the constructor, which divides out the gcd and moves the sign onto the numerator, so each result
 * comes out reduced. Comparisons cross-multiply, and formatting goes through double.
 */
using System;
using System.Numerics;

namespace Mathematics.RationalNumbers
{
	/// <summary>
	/// Exact fraction, always kept reduced with a positive denominator, so equal values have equal
	/// fields. The denominator is stored less one, so the default value is 0/1.
	/// </summary>
	public struct Rational : IComparable<Rational>, IFormattable
	{
		private readonly BigInteger num, denLessOne;

		public Rational(BigInteger numerator, BigInteger denominator)
		{
			// Multiplying by the denominator's sign makes the divisor carry it: 6/-4 gives gcd 2
			// times -1, so -3/2. A zero denominator makes the divisor zero and the divisions
			// throw, and dividing by a zero Rational ends up here.
			var gcd = BigInteger.GreatestCommonDivisor(numerator, denominator) * denominator.Sign;
			num = numerator / gcd;
			denLessOne = denominator / gcd - 1;
		}

		private BigInteger Den { get { return denLessOne + 1; } }

		// Toward zero: -7/2 gives -3, and FractionalPart is then -1/2.
		public BigInteger BigIntegerPart { get { return BigInteger.Divide(num, Den); } }
		public Rational FractionalPart { get { return this - BigIntegerPart; } }

		// Toward minus infinity: -7/2 gives -4.
		public static Rational Floor(Rational value)
		{
			// BigIntegerPart already truncates toward zero, so only a negative value that is not
			// whole needs one subtracted; -4/1 has Den 1 and stays -4.
			return value.BigIntegerPart - (value.num.Sign < 0 && value.Den > 1 ? 1 : 0);
		}

		// The smallest multiple of step that is at least value, for a positive step.
		public static Rational Ceiling(Rational value, Rational step)
		{
			// Rounds value/step up by negating around Floor: 7/3 with step 1/2 gives 14/3,
			// floor(-14/3) is -5, and 5 * 1/2 = 5/2.
			return -Floor(-value / step) * step;
		}

		public static implicit operator Rational(int value) { return new Rational(value, 1); }
		public static implicit operator Rational(BigInteger value) { return new Rational(value, 1); }
		public static explicit operator int(Rational value) { return (int)value.BigIntegerPart; }

		public static Rational operator -(Rational a) { return new Rational(-a.num, a.Den); }
		public static Rational operator +(Rational a, Rational b) { return new Rational(a.num * b.Den + b.num * a.Den, a.Den * b.Den); }
		public static Rational operator -(Rational a, Rational b) { return a + -b; }
		public static Rational operator *(Rational a, Rational b) { return new Rational(a.num * b.num, a.Den * b.Den); }
		public static Rational operator /(Rational a, Rational b) { return new Rational(a.num * b.Den, a.Den * b.num); }

		/// <summary>
		/// Cross-multiplying keeps the order only because both denominators are positive.
		/// </summary>
		public int CompareTo(Rational other) { return (num * other.Den).CompareTo(other.num * Den); }
		public static bool operator ==(Rational a, Rational b) { return a.CompareTo(b) == 0; }
		public static bool operator !=(Rational a, Rational b) { return a.CompareTo(b) != 0; }
		public static bool operator <(Rational a, Rational b) { return a.CompareTo(b) < 0; }
		public static bool operator <=(Rational a, Rational b) { return a.CompareTo(b) <= 0; }
		public static bool operator >(Rational a, Rational b) { return a.CompareTo(b) > 0; }
		public static bool operator >=(Rational a, Rational b) { return a.CompareTo(b) >= 0; }

		public override bool Equals(object obj) { return obj is Rational && this == (Rational)obj; }
		public override int GetHashCode() { return num.GetHashCode() ^ denLessOne.GetHashCode(); }

		public string ToString(string format, IFormatProvider formatProvider)
		{
			return ((double)num / (double)Den).ToString(format, formatProvider);
		}
	}
}
