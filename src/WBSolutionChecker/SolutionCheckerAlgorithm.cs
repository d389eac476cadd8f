using Mathematics.RationalNumbers;
using PLNELibrary;

namespace WBSolutionChecker
{
	/// <summary>
	/// Tells whether a matrix built by ForcesToMatrixConverter has a solution.
	/// </summary>
	public class SolutionCheckerAlgorithm
	{
		public Rational[][] Matrix { get; set; }

		// The simplex returns null when the matrix has no solution; it may change Matrix's rows.
		public SolutionCheckerStatus CheckIfSolutionExists()
		{
			return new Solver().SimplexCheckAndSolve(Matrix, 0) == null ? SolutionCheckerStatus.NO_SOLUTION : SolutionCheckerStatus.SOLUTION;
		}
	}
}
