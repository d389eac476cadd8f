/*
 * Turns lists of forces, grouped by solid, into a tableau of Rational rows. In that tableau,
 * column 0 of each row holds the index of that row's basic column, the last column holds the
 * right-hand side, and the last row holds the objective and is flagged with -1 in column 0.
 * GetMatrixFromForces grows a dictionary of dictionaries by inserting rows and columns as each
 * force is read. AlternateGetMatrix first counts the rows and columns it needs, then fills a fixed
 * jagged array. Both paths record in MatchingList which column each variable Id occupies. Fixed
 * variables are eliminated from the other rows only after every row is written. Set Maximize
 * before calling AlternateGetMatrix, and read Matrix or MatchingList only after one of the
 * builders has run.
 */
using System;
using System.Linq;
using Mathematics.RationalNumbers;
using System.Collections.Generic;

namespace WBForcesToMatrix
{
    /// <summary>
    /// Holds the state shared by both builders: the column map, the variable counters, the rows
    /// still to pivot and the finished matrix, all rebuilt on each call.
    /// </summary>
    public class ForcesToMatrixConverter
    {
        /// <summary>
        /// In GetMatrixFromForces this counts the force-object columns it has created; in
        /// AlternateGetMatrix it is two per force object in each solid that is kept.
        /// </summary>
        public int NumbOfVariables { get { return numbOfVariables; } }
        /// <summary>
        /// Set only by AlternateGetMatrix: two per force that is neither a force object nor global
        /// and has OppId -1.
        /// </summary>
        private int numbOfIntermediaryVariables;

        public int NumbOfIntermediaryVariables
        {
            get { return numbOfIntermediaryVariables;}
        }
        /// <summary>
        /// Maps a variable Id to its current column; AddColumnToDictionary moves an entry one to
        /// the right when a column is inserted at or before it.
        /// </summary>
        private Dictionary<int, int> matchingList;

        public Dictionary<int, int> MatchingList
        {
            get { return matchingList; }
        }

        private int numbOfVariables;
        /// <summary>
        /// Maps a variable Id to the row in which that variable must become basic;
        /// AlternateFillForceObject fills it for fixed-value components.
        /// </summary>
        private Dictionary<int, int> variablesToBeInBase;
        private Rational[][] matrix;
        public Rational[][] Matrix { get { return matrix; } }

        /// <summary>
        /// Read only by AlternateFillForceObject, where it makes objective coefficients -1 instead
        /// of 1.
        /// </summary>
        private bool maximize;

        public bool Maximize { get { return maximize; } set { maximize = value; } }
        
        public ForcesToMatrixConverter()
        {
            maximize = false;
        }

