/*
 * Solves linear programs held as simplex tableaux of Rational values, and searches for integer
 * solutions either by branch and bound or by repeated Gomory cuts. In each row, column 0 holds the
 * column index of that row's basic variable, the middle columns hold the coefficients and the last
 * column holds the right-hand side; the last row is the objective row, marked -1 in column 0.
 * SimplexCheckAndSolve runs a two-phase simplex through SimplexFunc. Both integer searches call it
 * on every tableau they build, adding one constraint row per step. They keep the best integer
 * value in ZOptimal, Results and Status, and Results is keyed through MatchingList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mathematics.RationalNumbers;
using System.Numerics;
namespace PLNELibrary
{
	public class Solver
	{
		/// <summary>
		/// Starts UNSOLVED; CheckAndSaveResult sets SOLVED, and a failed relaxation sets NONE.
		/// </summary>
		private SolverStatus status;

		private Dictionary<int, Rational> results;
		private List<int> wrongLines;
		private Dictionary<int, int> matchingList;

		public Solver()
		{
			this.results = new Dictionary<int, Rational>();
			this.status = SolverStatus.UNSOLVED;
			// int.MinValue means the first integer solution always beats it, so the bound tests
			// prune nothing before one is found.
			this.ZOptimal = int.MinValue;
		}

		public Int32 ZOptimal { get; set; }
		/// <summary>
		/// Decides which of the two branches from CreateBranches gets the lower bound and which
		/// gets the upper bound.
		/// </summary>
		public bool IsMaximizing { get; set; }
		
		public SolverStatus Status{
			get{
				return status;
			}
		}

		public Dictionary<int, Rational> Results{
			get{
				return results;
			}
		}
		
		/// <summary>
		/// Must be set before any solution is saved, because SaveResult enumerates it.
		/// </summary>
		public Dictionary<int, int> MatchingList{
			get{
				return matchingList;
			}
			set{
				matchingList = value;
			}
		}
		
		/// <summary>
		/// Pivots on a copy of matrix, so the caller's arrays keep their values, until the
		/// objective row has no negative coefficient. Returns the final tableau, or null when an
		/// entering column has no usable pivot row.
		/// </summary>
		private Rational[][] SimplexFunc(Rational[][] matrix, int numberOfVariables){
			var size = new
			{
				lines = matrix.Count(),
				columns = matrix[0].Count()
			};
			
			var copy = new Rational[size.lines][];
			
			for(int i = 0; i < size.lines; i++){
				
				copy[i] = new Rational[size.columns];
				
				for(int j = 0; j < size.columns; j++){
					copy[i][j] = matrix[i][j];
				}
			}
			//solution calcul
			int loopCount = 0;			
			while (true){
				loopCount++;
				// The entering column is the most negative objective-row entry among columns 1 to
				// columns-2; for example, entries -3, -2, 0 pick column 1, and ties keep the first
				// column.
				int colBestSolution = -1;
				Rational divMin = 0;
				
				//chooses the negative column with the lowest value
				for (int j = 1; j < size.columns - 1; j++)
				{
					if (copy[size.lines -1][j] < divMin)
					{
						colBestSolution = j;
						divMin = copy[size.lines -1][j];
					}
				}
				
				//if no value in the column is negative, stops the solution search
				if (colBestSolution == -1)
					break;
				
				// Ratio test over rows not labelled -1, which excludes objective rows. It skips
				// rows with a negative coefficient and a nonnegative right-hand side, and the
				// smallest nonnegative ratio wins, with the first row kept on ties. For example,
				// 4/1 and 6/3 give 4 and 2, so the second row becomes the pivot row.
				int pivotLine = -1;
				Rational minDiv = 0;
				
				//for each line
				for (int i = 0; i < size.lines; i++)
				{
					//if is not Z line and a non value
					if (copy[i][colBestSolution] != 0 && copy[i][0] != -1)
					{
						if (copy[i][colBestSolution] < 0 && copy[i][size.columns - 1] >= 0)
							continue;
						
						Rational ratio = copy[i][size.columns - 1] / copy[i][colBestSolution];
						
						if (ratio < minDiv && ratio >= 0 || (pivotLine == -1 && ratio >= 0))
						{
							minDiv = ratio;
							pivotLine = i;
						}
					}
				}
				
				Rational pivot = 0;

				// No usable pivot row; callers treat null as "no solution".
				if (pivotLine == -1)
					return null;
				
				pivot = copy[pivotLine][colBestSolution];
				
				// Starts at column 1 so the basis label in column 0 is not divided.
				for (int j = 1; j < size.columns; j++)
				{
					copy[pivotLine][j] = copy[pivotLine][j] / pivot;
				}
				
				for (int i = 0; i < size.lines; i++)
				{
					if (i == pivotLine)
						continue;
					
					// Reading the multiplier before the row changes and subtracting it times the
					// normalised pivot row zeroes this column in every other row, the objective
					// row included.
					Rational multiplier = copy[i][colBestSolution];
					
					for (int j = 1; j < size.columns; j++)
					{
						copy[i][j] = copy[i][j] - (copy[pivotLine][j] * multiplier);
					}
				}
				
				// The entering column becomes this row's basic variable.
				copy[pivotLine][0] = colBestSolution;
			}
			
			return copy;
		}
		
		/// <summary>
		/// Two-phase simplex. Rows of matrix are sign-flipped in place before solving. The result
		/// has the same dimensions as matrix, or is null when no solution is found; a failed phase
		/// one also sets Status.
		/// </summary>
		public Rational[][] SimplexCheckAndSolve(Rational[][] matrix, int numberOfVariables){
			var size = new
			{
				lines = matrix.Count(),
				columns = matrix[0].Count()
			};
			
			wrongLines = new List<int>();
			
			//MAIS FORTEMENTE CONTRAINTE
			for (int i = 0; i < size.lines; i++)
			{
				// A constraint row whose basic coefficient and right-hand side have opposite signs
				// cannot start with its basic variable feasible. Such a row is recorded for phase
				// one and negated if its right-hand side is negative; for example, coefficient 1
				// with right-hand side -4 becomes -1 with 4 and stays recorded.
				if (matrix[i][0] != -1)
				{
					if (matrix[i][(int)matrix[i][0]] * matrix[i][size.columns - 1] < 0)
					{
						wrongLines.Add(i);
						if (matrix[i][size.columns - 1] < 0)
						{
							for (int j = 1; j < size.columns; j++)
							{
								matrix[i][j] *= -1;
							}
						}
					}
					else if (matrix[i][(int)matrix[i][0]] == -1)
					{
						// Here the product is at least zero with a coefficient of -1, so the
						// right-hand side is at most 0; negating gives a +1 basic coefficient and
						// a nonnegative right-hand side.
						for (int j = 1; j < size.columns; j++)
						{
							matrix[i][j] *= -1;
						}
					}
				}
			}
			
			//SIMPLEX
			if (wrongLines.Count() == 0)
			{
				// With no recorded rows, the starting basis is already feasible and phase one is
				// skipped.
				return SimplexFunc(matrix, numberOfVariables);
			}
			
			// The auxiliary tableau adds one artificial column per recorded row, placed before the
			// right-hand side, plus a phase-one objective row. The original objective row stays at
			// size.lines-1, where its -1 label keeps it out of ratio tests while pivots still
			// update it.
			var aux = new
			{
				lines = size.lines + 1,
				columns = size.columns + wrongLines.Count()
			};
			
			var resultMatrix = new Rational[aux.lines][];
			for (int i = 0; i < aux.lines; i++)
			{
				resultMatrix[i] = new Rational[aux.columns];
			}
			
			for(int i = 0; i < size.lines; i++){
				
				for(int j = 0; j < size.columns - 1; j++){
					resultMatrix[i][j] = matrix[i][j];
				}
				
				resultMatrix[i][aux.columns-1] = matrix[i][size.columns -1];
				
			}
			
			// Recorded row j gets artificial column size.columns-1+j, holding 1 in its own row and
			// 0 elsewhere, and becomes basic in it; the i==0 test just does the relabelling once
			// per j.
			for (int j = 0; j < wrongLines.Count(); j++)
			{
				for (int i = 0; i < aux.lines - 1; i++)
				{
					if (i == 0)
					{
						resultMatrix[wrongLines[j]][0] = size.columns + j - 1;
					}
					if (wrongLines[j] == i)
					{
						resultMatrix[i][size.columns + j - 1] = 1;
					}
					else
					{
						resultMatrix[i][size.columns + j - 1] = 0;
					}
				}
			}
			resultMatrix[aux.lines - 1][0] = -1;
			
			// Each column gets minus the sum of the recorded rows' entries, plus 1 where a
			// recorded row is basic, so the artificial columns read 0. With recorded right-hand
			// sides 4 and 3, the row's right-hand side is -7; driving it to 0 means every
			// artificial can be dropped.
			for (int j = 1; j < aux.columns; j++)
			{
				resultMatrix[aux.lines - 1][j] = 0;
				foreach (var actWrongLine in wrongLines)
				{
					resultMatrix[aux.lines - 1][j] -= resultMatrix[actWrongLine][j];
					if (resultMatrix[actWrongLine][0] == j)
						resultMatrix[aux.lines - 1][j] += 1;
				}
			}
			resultMatrix = SimplexFunc(resultMatrix, numberOfVariables);
			
			if (resultMatrix == null)
			{
				this.status = SolverStatus.NONE;
				return null;
			}
			
			// A zero phase-one value means the original constraints are feasible.
			if (0 == resultMatrix[aux.lines-1][aux.columns - 1])
			{
				// A row still basic in an artificial column is relabelled to a column holding -1
				// that is zero in every other row above the phase-one row. Its whole row from
				// column 1 is then negated.
				for (int i = 0; i < aux.lines - 1; i++)
				{
					if (resultMatrix[i][0] >= (size.columns - 1) && resultMatrix[i][0] < (aux.columns - 1))
					{
						for (int j = 1; j < aux.columns; j++)
						{
							if (resultMatrix[i][j] == -1)
							{
								bool zeroElsewhere = true;
								for (int k = 0; k < aux.lines - 1; k++)
								{
									if (k == i || 0 == resultMatrix[k][j])
										continue;
									
									zeroElsewhere = false;
								}
								if (zeroElsewhere)
								{
									resultMatrix[i][0] = j;
								}
							}
							resultMatrix[i][j] = resultMatrix[i][j] * -1;
						}
					}
				}
			}
			else
			{
				// Infeasible: Status becomes NONE unless an earlier search already reached SOLVED.
				this.status = (this.status == SolverStatus.SOLVED ? this.status : SolverStatus.NONE);
				return null;
			}
			
			// Drops the artificial columns and the phase-one row and moves the carried objective
			// row back to the last position, then runs phase two.
			var resultLossMatrix = new Rational[size.lines][];
			for (int i = 0; i < size.lines - 1; i++)
			{
				resultLossMatrix[i] = new Rational[size.columns];
				
				for (int j = 0; j < size.columns - 1; j++)
				{
					resultLossMatrix[i][j] = resultMatrix[i][j];
				}
				resultLossMatrix[i][size.columns - 1] = resultMatrix[i][aux.columns - 1];
			}

			resultLossMatrix[size.lines - 1] = new Rational[size.columns];
			for (int j = 0; j < size.columns - 1; j++)
			{
				resultLossMatrix[size.lines - 1][j] = resultMatrix[aux.lines - 2][j];
			}

			resultLossMatrix[size.lines - 1][size.columns - 1] = resultMatrix[aux.lines - 2][aux.columns -1];
			
			return SimplexFunc(resultLossMatrix, numberOfVariables);
		}
		
		/// <summary>
		/// Branch and bound by recursion. Returns the best integer tableau in this subtree, or
		/// null. Along the way, CheckAndSaveResult keeps the overall best in ZOptimal and Results.
		/// </summary>
		public Rational[][] WholeNumbersSimplexCheckAndSolve(Rational[][] matrix, int numberOfVariables){
			// Rows of unequal length return null without changing Status.
			if (!this.CheckMatrixValidity(matrix))
			{
				Console.WriteLine("----- Non Valid Matrix : -----");
				return null;
			}
			
			var size = new
			{
				lines = matrix.Count(),
				columns = matrix[0].Count()
			};
			
			var copy = this.SimplexCheckAndSolve(matrix, numberOfVariables);
			
			if (copy == null)
			{
				this.status = SolverStatus.NONE;
				return null;
			}
			
			// -1 means every decision variable that is basic has an integral value.
			var line = this.MostFractionalLine(numberOfVariables, copy);
			
			if (line == -1)
			{
				this.CheckAndSaveResult(copy);
				return copy;
			}
			
			// Prunes when the relaxation's objective value does not exceed the best integer value
			// found so far.
			if (this.ZOptimal >= copy[copy.Count() - 1][copy[0].Count() - 1])
			{
				return null;
			}
			
			Rational[][] branch1;
			Rational[][] branch2;
			// Both branches copy matrix as SimplexCheckAndSolve left it, plus one bound on the
			// fractional variable.
			this.CreateBranches(matrix, copy, line, out branch1, out branch2);
			
			bool failed1 = false, failed2 = false;
			
			// The first branch finishes before the second starts, so any ZOptimal it raises
			// already prunes inside the second branch.
			branch1 = this.WholeNumbersSimplexCheckAndSolve(branch1, numberOfVariables);
			if (branch1 == null)
			{
				failed1 = true;
			}
			
			branch2 = this.WholeNumbersSimplexCheckAndSolve(branch2, numberOfVariables);
			if (branch2 == null)
			{
				failed2 = true;
			}
			
			if (failed1 && failed2)
			{				
				return null;
			}
			else if (!failed1 && !failed2)
			{
				// Keeps the larger objective value, taking branch2 on ties; CheckAndSaveResult
				// saves it only if it beats ZOptimal.
				if (branch1[branch1.Count() - 1][branch1[0].Count() - 1] > branch2[branch2.Count() - 1][branch2[0].Count() - 1])
				{
					this.CheckAndSaveResult(branch1);
					return branch1;
				}
				else
				{
					this.CheckAndSaveResult(branch2);
					return branch2;
				}
			}
			else
			{
				if (failed1)
				{
					this.CheckAndSaveResult(branch2);
					return branch2;
				}
				else
				{
					this.CheckAndSaveResult(branch1);
					return branch1;
				}
			}
		}
		
		/// <summary>
		/// Each branch gets one new column, the bound's slack, placed before the right-hand side.
		/// It also gets one new row, placed before the objective row, which moves to the last
		/// index.
		/// </summary>
		private void CreateBranches(Rational[][] matrix, Rational[][] copy, int line, out Rational[][] branch1, out Rational[][] branch2)
		{
			
			var size = new
			{
				lines = matrix.Count(),
				columns = matrix[0].Count()
			};
			
			var aux = new
			{
				lines = size.lines + 1,
				columns = size.columns + 1
			};
			
			branch1 = new Rational[aux.lines][];
			branch2 = new Rational[aux.lines][];
			
			for (int i = 0; i < size.lines - 1; i++)
			{
				branch1[i] = new Rational[size.columns+1];
				branch2[i] = new Rational[size.columns+1];
				for (int j = 0; j < size.columns - 1; j++)
				{
					branch1[i][j] = matrix[i][j];
					branch2[i][j] = matrix[i][j];
				}
				branch1[i][aux.columns - 2] = 0;
				branch2[i][aux.columns - 2] = 0;
				
				branch1[i][aux.columns - 1] = matrix[i][size.columns - 1];
				branch2[i][aux.columns - 1] = matrix[i][size.columns - 1];
			}

			branch1[aux.lines - 2] = new Rational[aux.columns];
			branch2[aux.lines - 2] = new Rational[aux.columns];
			
			branch1[aux.lines - 1] = new Rational[aux.columns];
			branch2[aux.lines - 1] = new Rational[aux.columns];

			for (int j = 0; j < size.columns - 1; j++)
			{
				branch1[aux.lines - 1][j] = matrix[size.lines - 1][j];
				branch2[aux.lines - 1][j] = matrix[size.lines - 1][j];
			}
			
			branch1[aux.lines - 1][aux.columns - 2] = 0;
			branch2[aux.lines - 1][aux.columns - 2] = 0;
			
			branch1[aux.lines - 1][aux.columns - 1] = matrix[size.lines - 1][size.columns - 1];
			branch2[aux.lines - 1][aux.columns - 1] = matrix[size.lines - 1][size.columns - 1];
			
			
			
			
			// The bound row is basic in the new slack column.
			branch1[aux.lines - 2][0] = aux.columns - 2;
			branch2[aux.lines - 2][0] = aux.columns - 2;
			
			for (int i = 1; i < aux.columns - 1; i++)
			{
				// Coefficient 1 goes on the fractional variable's column. A slack coefficient of
				// -1 gives x - s = value, meaning x ≥ value; +1 gives x ≤ value.
				if (i == copy[line][0])
				{
					branch1[aux.lines - 2][i] = 1;
					branch2[aux.lines - 2][i] = 1;
				}
				else if (i == aux.columns - 2)
				{
					branch1[aux.lines - 2][i] = (this.IsMaximizing ? -1 : 1);
					branch2[aux.lines - 2][i] = (this.IsMaximizing ? 1 : -1);
				}
				else
				{
					branch1[aux.lines - 2][i] = 0;
					branch2[aux.lines - 2][i] = 0;
				}
			}

			// For example, when maximizing with x = 2.5 and integer part 2, branch1 is x - s = 3
			// (x ≥ 3) and branch2 is x + s = 2 (x ≤ 2); minimizing swaps them. The -1 row is then
			// recorded by SimplexCheckAndSolve and gets an artificial column.
			branch1[aux.lines - 2][aux.columns - 1] = (copy[line][size.columns - 1].BigIntegerPart + (this.IsMaximizing ? 1 : 0));
			branch2[aux.lines - 2][aux.columns - 1] = (copy[line][size.columns - 1].BigIntegerPart + (this.IsMaximizing ? 0 : 1));
		}
		
		//Returns the line which the fractional part is the biggest
		private int MostFractionalLine(int numberOfVariables, Rational[][] copy)
		{
			
			var size = new
			{
				lines = copy.Count(),
				columns = copy[0].Count()
			};
			
			// Goes through variables 1 to numberOfVariables in order, looking at rows where that
			// variable is basic with a fractional right-hand side. A row replaces the pick only if
			// its fractional part is strictly larger, so ties keep the lower variable. For
			// example, x1 = 2.3 and x2 = 1.7 give x2's row (0.7).
			int lineToSend = -1;
			Rational maxDecimal = -1;
			for (int i = 1; i <= numberOfVariables; i++)
			{
				for (int j = 0; j < size.lines; j++)
				{
					if (copy[j][0] == i && copy[j][size.columns- 1].FractionalPart != 0)
					{
						if (copy[j][size.columns - 1].FractionalPart > maxDecimal)
						{
							maxDecimal = copy[j][size.columns - 1].FractionalPart;
							lineToSend = j;
							break;
						}
					}
				}
			}
			return lineToSend;
		}
		
		/// <summary>
		/// Writes each row tab-separated with a blank line after it; a null matrix prints nothing.
		/// </summary>
		public static void PrintMatrix(Rational[][] matrix){
			
			if(matrix == null){
				return;
			}
			
			foreach(Rational[] actRationals in matrix){
				foreach(Rational actRational in actRationals){
					Console.Write("{0:#0.##}\t", actRational);
				}
				Console.WriteLine();
				Console.WriteLine();
			}
			Console.WriteLine();
			Console.WriteLine();
		}
		
		public bool CheckMatrixValidity(Rational[][] matrix){
			return this.CheckLinesSize(matrix);
		}
		
		/// <summary>
		/// True when every row has the same length as the first; at least one row is required.
		/// </summary>
		public bool CheckLinesSize(Rational[][] matrix){
			int numberOfColumns = matrix[0].Count();
			
			for(int i = 1; i < matrix.Count(); i++){
				if(matrix[i].Count() != numberOfColumns){
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// True when every constraint row's label lies strictly between 0 and its last column
		/// index, and the last row is labelled -1.
		/// </summary>
		public bool CheckObjective(Rational[][] matrix){
			var size = new
			{
				lines = matrix.Count(),
				columns = matrix[0].Count()
			};

			for (int i = 0; i < size.lines - 1; i++)
			{
				if (matrix[i][0] <= 0 || matrix[i][0] >= matrix[i].Count() - 1)
				{
					return false;
				}
			}
			
			if (matrix[size.lines - 1][0] == -1)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// min becomes the smallest positive basis label, starting from matrix[0][0]. Each column
		/// before it must be nonzero in some constraint row; labels 3 and 4 mean columns 1 and 2
		/// are checked.
		/// </summary>
		public bool CheckVariablesAreConstraint(Rational[][] matrix){
			var min = matrix[0][0];
			for (int i = 0; i < matrix.Count(); i++)
			{
				if (matrix[i][0] < min && matrix[i][0] > 0)
				{
					min = matrix[i][0];
				}
			}
			
			for (int i = 1; i < min; i++)
			{
				bool found = false;
				for (int j = 0; j < matrix.Count() -1; j++)
				{
					if (0 != matrix[j][i])
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					return false;
				}
			}
			return true;
		}
		
		public void PrintMatchingList()
		{
			foreach(var kvp in this.matchingList)
			{
				Console.WriteLine("{0} -> {1}", kvp.Key, kvp.Value);
			}
		}
		
		//Result is matrix[i][size.columns - 1] and type is matrix[i][0]
		private void SaveResult(Rational[][] matrix)
		{
			// Replaced wholesale so entries from an earlier saved tableau do not remain.
			this.results = new Dictionary<int, Rational>();
			var size = new
			{
				lines = matrix.Count(),
				columns = matrix[0].Count()
			};
			
			for (int i = 0; i < size.lines; i++)
			{
				// Reverse lookup of the key whose column equals this row's label. Rows whose label
				// maps to no key are skipped, and if several keys share a column, the first one
				// enumerated wins.
				var matches = this.matchingList.Where(kvp => kvp.Value == matrix[i][0]);
				if (matches.Count() != 0)
				{
					this.results.Add(matches.First().Key, matrix[i][size.columns - 1]);
				}
			}
		}
		
		//returns true if matrix is better
		private bool CheckAndSaveResult(Rational[][] matrix)
		{
			// Set even when this matrix does not beat ZOptimal.
			this.status = SolverStatus.SOLVED;
			// The objective value, converted to int, must strictly exceed ZOptimal; its integer
			// part is then stored and Results is rebuilt.
			if ((int)matrix[matrix.Count() - 1][matrix[0].Count() - 1] > this.ZOptimal)
			{
				this.ZOptimal = (int)matrix[matrix.Count() - 1][matrix[0].Count() - 1].BigIntegerPart;
				this.SaveResult(matrix);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Each round solves the tableau and adds one cut. Rounds stop when GomoryCut returns null:
		/// after saving an integral solution, when no solution is found, or when the value falls
		/// below ZOptimal. Outcomes are read through Status and Results.
		/// </summary>
		public void GomoryCuts(Rational[][] matrix, int numberOfVariables){
			do{
				matrix = this.GomoryCut(matrix, numberOfVariables);
			}while(matrix != null);
		}
		
		/// <summary>
		/// Dimensions are taken before solving; SimplexCheckAndSolve returns a tableau of the same
		/// size, so these indices stay valid.
		/// </summary>
		private Rational[][] GomoryCut(Rational[][] matrix, int numberOfVariables){
			var size = new
			{
				lines = matrix.Count(),
				columns = matrix[0].Count()
			};

			matrix = this.SimplexCheckAndSolve(matrix, numberOfVariables);
			if (matrix == null)
			{
				this.status = SolverStatus.NONE;
				return null;
			}

			// A value below the best integer value found stops the search with Status UNSOLVED.
			if (matrix[size.lines - 1][size.columns - 1] < this.ZOptimal)
			{
				this.status = SolverStatus.UNSOLVED;
				return null;
			}

			int line = this.MostFractionalLine(numberOfVariables, matrix);
			if (line == -1)
			{
				this.CheckAndSaveResult(matrix);
				return null;
			}

			// The new tableau holds the cut row at size.lines-1 and the cut's slack column before
			// the right-hand side, and the objective row moves to the end.
			var aux = new
			{
				lines = size.lines + 1,
				columns = size.columns + 1
			};
			
			var result = new Rational[aux.lines][];
			for (int i = 0; i < size.lines - 1; i++)
			{
				result[i] = new Rational[aux.columns];
				for (int j = 0; j < size.columns - 1; j++)
				{
					result[i][j] = matrix[i][j];
				}
				result[i][aux.columns - 1] = matrix[i][size.columns - 1];
			}

			result[size.lines - 1] = new Rational[aux.columns];

			result[aux.lines - 1] = new Rational[aux.columns];
			for (int j = 0; j < size.columns - 1; j++)
			{
				result[aux.lines - 1][j] = matrix[size.lines - 1][j];
			}
			result[aux.lines - 1][aux.columns - 2] = 0;
			result[aux.lines - 1][aux.columns - 1] = matrix[size.lines - 1][size.columns - 1];
			
			// The cut row is basic in the new column. Its entries are the chosen row's values
			// minus their floors, with -1 for the slack. For example, x1 - 1.25 x3 = 2.75 gives
			// 0·x1 + 0.75 x3 - s = 0.75. The -1 slack makes the next SimplexCheckAndSolve run
			// phase one on this row.
			result[size.lines - 1][0] = size.columns - 1;
			for (int i = 1; i < size.columns; i++)
			{
				if (i == size.columns)
				{
					result[size.lines - 1][i] = matrix[line][size.columns - 1] - Rational.Floor(matrix[line][size.columns - 1]);
				}
				else if (i == size.columns - 1)
				{
					result[size.lines - 1][i] = -1;
				}
				else
				{
					result[size.lines - 1][i] = matrix[line][i] - Rational.Floor(matrix[line][i]);
				}
			}
			result[size.lines - 1][aux.columns - 1] = matrix[line][size.columns - 1] - Rational.Floor(matrix[line][size.columns - 1]);
			return result;
		}
	}
}
