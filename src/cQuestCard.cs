using Debug = DebugUtility.Debug;

/// <summary>
/// The quest cards of each table, 12 cells a card
/// </summary>
public static class cQuestCard
{
	private const int CELLS_COUNT = 12;

	//Set when a bronze key was bought to open a cell
	public static bool isCellPurchased = false;
	public static int cardsTableId = 0;
	//Opened cells of each table: 0 ocean, 1 jungle
	public static int[] revealedCells = new int[2];

	/// <summary>
	/// Opens one more of the table's quest cells.
	/// </summary>
	public static void RevealCell(int tableId)
	{
		if(revealedCells[tableId] < CELLS_COUNT)
		{
			++revealedCells[tableId];
		}
		isCellPurchased = false;
		Debug.Log("Quest cells open on table " + tableId + ": " + revealedCells[tableId]);
	}
}
