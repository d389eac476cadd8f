using System;
using Mathematics.RationalNumbers;

namespace CaseSuppressor
{
	/// <summary>
	/// Lets every intermediary (reaction) variable take either sign in one matrix, so one solve
	/// replaces the sign cases: each such column gets a negated copy just before the right-hand
	/// side. No earlier column moves, so basis indices and the matching list stay right.
	/// </summary>
	public class CaseSuppressorClass
	{
		public int NumberOfVariables { get; set; }
		public int NumberOfIntermediaryVariables { get; set; }

		// The rows are replaced inside the given array, so the caller goes on with the same matrix.
		public void DeleteCasesFromMatrix(Rational[][] matrix)
		{
			for (int column = NumberOfVariables + 1; column <= NumberOfVariables + NumberOfIntermediaryVariables; column++)
			{
				for (int i = 0; i < matrix.Length; i++)
				{
					var row = new Rational[matrix[i].Length + 1];
					Array.Copy(matrix[i], row, matrix[i].Length - 1);
					row[row.Length - 2] = -matrix[i][column];
					row[row.Length - 1] = matrix[i][matrix[i].Length - 1];
					matrix[i] = row;
				}
			}
		}
	}
}
