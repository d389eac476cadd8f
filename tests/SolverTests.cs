/*
 * Checks exact Rational arithmetic, then builds small lists of pivots, pans and balloons and
 * checks that the matrix checker and both solution finder searches agree on whether they balance
 * and on the optimum. Variables come in id pairs, X then Y.
 */
using System.Collections.Generic;
using Mathematics.RationalNumbers;
using WBForcesToMatrix;
using WBSolutionChecker;
using WBSolutionFinder;
using Xunit;

public class SolverTests
{
	static Rational R(int n, int d) { return new Rational(n, d); }

	static WBVar V(int id, int min = 0, int max = 0, int coeff = 1, int opp = -1)
	{
		return new WBVar { Coeff = coeff, Id = id, Min = min, Max = max, OppId = opp };
	}

	/// <summary>
	/// A force object takes ids id and id + 1, with only its Y bounded by min and max, so Obj(4, 5,
	/// 5, 50) gives the balloon's Y the id 6.
	/// </summary>
	static WBForce Obj(int px, int id, int min, int max)
	{
		return new WBForce { ForceObject = true, PX = px, X = V(id), Y = V(id + 1, min, max) };
	}

	// As GetForcesList lays them: global pivot at (0, 0), pan (0 to 99, down) at (1, 0), balloon
	// (5 to 50, up) at (balloonX, 0). Linked: pan and balloon at (3, 0) and (4, 0) hang from a
	// local pivot at (2, 0), balanced by a pan at (-1, 0); the reaction points down.
	static List<List<WBForce>> Forces(int balloonX, bool linked = false)
	{
		var global = new WBForce { IsGlobal = true, X = V(1), Y = V(2) };
		if (!linked)
			return new List<List<WBForce>> { new List<WBForce> { global, Obj(1, 3, 0, -99), Obj(balloonX, 5, 5, 50) } };
		// The second list's local pivot reuses ids 7 and 8 of the first list's pivot through
		// OppId, with coefficient -1.
		return new List<List<WBForce>> {
			new List<WBForce> { global, new WBForce { PX = 2, X = V(7), Y = V(8) }, Obj(-1, 9, 0, -99) },
			new List<WBForce> { new WBForce { PX = 2, X = V(0, 0, 0, -1, 7), Y = V(0, 0, 0, -1, 8) }, Obj(3, 3, 0, -99), Obj(4, 5, 5, 50) } };
	}

	[Fact]
	public void RationalReducesAndRoundsNegativesAndSteps()
	{
		Assert.True(R(2, -4) == R(-1, 2) && R(2, -4).GetHashCode() == R(-1, 2).GetHashCode());
		Assert.True(default(Rational) == 0 && R(1, 3) + R(1, 6) == R(1, 2) && R(-1, 3) < R(-1, 4));
		// BigIntegerPart truncates toward zero, -3.5 to -3, while Floor goes down to -4.
		Assert.Equal(-3, (int)R(-7, 2).BigIntegerPart);
		Assert.True(R(-7, 2).FractionalPart == R(-1, 2) && Rational.Floor(R(-7, 2)) == -4);
		// Ceiling rounds up to a multiple of the step: 0.7 to 0.75, and -0.7 to -0.5.
		Assert.True(Rational.Ceiling(R(7, 10), R(1, 4)) == R(3, 4) && Rational.Ceiling(R(-7, 10), R(1, 4)) == R(-1, 2));
		Assert.Equal(new Rational[] { 0, R(1, 4), R(1, 2), R(3, 4), 1 }, RationalCollectionHelpers.Range(R(1, 4)));
	}

	[Theory]
	[InlineData(2, SolutionCheckerStatus.SOLUTION)]
	[InlineData(-2, SolutionCheckerStatus.NO_SOLUTION)]
	public void CheckerTellsWhetherTheMatrixHasASolution(int balloonX, SolutionCheckerStatus expected)
	{
		// With the pan at 1 and the balloon at 2, the pan balances by holding twice the lift; with
		// the balloon at -2, both turn the beam the same way.
		var converter = new ForcesToMatrixConverter();
		converter.GetMatrixFromForces(Forces(balloonX));
		Assert.Equal(expected, new SolutionCheckerAlgorithm { Matrix = converter.Matrix }.CheckIfSolutionExists());
	}

	// Minimising gives minus the least total: 5 + 10 + 10.
	[Theory]
	[InlineData(false, -25)]
	[InlineData(true, 245)]
	public void FinderReachesTheSameOptimumWithAndWithoutCasesThroughALocalPivot(bool max, int expected)
	{
		// Maximising, the balloon stops at 49, because its pan needs twice its lift and is capped
		// at 99: 49 + 98 + 98 = 245.
		var withCases = new SolutionFinder { Max = max };
		var withoutCases = new SolutionFinder { Max = max };
		Assert.True(withCases.FindBestSolutionWithReducedCases(Forces(2, true)));
		Assert.True(withoutCases.FindBestSolutionWithoutCases(Forces(2, true)));
		Assert.Equal(new[] { expected, expected }, new[] { withCases.ZOptimal, withoutCases.ZOptimal });
		// Results is read by variable id, and 6 is the balloon's Y.
		Assert.True(withCases.GoodSolution.Results[6] == (max ? 49 : 5));
	}

	[Fact]
	public void FinderFindsNoSolutionWhenNothingBalances()
	{
		Assert.False(new SolutionFinder().FindBestSolutionWithReducedCases(Forces(-2)));
		Assert.False(new SolutionFinder { Max = true }.FindBestSolutionWithoutCases(Forces(-2)));
	}
}
