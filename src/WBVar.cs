/// <summary>
/// One unknown of a force along one axis. OppId is -1 unless the variable is the far end of a
/// link, in which case it names the variable it shares a column with.
/// </summary>
public class WBVar
{
	public int Coeff { get; set; }
	public int Id { get; set; }
	public int Min { get; set; }
	public int Max { get; set; }
	public int OppId { get; set; }
}
