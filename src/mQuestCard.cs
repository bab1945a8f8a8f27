/// <summary>
/// A quest card entry: its id and its cells array, null until set.
/// </summary>
public class mQuestCard
{
	public int id;
	public mQuestCell[] cellsList;
}
