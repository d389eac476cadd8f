/*
 * Searches for the best solution of an integer linear program built from per-solid lists of
 * forces, keeping the highest ZOptimal any solve reaches. CreateListOfCases walks the solids from
 * solid 0 and stores one NeededCases entry per linked pair of forces, saying which X/Y sign
 * combinations that link may take. FindBestSolutionWithReducedCases then steps through every
 * combination of those entries. For each one it writes opposite coefficients onto the two forces
 * of each link, and TryCase solves the resulting matrix with Gomory cuts.
 * FindBestSolutionWithoutCases instead solves once after CaseSuppressorClass removes cases from
 * the matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WBForcesToMatrix;
using Mathematics.RationalNumbers;
using CaseSuppressor;
using PLNELibrary;

namespace WBSolutionFinder
{
	public class SolutionFinder
	{
		Dictionary<int, NeededCases> _listOfCases = null;
		int _zOptimal;

		public SolutionFinder ()
		{
			ListOfCases = new Dictionary<int, NeededCases>();
			GoodSolution = null;
			// Starting at Int32.MinValue lets the first solved case with any larger objective
			// become GoodSolution.
			_zOptimal = Int32.MinValue;
			Max = false;
		}

		public bool Max { get; set; }

		public Solver GoodSolution { get; set; }

		public Dictionary<int, NeededCases> ListOfCases {
			get { return _listOfCases; } 
			// Only assignment rebuilds ListOfKeys; Clear or Add on the dictionary leaves the keys
			// stale, so code that mutates it in place must call UpdateListOfKeys itself.
			set { _listOfCases = value; UpdateListOfKeys();}
		}
		
		public List<int> ListOfKeys { get; set; }

		public int ZOptimal {
			get { return _zOptimal; } 
		}

		/// <summary>
		/// Copies the keys in the dictionary's enumeration order, which is the counter order
		/// GeneralMoveForward steps through.
		/// </summary>
		void UpdateListOfKeys()
		{
			ListOfKeys = new List<int>();
			Console.WriteLine("OMG WATDAFUQ : {0}", ListOfCases.Count);
			foreach (KeyValuePair<int, NeededCases> pair in ListOfCases)
			{
				ListOfKeys.Add(pair.Key);
			}
		}

		/// <summary>
		/// Gives every unlinked local force all four directions. A force that names a partner
		/// through X.OppId must come after that partner in the loops, or the indexer throws
		/// KeyNotFoundException. ListOfCases must not already hold key -1.
		/// </summary>
		void CreateListOfCasesWorstCases(List<List<WBForce>> listOfForces)
		{
			ListOfCases.Add(-1, new NeededCases(){Id = -1, Solid = -1, Force = -1, PlusX = true, MinusX = false, PlusY = true, MinusY = false});
			
			for (int i = 0; i < listOfForces.Count(); i++)
			{	
				for (int j = 0; j < listOfForces[i].Count(); j++)
				{
					WBForce force = listOfForces[i][j];
					if (!force.ForceObject && !force.IsGlobal)
					{
						if (force.X.OppId == -1)
						{
							ListOfCases.Add(force.X.Id,	
							                new NeededCases()
							                {
								Id = force.X.Id,
								Solid = i,
								Force = j,
								PlusX = true, 
								MinusX = true, 
								PlusY = true, 
								MinusY = true
							});
						}
						else
						{
							ListOfCases[force.X.OppId].OppId = force.X.Id;
							ListOfCases[force.X.OppId].OppSolid = i;
							ListOfCases[force.X.OppId].OppForce = j;
						}
					}	
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the cases from scratch: a fixed root entry under -1, the recursive walk from
		/// solid 0, then the Solid/Force positions the walk cannot fill.
		/// </summary>
		public void CreateListOfCases(List<List<WBForce>> listOfForces)
		{
			ListOfCases.Clear();
			ListOfCases.Add(-1, new NeededCases(){Id = -1, Solid = -1, Force = -1, PlusX = true, MinusX = false, PlusY = true, MinusY = false});
			RecursiveCreateListOfCases(listOfForces, -1, 0);
			SetSolidsAndForces(listOfForces);
		}
		
		/// <summary>
		/// Merges the directions of every force on one solid into one entry. If index is not -1,
		/// the entry is stored under that key, which is the id of the force in the parent solid
		/// that links to this solid.
		/// </summary>
		public NeededCases RecursiveCreateListOfCases(List<List<WBForce>> listOfForces, int index, int solid)
		{
			NeededCases neededCases = new NeededCases();
			for (int j = 0; j < listOfForces[solid].Count; j++)
			{
				WBForce force = listOfForces[solid][j];
				NeededCases currentCase = new NeededCases();
				if (force.ForceObject)
				{
					// Picks at most one X direction from the range, e.g. Min -3, Max 5 gives
					// MinusX, Min 0, Max 4 gives PlusX, and Min 0, Max 0 gives none.
					if (force.X.Min < 0 || (force.X.Min == 0 && force.X.Max < 0))
					{
						currentCase.MinusX = true;
					}
					else if (force.X.Max > 0)
					{
						currentCase.PlusX = true;
					}
					if (force.Y.Min < 0 || (force.Y.Min == 0 && force.Y.Max < 0))
					{
						currentCase.MinusY = true;
					}
					else if (force.Y.Max > 0)
					{
						currentCase.PlusY = true;
					}
				}
				else if (force.IsGlobal)
				{
					// A global force may point either way on both axes, so all four directions are
					// kept.
					currentCase.PlusX = true;
					currentCase.MinusX = true;
					currentCase.PlusY = true;
					currentCase.MinusY = true;
				}
				else if (force.X.OppId == -1)
				{	
					// Finds the solid that holds the partner force, the one whose X.OppId equals
					// this force's id. If none exists, oppSolid stays -1 and indexing the list
					// with it throws.
					bool found = false;
					int oppSolid = -1;
					for (int i = 0; !found && i < listOfForces.Count; i++)
					{
						for (int k = 0; k < listOfForces[i].Count; k++)
						{
							if (listOfForces[i][k].X.OppId == force.X.Id)
							{
								found = true;
								oppSolid = i;
								break;
							}
						}
					}
					// The child solid's merged directions become this force's directions, so cases
					// spread up from the leaves; links must form a tree, or the recursion does not
					// end or Add meets a duplicate key.
					currentCase = RecursiveCreateListOfCases(listOfForces, force.X.Id, oppSolid);
				}
				else
				{
					// This force is the back-link to the parent, so it fills in the identity and
					// opposite position of the entry the parent will store; its own currentCase
					// stays empty.
					neededCases.Id = force.X.OppId;
					neededCases.OppId = force.X.Id;
					neededCases.OppSolid = solid;
					neededCases.OppForce = j;
				}
				
				// Every non-empty case gets at least one X and one Y direction, e.g. MinusX alone
				// becomes MinusX plus PlusY.
				if((currentCase.PlusX ||currentCase.MinusX) && !currentCase.PlusY && !currentCase.MinusY)
					currentCase.PlusY = true;
					
				if(!(currentCase.PlusX ||currentCase.MinusX) && (currentCase.PlusY || currentCase.MinusY))
					currentCase.PlusX = true;
					
				neededCases.Concat(currentCase);
			}
			
			// A solid that contributes no direction still gets one combination, PlusX with PlusY.
			if (neededCases.IsEmpty())
			{
				neededCases.PlusX = true;
				neededCases.PlusY = true;
			}
			
			// The root call passes -1, so solid 0's own merged entry is returned but not stored;
			// the fixed -1 entry stands in for it.
			if (index != -1)
				ListOfCases.Add(index, neededCases);
			
			return neededCases;
		}
		
		/// <summary>
		/// Records where each link's primary force sits, the one with X.OppId of -1 whose id keys
		/// the entry, since the recursive walk only filled the partner's position.
		/// </summary>
		void SetSolidsAndForces(List<List<WBForce>> listOfForces)
		{
			for (int i = 0; i < listOfForces.Count; i++)
			{	
				for (int j = 0; j < listOfForces[i].Count; j++)
				{
					WBForce force = listOfForces[i][j];
					if (!force.IsGlobal && !force.ForceObject && force.X.OppId == -1)
					{
						ListOfCases[force.X.Id].Solid = i;
						ListOfCases[force.X.Id].Force = j;
					}	
				}
			}
		}
		
		public void DisplayListOfCases()
		{
			foreach (KeyValuePair<int, NeededCases> pair in ListOfCases)
			{
				Console.WriteLine("Key : {0}", pair.Key);
				Console.WriteLine("Id : {0}", pair.Value.Id);
				Console.WriteLine("Solid : {0}", pair.Value.Solid);
				Console.WriteLine("Force : {0}", pair.Value.Force);
				Console.WriteLine("OppId : {0}", pair.Value.OppId);
				Console.WriteLine("OppSolid : {0}", pair.Value.OppSolid);
				Console.WriteLine("OppForce : {0}", pair.Value.OppForce);
				Console.WriteLine("PlusX : {0}", pair.Value.PlusX);
				Console.WriteLine("MinusX : {0}", pair.Value.MinusX);
				Console.WriteLine("PlusY : {0}", pair.Value.PlusY);
				Console.WriteLine("MinusY : {0}", pair.Value.MinusY);
				Console.WriteLine();
			}	
		}
		
		
		
		/// <summary>
		/// Enumerates every combination of the stored cases. Each pass sets coefficients on the
		/// shared forces and runs TryCase. It returns true if any combination solved.
		/// </summary>
		public bool FindBestSolutionWithReducedCases(List<List<WBForce>> listOfForces)
		{
			bool bestSolution = false;
			int lapStart = Environment.TickCount;
			WBForce[][] matrix;

			matrix = ListToTab(listOfForces);
			CreateListOfCases(listOfForces);
			Console.WriteLine("Creating cases : {0}ms", Environment.TickCount - lapStart);
			DisplayListOfCases();
			UpdateListOfKeys();

			lapStart = Environment.TickCount;
			bool debug_display = false;
			
			
			int count = 0;
			do
			{
				// Forces and timing are printed on the first pass and then every 1000th pass.
				if (count % 1000 == 0)
					debug_display = true;

				foreach (KeyValuePair<int, NeededCases> pair in ListOfCases)
				{
					// The -1 entry has no forces (Solid and Force are -1), so it is never applied
					// to the matrix.
					if (pair.Key != -1)
					{
						NeededCases nc = pair.Value;
						WBForce force = matrix[nc.Solid][nc.Force];
						WBForce oppForce = matrix[nc.OppSolid][nc.OppForce];

                        // The partner always gets the negated signs of the primary force on both
                        // axes, e.g. case 2 gives the force X +1, Y -1 and the partner X -1, Y +1.
                        switch (nc.GetCurrentCase())
                        {
                            case 1: 
                            	// X++ Y++
                              	force.X.Coeff = 1;
            		        	force.Y.Coeff = 1;
        			        	oppForce.X.Coeff = -1;
            		        	oppForce.Y.Coeff = -1;
                                break;
                            case 2: 
                            	// X++ Y--
                              	force.X.Coeff = 1;
            		        	force.Y.Coeff = -1;
        			        	oppForce.X.Coeff = -1;
            		        	oppForce.Y.Coeff = 1;
                                break;
                            case 3: 
                            	// X-- Y++
                              	force.X.Coeff = -1;
            		        	force.Y.Coeff = 1;
        			        	oppForce.X.Coeff = 1;
            		        	oppForce.Y.Coeff = -1;
                                break;
                            case 4: 
                            	// X-- Y--
                              	force.X.Coeff = -1;
            		        	force.Y.Coeff = -1;
        			        	oppForce.X.Coeff = 1;
            		        	oppForce.Y.Coeff = 1;
                                break;
                            // An unknown case number ends the whole search with false, even if an
                            // earlier combination had solved.
                            default:
                            	Console.WriteLine("DEFAULT : {0}", nc.GetCurrentCase());
                            	return false; 
                        }
					}
				}
				
				// Display
				if (debug_display)
				{
					DisplayForcesAndSolids(listOfForces);
					Console.WriteLine("Time elapsed : {0}", Environment.TickCount - lapStart);
					lapStart = Environment.TickCount;
				
					Console.WriteLine("Count : {0}, found : {1}", count, bestSolution);
					
					if (bestSolution)
						Console.WriteLine("Z optimal : {0}", ZOptimal);
				}
				
				// Try Solution
				if (TryCase(matrix))
				{
					bestSolution = true;
				}
				
				count++;
				debug_display = false;
			}
			while(!GeneralMoveForward());
			
				return bestSolution;
		}
		
		/// <summary>
		/// Solves the matrix once with no case enumeration, using CaseSuppressorClass to remove
		/// cases first.
		/// </summary>
		public bool FindBestSolutionWithoutCases(List<List<WBForce>> listOfForces)
		{
			ForcesToMatrixConverter converter = new ForcesToMatrixConverter();
			Solver PLNESolver = new Solver();
			CaseSuppressorClass cs = new CaseSuppressorClass();
			converter.Maximize = Max;
			converter.AlternateGetMatrix(ListToTab(listOfForces));
			// These counts exist only after AlternateGetMatrix has built the matrix, so the order
			// of these calls matters.
			cs.NumberOfVariables = converter.NumbOfVariables;
			cs.NumberOfIntermediaryVariables = converter.NumbOfIntermediaryVariables;
			cs.DeleteCasesFromMatrix(converter.Matrix);
			PLNESolver.MatchingList = converter.MatchingList;
			PLNESolver.GomoryCuts(converter.Matrix, converter.NumbOfVariables);

			
			if (PLNESolver.Status == SolverStatus.SOLVED)
			{	
				if (PLNESolver.ZOptimal > ZOptimal)
				{
					_zOptimal = PLNESolver.ZOptimal;
					GoodSolution = PLNESolver;
				}
				PrintResult();
				return true;
			}	
			
			return false;
		}

		/// <summary>
		/// Advances ListOfCases like a multi-digit counter in ListOfKeys order. A true from
		/// MoveForward carries the step to the next key, and a false stops it. Only when every key
		/// returns true in one call does this return true, which ends the search loop.
		/// </summary>
		bool GeneralMoveForward()
		{
			for (int keyIndex = 0; keyIndex < ListOfKeys.Count(); keyIndex++)
			{
				if (!ListOfCases[ListOfKeys[keyIndex]].MoveForward())
					break;

				if (keyIndex == ListOfKeys.Count() - 1)
					return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Builds and solves the matrix for the current coefficients with a fresh solver.
		/// GoodSolution and ZOptimal are replaced only when the new objective is strictly greater.
		/// </summary>
		public bool TryCase(WBForce[][] listOfForces)
		{
			Solver PLNESolver = new Solver();
			// The solver receives the best objective found so far before solving.
			PLNESolver.ZOptimal = ZOptimal;
			ForcesToMatrixConverter converter = new ForcesToMatrixConverter();
			converter.Maximize = Max;
			converter.AlternateGetMatrix(listOfForces);
			
			PLNESolver.IsMaximizing = Max;
			PLNESolver.MatchingList = converter.MatchingList;
			PLNESolver.GomoryCuts(converter.Matrix, converter.NumbOfVariables);

			if (PLNESolver.Status == SolverStatus.SOLVED)
			{	
				
				if (PLNESolver.ZOptimal > ZOptimal)
				{
					_zOptimal = PLNESolver.ZOptimal;
					GoodSolution = PLNESolver;
					Console.WriteLine("z opti : {0}", ZOptimal);
				}
				
				PrintResult();
				// Reports success whenever the case solved, even if it did not beat the stored
				// optimum.
				return true;
			}	
			
			return false;
		}
		
		void DisplayForcesAndSolids(List<List<WBForce>> forcesList)
		{
			foreach(List<WBForce> solid in forcesList)
			{
				Console.WriteLine("\tnew solid");

				foreach(WBForce force in solid)
				{
					DisplayForce(force);
				}
			}
		}
		
		void DisplayForce(WBForce force)
		{
			Console.WriteLine("\t\tX id : {0}\tX oppid : {1}\tY id : {2}\tY oppid : {3}\txCoeff : {4}\tyCoeff : {5}\tforce : {6}\tglobal  : {7}",
			                  force.X.Id, force.X.OppId, force.Y.Id, force.Y.OppId,
			                  force.X.Coeff, force.Y.Coeff, force.ForceObject, force.IsGlobal);
		}
		
		/// <summary>
		/// Prints the stored best solution, not the last one tried, so GoodSolution must be set
		/// before this is called.
		/// </summary>
		public void PrintResult()
		{	
			switch (GoodSolution.Status)
			{	
				case SolverStatus.SOLVED:
				{
					System.Console.WriteLine();
					GoodSolution.PrintMatchingList();
					System.Console.WriteLine("Z optimal : {0}", GoodSolution.ZOptimal);
					
					foreach(KeyValuePair<int,Rational> pair in GoodSolution.Results)
					{
						Console.WriteLine("\tVariable : {0} \t -> \t{1}", pair.Key, pair.Value);
					}
				}break;
				
				case SolverStatus.UNSOLVED:
				{
					Console.WriteLine("UNSOLVED");
				}break;
				
				case SolverStatus.NONE:
				{
					Console.WriteLine("NO SOLUTION");
				}break;

				case SolverStatus.UNSOLVABLE:
				{
					Console.WriteLine("UNSOLVABLE");
				}break;
			}
		}
		
		/// <summary>
		/// Builds the jagged array that the converter takes, copying each list element into the
		/// same solid and force position.
		/// </summary>
		WBForce[][] ListToTab(List<List<WBForce>> listOfForces)
		{
			WBForce[][] tabOfForces = new WBForce[listOfForces.Count][];
			for (int i = 0; i < listOfForces.Count; i++)
			{
				tabOfForces[i] = new WBForce[listOfForces[i].Count];

				for (int j = 0; j < listOfForces[i].Count; j++)
				{
					tabOfForces[i][j] = listOfForces[i][j];
				}
			}
			
			return tabOfForces;
		}
	}
}
