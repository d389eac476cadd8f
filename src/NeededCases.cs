/*
 * Holds four direction toggles for a solid and its opposing solid, and walks the toggle
 * combinations with a 1-based cursor. Each combination of one X sign and one Y sign that are both
 * set counts as one case. The cases are numbered 1 to 4 in the fixed order +X+Y, +X-Y, -X+Y, -X-Y.
 * Every toggle setter recounts the cases and sets the cursor back to 1. Because of this, Invert,
 * NewInvert and Concat also reset the cursor.
 */
using System;

public class NeededCases{
	public NeededCases(NeededCases original)
	{
		OppId = original.OppId;
		OppSolid = original.OppSolid;
		OppForce = original.OppForce;

		Id = original.Id;
		Solid = original.Solid;
		Force = original.Force;

		// The toggle setters below recount cases and set Cursor back to 1, so the cursor is
		// copied after them.
		_numberOfCases = original.NumberOfCases;
		PlusX = original.PlusX;
		MinusX = original.MinusX;
		PlusY = original.PlusY;
		MinusY = original.MinusY;

		Cursor = original.Cursor;
	}

	public NeededCases()
	{
		Id = -1;
		Cursor = 1;
		PlusX = false;
		MinusX = false;
		PlusY = false;
		MinusY = false;
	}

	public int OppId { get; set; }
	public int OppSolid { get; set; }
	public int OppForce { get; set; }

	//Currrent solid
	public int Id { get; set; }
	public int Solid { get; set; }
	public int Force { get; set; }

	//cursor to move between s cases
	public int Cursor { get; set;}
	//of cases
	private int _numberOfCases;
	public int NumberOfCases { get { return _numberOfCases; } }

	#region Case Toggles Declatations
	//need case
	private bool _plusX;
	public bool PlusX {
		get { return _plusX;  }
		set
		{
			_plusX = value;
			UpdateNumberOfCases();
		}
	}
	private bool _minusX;
	public bool MinusX {
		get { return _minusX; }
		set
		{
			_minusX = value;
			UpdateNumberOfCases();
		}
	}
	private bool _plusY;
	public bool PlusY {
		get { return _plusY; }
		set
		{
			_plusY = value;
			UpdateNumberOfCases();
		}
	}
	private bool _minusY;
	public bool MinusY {
		get { return _minusY; }
		set
		{
			_minusY = value;
			UpdateNumberOfCases();
		}
	}
	#endregion

	#region Public Methods
	public void Invert()
	{
		// PlusX and PlusY are saved first because the setters overwrite them. For example, a +X-Y
		// case (case 2) becomes a -X+Y case (case 3).
		bool plusX = PlusX;
		bool plusY = PlusY;
		PlusX = MinusX;
		MinusX = plusX;
		PlusY = MinusY;
		MinusY = plusY;
	}
	public NeededCases NewInvert()
	{
		// The object initializer runs after the copy constructor, so its setters reset the copied
		// cursor to 1.
		return new NeededCases(this) { PlusX = this.MinusX, MinusX = this.PlusX, PlusY = this.MinusY, MinusY = this.PlusY };
	}
	//merges another Needed case with this one, no directionality in between
	public void Concat(NeededCases newCase)
	{
		PlusX = newCase.PlusX || this.PlusX;
		MinusX = newCase.MinusX || this.MinusX;
		PlusY = newCase.PlusY || this.PlusY;
		MinusY = newCase.MinusY || this.MinusY;
	}
	#endregion

	#region Helpers for getting cases
	//updtes number of cases from parameters
	void UpdateNumberOfCases()
	{
		// Example: with PlusX, MinusX and MinusY set, only +X-Y and -X-Y count, which gives 2.
		_numberOfCases = 0;
		Cursor = 1;
		if (PlusX && PlusY)
		{
			_numberOfCases += 1;
		}
		if (PlusX && MinusY)
		{
			_numberOfCases += 1;
		}
		if (MinusX && PlusY)
		{
			_numberOfCases += 1;
		}
		if (MinusX && MinusY)
		{
			_numberOfCases += 1;
		}
	}
	//if it reaches the end moves cursor to begin
	public bool MoveForward()
	{
		// Returns true when the cursor wraps to 1. With three cases the cursor goes 1 to 2 to 3
		// and then back to 1, and only that last step returns true. With zero cases it stays at 1
		// and always returns true.
		if (Cursor >= NumberOfCases)
		{
			Cursor = 1;
			return true;
		}
		else
		{
			Cursor++;
			return false;
		}
	}
	//returns solution in [1,4] 
	public int GetCurrentCase()
	{
		// InCase counts only the enabled cases, so the cursor selects among those. With +X-Y and
		// -X-Y enabled, cursor 1 gives 2 and cursor 2 gives 4. A cursor past the count gives -1.
		int InCase = 1;
		if (PlusX && PlusY)
		{
			if (InCase == Cursor)
			{
				return 1;
			}
			InCase++;
		}
		if (PlusX && MinusY)
		{
			if (InCase == Cursor)
			{
				return 2;
			}
			InCase++;
		}
		if (MinusX && PlusY)
		{
			if (InCase == Cursor)
			{
				return 3;
			}
			InCase++;
		}
		if (MinusX && MinusY)
		{
			if (InCase == Cursor)
			{
				return 4;
			}
			InCase++;
		}
		return -1;
	}
	#endregion

	#region Displays
	// displays itself
	public void Display()
	{
		Console.WriteLine("Id : {0}\t\tOppId : {1}",Id,OppId);
		Console.WriteLine("X : ");
		Console.WriteLine("\tPlus : {0}",PlusX);
		Console.WriteLine("\tMinus : {0}",MinusX);
		Console.WriteLine("Y : ");
		Console.WriteLine("\tPlus : {0}",PlusY);
		Console.WriteLine("\tMinus : {0}",MinusY);
	}
	#endregion
	
	#region Helpers for checks
	public bool IsEmpty()
	{
		// This checks single toggles, not cases. Only PlusX set is not empty, even though
		// NumberOfCases is 0.
		return !(this.PlusX || this.MinusX || this.PlusY || this.MinusY);
	}
	#endregion
}
