/// <summary>
/// Holds five player statistics and flattens them, with the ints widened to float, into an array
/// ordered Total, TotalGet, TotalFailed, Percent, Treasures.
/// </summary>
public class PlayerInfo
{
	public int Total;
	public int TotalGet;
	private int TotalFailed;
	private float Percent;
	private int Treasures;

	public PlayerInfo(int total, int totalGet, int totalFailed, float percent, int treasures)
	{
		Total = total;
		TotalGet = totalGet;
		TotalFailed = totalFailed;
		Percent = percent;
		Treasures = treasures;
	}

	public float[] getDataArray()
	{
		return new float[] { Total, TotalGet, TotalFailed, Percent, Treasures };
	}
}