        /// <summary>
        /// Reads each solid in turn: it maps or creates the columns for the solid's forces, then
        /// appends six equilibrium rows, then negates columns for force objects with negative
        /// bounds, and finally flattens the dictionaries into Matrix.
        /// </summary>
        public void GetMatrixFromForces(List<List<WBForce>> forces)
        {
            var temp = new Dictionary<int, Dictionary<int, Rational>>(99);
            matchingList = new Dictionary<int, int>(99);
            variablesToBeInBase = new Dictionary<int, int>(99);

            // The first row is also the last row for now, so it is the objective row: -1 in column
            // 0 flags it, and column 1 is the right-hand side, starting at 0.
            temp.Add(0, new Dictionary<int, Rational>(99));
            temp[0].Add(0, -1);
            temp[0].Add(1, 0);

            numbOfVariables = 0;

            var solidCount = forces.Count;

            // A solid's equations look up every force through matchingList, so a force whose OppId
            // points to a force in a later solid has no column yet, and the Dictionary indexer
            // throws KeyNotFoundException.
            for (var solidNumber = 0; solidNumber < solidCount; solidNumber++)
            {
                for (var forceNumber = 0; forceNumber < forces[solidNumber].Count; forceNumber++)
                {
                    if (forces[solidNumber][forceNumber].ForceObject)
                    {
                        AddForceObjectConstraints(temp, forces[solidNumber][forceNumber]);
                    }
                    else if (forces[solidNumber][forceNumber].X.OppId == -1)
                    {
                        // Both inserts use the same index, so the second pushes the first right: X
                        // ends at numbOfVariables + 1 and Y at + 2. numbOfVariables is not
                        // advanced, so a later force-object column is inserted in front of them,
                        // and matchingList shifts them.
                        AddColumnToDictionary(temp, numbOfVariables + 1);
                        AddColumnToDictionary(temp, numbOfVariables + 1);

                        matchingList.Add(forces[solidNumber][forceNumber].X.Id, numbOfVariables + 1);
                        matchingList.Add(forces[solidNumber][forceNumber].Y.Id, numbOfVariables + 2);
                    }
                }

                AddSolidEquation(temp, forces, solidNumber);
            }

            // Runs after every row exists, so a force object with a negative Min or Max has its
            // column negated in all of its constraint and equilibrium rows.
            for (var solid = 0; solid < solidCount; solid++)
            {
                for (var forceNumber = 0; forceNumber < forces[solid].Count; forceNumber++)
                {
                    if (forces[solid][forceNumber].ForceObject)
                    {
                        if (forces[solid][forceNumber].X.Max < 0 || forces[solid][forceNumber].X.Min < 0)
                        {
                            // Stopping at Count - 1 leaves the objective row's coefficient
                            // unchanged.
                            for (var i = 0; i < temp.Count - 1; i++)
                            {
                                temp[i][matchingList[forces[solid][forceNumber].X.Id]] *= -1;
                            }
                        }

                        if (forces[solid][forceNumber].Y.Max < 0 || forces[solid][forceNumber].Y.Min < 0)
                        {
                            for (var i = 0; i < temp.Count - 1; i++)
                            {
                                temp[i][matchingList[forces[solid][forceNumber].Y.Id]] *= -1;
                            }
                        }
                    }

                }
            }

            foreach (var pair in variablesToBeInBase)
            {
                MakeInBase(temp, matchingList[pair.Key], pair.Value);
            }

            // Each row's values, in the dictionary's enumeration order, become one array of
            // Matrix.
            matrix = temp.Aggregate(new List<Rational[]>(), (acc, elt) =>
                    {
                        acc.Add(elt.Value.Values.ToArray());
                        return acc;
                    }
                ).ToArray();
        }

        /// <summary>
        /// Inserts a zero column at columnIndex in every row and moves later columns one to the
        /// right. For example, row {0:b, 1:a, 2:r} with columnIndex 1 becomes {0:b, 1:0, 2:a, 3:r}.
        /// </summary>
        private void AddColumnToDictionary(Dictionary<int, Dictionary<int, Rational>> dictionary, int columnIndex)
        {
            var lineCount = dictionary.Count();
            var columnCount = dictionary[0].Count();

            for (var i = 0; i < lineCount; i++)
            {
                // Adding a new last key first makes room, so the loop below can copy each value
                // one step right, starting from the end.
                dictionary[i].Add(columnCount, dictionary[i][columnCount - 1]);

                for (var j = columnCount - 1; j > columnIndex; j--)
                {
                    dictionary[i][j] = dictionary[i][j - 1];
                }
                dictionary[i][columnIndex] = 0;

                // A row's basic index that lies at or after the insert point must follow its
                // column. The objective row is skipped so that its -1 flag stays unchanged.
                if (columnIndex <= dictionary[i][0] && i < lineCount - 1)
                {
                    dictionary[i][0] += 1;
                }
            }

            // The pairs are copied first, and the updates are then made through the dictionary's
            // indexer. Every mapped column at or after columnIndex moves right by one.
            var tempList = matchingList.Select((t, index) => new { Index = t.Key, Value = t.Value }).ToList();

            foreach (var elt in tempList)
            {
                if (columnIndex <= matchingList[elt.Index])
                {
                    matchingList[elt.Index] = elt.Value + 1;
                }
            }
        }

        /// <summary>
        /// Inserts a zero row at lineIndex and moves later rows down. The callers pass Count - 1,
        /// so the new row lands just before the objective row, which moves to the new last key.
        /// </summary>
        private void AddLineToDictionary(Dictionary<int, Dictionary<int, Rational>> dictionary, int lineIndex)
        {
            var lineCount = dictionary.Count();
            var columnCount = dictionary[lineCount - 1].Count();

            // Rows are moved as references, not copied; each key ends up holding a distinct row
            // because lineIndex then gets a new dictionary.
            dictionary.Add(lineCount, dictionary[lineCount - 1]);

            for (var i = lineCount - 1; i > lineIndex; i--)
            {
                dictionary[i] = dictionary[i - 1];
            }

            // The width of the new row is taken from the last row; all rows have the same number
            // of keys.
            dictionary[lineIndex] = new Dictionary<int, Rational>(99);
            for (var i = 0; i < columnCount; i++)
            {
                dictionary[lineIndex].Add(i, 0);
            }
        }

