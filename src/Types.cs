/// <summary>
/// Shared enums for achievement levels, object orientations, and the states of the solution checker
/// and the solver.
/// </summary>
public enum WBAchievementType
{
    ACHIEVED, MIN, MAX, NONE
}

public enum WBOrientation
{
    up,
    down,
    left,
    right
}
public enum SolutionCheckerStatus
{
    UNSOLVED,
    SOLUTION,
    NO_SOLUTION
}
public enum SolverStatus
{
    UNSOLVED,
    UNSOLVABLE,
    SOLVED,
    NONE
}
