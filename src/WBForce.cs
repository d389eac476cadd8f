/// <summary>
/// A force applied at (PX, PY), with one variable per axis.
/// </summary>
public class WBForce
{
	public WBForce()
	{
	}

	// X and Y are copied too, so changing a copy's coefficients leaves the original as it is.
	public WBForce(WBForce original)
	{
		Decomposed = original.Decomposed;
		ForceObject = original.ForceObject;
		IsGlobal = original.IsGlobal;
		PX = original.PX;
		PY = original.PY;
		X = Copy(original.X);
		Y = Copy(original.Y);
	}

	public bool Decomposed { get; set; }
	public bool ForceObject { get; set; }
	public bool IsGlobal { get; set; }
	public int PX { get; set; }
	public int PY { get; set; }
	public WBVar X { get; set; }
	public WBVar Y { get; set; }

	static WBVar Copy(WBVar v)
	{
		return new WBVar { Coeff = v.Coeff, Id = v.Id, Min = v.Min, Max = v.Max, OppId = v.OppId };
	}
}