        /// <summary>
        /// Gives each axis of a force object a column, plus a lower-bound row and an upper-bound
        /// row. A new column is made only while the Id exceeds numbOfVariables; otherwise the Id is
        /// mapped to the current last variable column. Dictionary.Add throws if the Id is already
        /// mapped.
        /// </summary>
        private void AddForceObjectConstraints(Dictionary<int, Dictionary<int, Rational>> dictionary, WBForce forceToAdd)
        {
            if (numbOfVariables < forceToAdd.X.Id)
            {
                numbOfVariables++;
                AddColumnToDictionary(dictionary, numbOfVariables);
                // The new variable gets coefficient 1 in the objective row; maximize is not
                // applied on this path.
                dictionary[dictionary.Count - 1][numbOfVariables] = 1;
            }
            matchingList.Add(forceToAdd.X.Id, numbOfVariables);
            // The last argument marks bounds with a negative end, which flips the sign of the
            // slack in both rows.
            AddMinMaxEquationToDictionary(dictionary, forceToAdd.X.Min, true, matchingList[forceToAdd.X.Id], forceToAdd.X.Max < 0 || forceToAdd.X.Min < 0);
            AddMinMaxEquationToDictionary(dictionary, forceToAdd.X.Max, false, matchingList[forceToAdd.X.Id], forceToAdd.X.Max < 0 || forceToAdd.X.Min < 0);

            if (numbOfVariables < forceToAdd.Y.Id)
            {
                numbOfVariables++;
                AddColumnToDictionary(dictionary, numbOfVariables);
                dictionary[dictionary.Count - 1][numbOfVariables] = 1;
            }
            matchingList.Add(forceToAdd.Y.Id, numbOfVariables);
            AddMinMaxEquationToDictionary(dictionary, forceToAdd.Y.Min, true, matchingList[forceToAdd.Y.Id], forceToAdd.Y.Max < 0 || forceToAdd.Y.Min < 0);
            AddMinMaxEquationToDictionary(dictionary, forceToAdd.Y.Max, false, matchingList[forceToAdd.Y.Id], forceToAdd.Y.Max < 0 || forceToAdd.Y.Min < 0);
        }

        /// <summary>
        /// Appends a row just before the objective row and a slack column just before the
        /// right-hand side. The row reads x_id - s = value when sup is true (x at least value) and
        /// x_id + s = value otherwise (x at most value), with the slack's sign flipped when
        /// invertLine is set.
        /// </summary>
        private void AddMinMaxEquationToDictionary(Dictionary<int,Dictionary<int,Rational>> dictionary, int myValue, bool sup, int id, bool invertLine)
        {
            AddLineToDictionary(dictionary, dictionary.Count() - 1);
            AddColumnToDictionary(dictionary, dictionary[0].Count() - 1);

            var dimensions = new { lines = dictionary.Count(), columns = dictionary[0].Count() };
            var tempMult = invertLine ? -1 : 1;

            // The slack column is the new row's basic variable. It is at columns - 2, because the
            // right-hand side was pushed to columns - 1.
            dictionary[dimensions.lines - 2][0] = dimensions.columns - 2;
            dictionary[dimensions.lines - 2][id] = 1;
            // For example, sup = true and invertLine = false give -1; sup = true and invertLine =
            // true give +1.
            dictionary[dimensions.lines - 2][dimensions.columns - 2] = (sup ? -1 : 1) * tempMult;
            dictionary[dimensions.lines - 2][dimensions.columns - 1] = myValue;
        }

