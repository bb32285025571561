/*
 * Checks that QuickSort, in plain and modified form, and InsertionSort order Node lists by
 * ascending distance, with a LINQ-sorted copy as the expected result.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class SortingTests
{
	static List<Node> Nodes(params float[] distances)
	{
		return distances.Select(d => new Node(null, d)).ToList();
	}

	static float[] Distances(List<Node> nodes)
	{
		return nodes.Select(n => n.distance).ToArray();
	}

	[Fact]
	public void QuickSortAndInsertionSortOrderNodesByDistance()
	{
		// Thirteen values, including a repeated 7 and a fraction, so the sorts must handle
		// duplicates and non-integers.
		float[] distances = { 9, 3, 14, 1, 7, 7, 12, 0.5f, 20, 4, 11, 2, 16 };
		float[] expected = distances.OrderBy(d => d).ToArray();

		Assert.Equal(expected, Distances(new QuickSort(Nodes(distances), false).GetSorted()));
		Assert.Equal(expected, Distances(new QuickSort(Nodes(distances), true).GetSorted()));
		Assert.Equal(expected, Distances(new InsertionSort(Nodes(distances), 0, distances.Length - 1).GetSortedArray()));
	}

	[Fact]
	public void ModifiedQuickSortUsesInsertionSortForShortListsButKeepsItsLabel()
	{
		QuickSort sort = new QuickSort(Nodes(5, 1, 3), true);

		Assert.Equal(new float[] { 1, 3, 5 }, Distances(sort.GetSorted()));
		Assert.Equal("Modified Quick Sort", sort.GetSortingType());
	}

	[Fact]
	public void InsertionSortLeavesItemsOutsideItsRangeAlone()
	{
		List<Node> nodes = Nodes(9, 4, 3, 2, 0);
		// The bounds are inclusive: indices 1 to 3 become 2, 3, 4 while 9 and 0 stay put. The sort
		// changes the passed list in place.
		new InsertionSort(nodes, 1, 3);

		Assert.Equal(new float[] { 9, 2, 3, 4, 0 }, Distances(nodes));
	}
}
