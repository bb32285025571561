/// <summary>
/// The cell of a world point, counted in whole tiles from the origin. Compared by value, so two
/// positions made separately for the same cell are equal and hash alike.
/// </summary>
public struct GridPosition {
	public int x;
	public int y;

	//-------------------------------------------------------------------------
	public GridPosition(int x, int y) {
		this.x = x;
		this.y = y;
	}

	//-------------------------------------------------------------------------
	public static bool operator ==(GridPosition a, GridPosition b) {
		return a.x == b.x && a.y == b.y;
	}

	//-------------------------------------------------------------------------
	public static bool operator !=(GridPosition a, GridPosition b) {
		return !(a == b);
	}

	//-------------------------------------------------------------------------
	public override bool Equals(object other) {
		return other is GridPosition && this == (GridPosition)other;
	}

	//-------------------------------------------------------------------------
	public override int GetHashCode() {
		return x * 73856093 ^ y * 19349663;
	}
}