        /// <summary>
        /// Appends six rows whose right-hand side is 0, in this order: X at most, Y at most, X at
        /// least, Y at least, then the moment row once with at least and once with at most.
        /// Together they bound each sum from both sides.
        /// </summary>
        private void AddSolidEquation(Dictionary<int, Dictionary<int, Rational>> dictionary, List<List<WBForce>> forces, int line)
        {
            AddMinMaxEquationToDictionary(dictionary, 0, false, matchingList[getEffId(forces[line][0].X)], false);
            AddMinMaxEquationToDictionary(dictionary, 0, false, matchingList[getEffId(forces[line][0].Y)], false);
            AddMinMaxEquationToDictionary(dictionary, 0, true, matchingList[getEffId(forces[line][0].X)], false);
            AddMinMaxEquationToDictionary(dictionary, 0, true, matchingList[getEffId(forces[line][0].Y)], false);
            AddMinMaxEquationToDictionary(dictionary, 0, true, matchingList[getEffId(forces[line][0].X)], false);
            AddMinMaxEquationToDictionary(dictionary, 0, false, matchingList[getEffId(forces[line][0].X)], false);

            // The last six rows sit at Count - 7 up to Count - 2 because the objective row is
            // last. Assignment overwrites the 1 that AddMinMaxEquationToDictionary placed in the
            // first force's column.
            foreach (var item in forces[line])
            {
                dictionary[dictionary.Count - 7][matchingList[getEffId(item.X)]] = item.X.Coeff;
                dictionary[dictionary.Count - 6][matchingList[getEffId(item.Y)]] = item.Y.Coeff;

                dictionary[dictionary.Count - 5][matchingList[getEffId(item.X)]] = item.X.Coeff;
                dictionary[dictionary.Count - 4][matchingList[getEffId(item.Y)]] = item.Y.Coeff;

                // The moment row uses PY times the X coefficient and -PX times the Y coefficient,
                // so it sums PY·X − PX·Y over the solid's forces.
                dictionary[dictionary.Count - 3][matchingList[getEffId(item.X)]] = item.PY * item.X.Coeff;
                dictionary[dictionary.Count - 3][matchingList[getEffId(item.Y)]] = -item.PX * item.Y.Coeff;

                dictionary[dictionary.Count - 2][matchingList[getEffId(item.X)]] = item.PY * item.X.Coeff;
                dictionary[dictionary.Count - 2][matchingList[getEffId(item.Y)]] = -item.PX * item.Y.Coeff;
            }
        }

        /// <summary>
        /// A force that names an opposite force uses that force's Id, so both share one column;
        /// OppId -1 means it has its own column.
        /// </summary>
        private int getEffId(WBVar myVariable)
        {
            return myVariable.OppId == -1 ? myVariable.Id : myVariable.OppId;
        }

        /// <summary>
        /// Eliminates the entries of column from every other row by subtracting multiples of row
        /// line. The entry at (line, column) must already be 1, since row line is not divided by
        /// it.
        /// </summary>
        private void MakeInBase(Dictionary<int, Dictionary<int, Rational>> matrix, int column, int line)
        {
            for (var i = 0; i < matrix.Count; i++)
            {
                var temp = matrix[i][column];
                if (i != line)
                {
                    // Starting at 1 keeps each row's basic index in column 0 unchanged.
                    for (var j = 1; j < matrix[i].Count; j++)
                    {
                        matrix[i][j] -= temp * matrix[line][j];
                    }
                }
            }
        }

        /// <summary>
        /// Writes each row tab-separated, with a blank line after each row and two blank lines at
        /// the end; keys are read as indices 0 to Count - 1.
        /// </summary>
        public static void PrintDictionary(Dictionary<int, Dictionary<int, Rational>> dictionary)
        {
            for (var i = 0; i < dictionary.Count; i++)
            {
                for (var j = 0; j < dictionary[i].Count; j++)
                {
                    Console.Write("{0:#0.##}\t", dictionary[i][j]);
                }
                Console.WriteLine();
                Console.WriteLine();
            }
            Console.WriteLine();
            Console.WriteLine();
        }

        public void PrintMatchingList()
        {
            foreach (var pair in matchingList)
            {
                Console.WriteLine("{0} -> {1}", pair.Key, pair.Value);
            }
        }     
        #region alter
        /// <summary>
        /// Counts the rows and columns first: one objective row, plus a basis column and a
        /// right-hand-side column, and then more for each solid kept. Then it allocates Matrix and
        /// fills it.
        /// </summary>
        public void AlternateGetMatrix(WBForce[][] forces)
        {
            var altMatrixLines = 1;
            var altMatrixColumns = 2;

            numbOfVariables = 0;
            numbOfIntermediaryVariables = 0;
            variablesToBeInBase = new Dictionary<int, int>();
            matchingList = new Dictionary<int, int>();

            for (var i = 0; i < forces.Count(); i++)
            {
                // A solid with two or more global forces is skipped; AlternateFillMatrix applies
                // the same test, so the counts and the filling stay in step.
                var isSolidGlobal = false;
                var shouldntBeCounted = false;

                foreach (var item in forces[i])
                {
                    if (item.IsGlobal)
                    {
                        if (isSolidGlobal)
                        {
                            shouldntBeCounted = true;    //checks illegal solid
                            break;
                        }
                        isSolidGlobal = true;
                    }
                }

                if (shouldntBeCounted)
                {
                    continue;
                }

                // Every kept solid gets two moment rows, each with its own delta column. A solid
                // that is not global gets four more rows and columns, for the X and Y sums.
                altMatrixLines += 2; // Maxi/mini line + constant line
                altMatrixColumns += 2;

                if (!isSolidGlobal)
                {
                    altMatrixLines += 4; //2 columns of max/min by solids
                    
                    altMatrixColumns += 4; // Equilibrium vars and deltas on gravity
                }

                for (var j = 0; j < forces[i].Count(); j++)
                {
                    var temp = forces[i][j];
                    if (temp.ForceObject)
                    {
                        // A fixed axis needs one row. An axis with a range needs a second row and
                        // two delta columns, so the X and Y axes add one row and two columns each
                        // when Min differs from Max.
                        altMatrixLines += 2; // Hardcoded force object
                        altMatrixColumns += 2;
                        numbOfVariables += 2;

                        if (temp.X.Min != temp.X.Max)
                        {
                            altMatrixLines += 1;
                            altMatrixColumns += 2;
                        }

                        if (temp.Y.Min != temp.Y.Max)
                        {
                            altMatrixLines += 1;
                            altMatrixColumns += 2;
                        }
                    }
                    else
                    {
                       
                        // Forces that pair with an opposite force reuse its columns, and global
                        // forces get none.
                        if (temp.X.OppId == -1 && !temp.IsGlobal)
                        {
                            altMatrixColumns += 2; // Restitution variables
                            numbOfIntermediaryVariables += 2;
                        }
                    }
                }
            }
            
            matrix = new Rational[altMatrixLines][];
            for (var i = 0; i < altMatrixLines; i++)
            {
                matrix[i] = new Rational[altMatrixColumns];
            }

            // -1 in column 0 flags the last row as the objective row, as in the dictionary
            // tableau.
            matrix[altMatrixLines - 1][0] = -1;
            AlternateFillMatrix(forces);
        }

        /// <summary>
        /// Columns are numbered in three blocks: force-object variables from 1, then intermediary
        /// variables, then deltas. For example, with 4 variables and 2 intermediaries, the first
        /// delta is column 7.
        /// </summary>
        private void AlternateFillMatrix(WBForce[][] forces)
        {
            var dimensions = new { lines = matrix.Count(), columns = matrix[0].Count() };
            var currentVariable = 1;
            var currentIntermediaryVariable = numbOfVariables + 1;
            var currentDeltaVar = numbOfVariables + numbOfIntermediaryVariables + 1;
            var currentLine = 0;

            for (var k = 0; k < forces.Count(); k++)
            {
                int startingLine = currentLine;
                var multipliers = 1;
                int xOrigin, yOrigin;
                bool isSolidGlobal = false, shouldntBeWritten = false;
                xOrigin = yOrigin = 0;

                foreach (var item in forces[k])
                {
                    if (item.IsGlobal)
                    {
                        if (isSolidGlobal)
                        {
                            shouldntBeWritten = true;
                            break;
                        }
                        isSolidGlobal = true;
                        xOrigin = item.PX;
                        yOrigin = item.PY;
                    }
                }

                if (shouldntBeWritten)
                {
                    continue;
                }

                // The delta signs alternate, starting at -1: -1, +1, -1, +1 and so on. Each row of
                // a pair therefore bounds the same sum from the opposite side, with a right-hand
                // side of 0.
                for (var i = 0; i < (isSolidGlobal ? 2 : 6); i++) // If its global there is only one
                {
                    multipliers *= -1;
                    matrix[currentLine][currentDeltaVar] = multipliers;
                    matrix[currentLine][dimensions.columns - 1] = 0;
                    matrix[currentLine][0] = currentDeltaVar;
                    currentLine++;
                    currentDeltaVar++;
                }

                for (var j = 0; j < forces[k].Count(); j++)
                {
                    var tempForce = forces[k][j];
                    if (tempForce.ForceObject)
                    {
                        // AlternateFillForceObject must run first because it adds the force's Ids
                        // to matchingList, which AlternateSolidEquations reads.
                        AlternateFillForceObject(ref currentVariable, ref currentDeltaVar, ref currentLine, tempForce);

                        AlternateSolidEquations(startingLine, tempForce, xOrigin, yOrigin, isSolidGlobal);
                    }
                    else
                    {
                        // Moments are taken about the global force's point, where that force has
                        // no moment, so it needs no column in any row.
                        if (tempForce.IsGlobal)
                        {
                            continue;
                        }

                        if (tempForce.X.OppId == -1)
                        {
                            matchingList.Add(tempForce.X.Id, currentIntermediaryVariable);
                            currentIntermediaryVariable++;
                            matchingList.Add(tempForce.Y.Id, currentIntermediaryVariable);
                            currentIntermediaryVariable++;
                        }  

                        AlternateSolidEquations(startingLine, tempForce, xOrigin, yOrigin, isSolidGlobal);
                    }
                }
            }

            // Pivoting runs only after all rows are written, so that every row, the objective
            // included, has the fixed column removed.
            foreach (var pair in variablesToBeInBase)
            {
                PutInBase(pair.Value, matchingList[pair.Key]);
            }
        }

        /// <summary>
        /// Writes the rows for both axes of a force object and moves the shared variable, delta and
        /// row counters forward through the refs.
        /// </summary>
        private void AlternateFillForceObject(ref int currentVariable, ref int currentDeltaVariable, ref int currentLine, WBForce tempForce)
        {
            var dimensions = new { lines = matrix.Count(), columns = matrix[0].Count() };
            // With Min 0, the sign of Max decides; otherwise the sign of Min does. For example,
            // Min 0 with Max -3 gives invert, and Min 2 with Max 5 does not.
            var invert = tempForce.X.Min == 0 ? tempForce.X.Max < 0 : tempForce.X.Min < 0;

            matchingList.Add(tempForce.X.Id, currentVariable);
            matrix[dimensions.lines - 1][currentVariable] = (maximize) ? -1 : 1;
            // A fixed value makes the variable basic in its own row. The row is recorded so that
            // PutInBase can later clear the column from the other rows, using the 1 written here
            // as the pivot.
            if (tempForce.X.Min == tempForce.X.Max)
            {
                matrix[currentLine][currentVariable] = 1;
                matrix[currentLine][0] = currentVariable;
                matrix[currentLine][dimensions.columns - 1] = tempForce.X.Max * (invert ? -1 : 1);
                variablesToBeInBase.Add(tempForce.X.Id, currentLine);
                currentLine++;
            }
            else
            {
                // Without invert and with Min 2, Max 5, the two rows read x + d1 = 5 and x − d2 =
                // 2, so nonnegative deltas keep x between 2 and 5.
                matrix[currentLine][currentVariable] = invert ? -1 : 1;
                matrix[currentLine][currentDeltaVariable] = -1 * (invert ? 1 : -1);
                matrix[currentLine][0] = currentDeltaVariable;
                currentDeltaVariable++;
                matrix[currentLine][dimensions.columns - 1] = tempForce.X.Max;
                currentLine++;

                matrix[currentLine][currentVariable] = invert ? -1 : 1;
                matrix[currentLine][currentDeltaVariable] = -1 * (invert ? -1 : 1);
                matrix[currentLine][0] = currentDeltaVariable;
                currentDeltaVariable++;
                matrix[currentLine][dimensions.columns - 1] = tempForce.X.Min;
                currentLine++;
            }
            currentVariable++;

            invert = tempForce.Y.Min == 0 ? tempForce.Y.Max < 0 : tempForce.Y.Min < 0;
            matchingList.Add(tempForce.Y.Id, currentVariable);
            matrix[dimensions.lines - 1][currentVariable] = (maximize) ? -1 : 1;
            if (tempForce.Y.Min == tempForce.Y.Max)
            {
                matrix[currentLine][currentVariable] = 1;
                matrix[currentLine][0] = currentVariable;
                matrix[currentLine][dimensions.columns - 1] = tempForce.Y.Max * (invert ? -1 : 1);
                variablesToBeInBase.Add(tempForce.Y.Id, currentLine);
                currentLine++;
            }
            else
            {
                matrix[currentLine][currentVariable] = invert ? -1 : 1;
                matrix[currentLine][currentDeltaVariable] = -1 * (invert ? 1 : -1);
                matrix[currentLine][0] = currentDeltaVariable;
                currentDeltaVariable++;
                matrix[currentLine][dimensions.columns - 1] = tempForce.Y.Max;
                currentLine++;

                matrix[currentLine][currentVariable] = invert ? -1 : 1;
                matrix[currentLine][currentDeltaVariable] = -1 * (invert ? -1 : 1);
                matrix[currentLine][0] = currentDeltaVariable;
                currentDeltaVariable++;
                matrix[currentLine][dimensions.columns - 1] = tempForce.Y.Min;
                currentLine++;
            }
            currentVariable++;
        }

        /// <summary>
        /// Writes one force's coefficients into the solid's rows, starting at startingLine. Rows 0
        /// and 1 hold moments about (xOrigin, yOrigin), rows 2 and 3 the X sum and rows 4 and 5 the
        /// Y sum; the sums are written only when the solid is not global.
        /// </summary>
        private void AlternateSolidEquations(int startingLine, WBForce force, int xOrigin, int yOrigin, bool isSolidGlobal)
        {
            int coeff;
            bool invert;

            if (force.ForceObject)
            {
                invert = force.X.Min == 0 ? force.X.Max < 0 : force.X.Min < 0;
                // A force object's coefficient is just ±1, following the same invert rule used for
                // its bound rows.
                coeff = invert ? -1 : 1;
            }
            else
            {
                coeff = force.X.Coeff;
            }

            if (!isSolidGlobal)
            {
                matrix[startingLine + 2][matchingList[getEffId(force.X)]] = coeff;
                matrix[startingLine + 3][matchingList[getEffId(force.X)]] = coeff;
            }
            // The X component's moment arm is PY - yOrigin, and the Y component's is the negated
            // PX - xOrigin. Values are assigned, so a later force that uses the same column
            // replaces an earlier entry.
            matrix[startingLine + 0][matchingList[getEffId(force.X)]] = (force.PY - yOrigin) * coeff;
            matrix[startingLine + 1][matchingList[getEffId(force.X)]] = (force.PY - yOrigin) * coeff;

            if (force.ForceObject)
            {
                invert = force.Y.Min == 0 ? force.Y.Max < 0 : force.Y.Min < 0;
                coeff = invert ? -1 : 1;
            }
            else
            {
                coeff = force.Y.Coeff;
            }

            if (!isSolidGlobal)
            {
                matrix[startingLine + 4][matchingList[getEffId(force.Y)]] = coeff;
                matrix[startingLine + 5][matchingList[getEffId(force.Y)]] = coeff;
            }
            matrix[startingLine + 0][matchingList[getEffId(force.Y)]] = (-(force.PX - xOrigin)) * coeff;
            matrix[startingLine + 1][matchingList[getEffId(force.Y)]] = (-(force.PX - xOrigin)) * coeff;
        }

        /// <summary>
        /// Performs the same elimination as MakeInBase, but on the array: the value at (line,
        /// column) must be 1, and row line itself is left as it is.
        /// </summary>
        private void PutInBase(int line, int column)
        {
            var dim = new { lines = matrix.Count(), columns = matrix[0].Count() };

            for (var i = 0; i < dim.lines; i++)
            {
                if (i == line)
                {
                    continue;
                }

                var temp = matrix[i][column];
                for (var j = 1; j < dim.columns; j++) // Ignores first column
                {
                    matrix[i][j] = matrix[i][j] - matrix[line][j] * temp;
                }
            }
        }
        #endregion
    }
}
