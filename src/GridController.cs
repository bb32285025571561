using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Streams the world in square cells around the player. Each cell's GridBox is made and filled by
/// the spawner the first time the player comes within reach; cells in reach are woken and cells
/// left behind are put to sleep. Records added, removed or moved between cells go into their
/// boxes, waiting while a box is being filled, woken or put to sleep.
/// </summary>
public class GridController : MonoBehaviour {

	public static GridController instance;

	/// <summary>
	/// Side of a cell. The spawner works in half cells of 7.5, so it must stay 15.
	/// </summary>
	public float tileSize = 15;

	/// <summary>
	/// A cell whose centre comes this close to the player is made, filled and woken.
	/// </summary>
	public float awakeDistance = 40;

	/// <summary>
	/// An awake cell whose centre is farther than this from the player is put to sleep. With the
	/// half diagonal of a cell (10.6) this keeps every awake object inside the pool's 60 unit cull.
	/// </summary>
	public float sleepDistance = 45;

	private Dictionary<GridPosition, GridBox> grid;

	/// <summary>
	/// Boxes the spawner has filled (or is filling); a box made by addToGrid is filled later.
	/// </summary>
	private HashSet<GridBox> filled;

	private List<GridBox> awakeBoxes;

	/// <summary>
	/// Changes for boxes that were busy; each is made once its box is valid again.
	/// </summary>
	private List<PendingChange> pending;

	/// <summary>
	/// Keys of records removed for good this run.
	/// </summary>
	private HashSet<int> removed;

	private class PendingChange {
		public GridBox gridBox;
		public SpawnableGameObject spawnedObject;
		public bool add;

		public PendingChange(GridBox gridBox, SpawnableGameObject spawnedObject, bool add) {
			this.gridBox = gridBox;
			this.spawnedObject = spawnedObject;
			this.add = add;
		}
	}

	//-------------------------------------------------------------------------
	void Awake() {
		instance = this;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Forgets every box and record of the last run and stops the fills, wakes and sleeps still
	/// running.
	/// </summary>
	public void Start() {
		StopAllCoroutines();
		grid = new Dictionary<GridPosition, GridBox>();
		filled = new HashSet<GridBox>();
		awakeBoxes = new List<GridBox>();
		pending = new List<PendingChange>();
		removed = new HashSet<int>();
	}

	//-------------------------------------------------------------------------
	void Update() {
		ApplyPending();

		if(MenuController.instance.GamePlaying() && SpawnPool.instance.doneLoading) {
			Vector2 playerPosition = MenuController.instance.player.transform.position;

			// Puts to sleep the awake cells the player has left behind.
			for(int i = awakeBoxes.Count - 1; i >= 0; i--) {
				GridBox gridBox = awakeBoxes[i];
				if(gridBox.valid && gridBox.isAwake() && Vector2.Distance(GridCenter(gridBox.GetGridPosition()), playerPosition) > sleepDistance) {
					awakeBoxes.RemoveAt(i);
					StartCoroutine(gridBox.MakeSleep());
				}
			}

			// Makes, fills and wakes the cells in reach.
			GridPosition playerCell = realWorldPositionToGridPosition(playerPosition);
			int reach = Mathf.FloorToInt(awakeDistance / tileSize) + 1;
			for(int x = -reach; x <= reach; x++) {
				for(int y = -reach; y <= reach; y++) {
					GridPosition gridPosition = new GridPosition(playerCell.x + x, playerCell.y + y);
					Vector2 center = GridCenter(gridPosition);
					if(Vector2.Distance(center, playerPosition) <= awakeDistance) {
						GridBox gridBox = GetGridBox(gridPosition);
						if(!filled.Contains(gridBox) && gridBox.valid) {
							filled.Add(gridBox);
							StartCoroutine(NormalSpawnScript.instance.spawnGridBox(gridBox, center));
						}
						if(gridBox.valid && !gridBox.isAwake()) {
							awakeBoxes.Add(gridBox);
							StartCoroutine(gridBox.MakeAwake());
						}
					}
				}
			}
		}
	}

	//-------------------------------------------------------------------------
	public GridPosition realWorldPositionToGridPosition(Vector2 position) {
		return new GridPosition(Mathf.FloorToInt(position.x / tileSize), Mathf.FloorToInt(position.y / tileSize));
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Cell (0, 0) is centred on (7.5, 7.5).
	/// </summary>
	private Vector2 GridCenter(GridPosition gridPosition) {
		return new Vector2(gridPosition.x * tileSize + tileSize / 2, gridPosition.y * tileSize + tileSize / 2);
	}

	//-------------------------------------------------------------------------
	private GridBox GetGridBox(GridPosition gridPosition) {
		GridBox gridBox;
		if(!grid.TryGetValue(gridPosition, out gridBox)) {
			gridBox = new GridBox(gridPosition);
			grid.Add(gridPosition, gridBox);
		}
		return gridBox;
	}

	//-------------------------------------------------------------------------
	public void addToGrid(SpawnableGameObject spawnedObject) {
		addToGrid(spawnedObject, false);
	}

	/// <summary>
	/// Puts the record into the box of its cell. SectorBoarders passes true for wall rocks; they go
	/// in the same way.
	/// </summary>
	public void addToGrid(SpawnableGameObject spawnedObject, bool boarder) {
		Change(GetGridBox(spawnedObject.getGridPosition()), spawnedObject, true);
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Takes the record out of its box for good; a move still waiting for it is dropped.
	/// </summary>
	public void RemoveFromGrid(SpawnableGameObject spawnedObject) {
		removed.Add(spawnedObject.key);
		pending.RemoveAll(change => change.add && change.spawnedObject == spawnedObject);
		if(spawnedObject.gridBox != null) {
			Change(spawnedObject.gridBox, spawnedObject, false);
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Moves a record that has drifted out of its box into the box of the cell it is in now.
	/// </summary>
	public void TransferToFromGrid(SpawnableGameObject spawnedObject) {
		if(removed.Contains(spawnedObject.key)) {
			return;
		}
		GridBox newBox = GetGridBox(spawnedObject.getGridPosition());
		GridBox oldBox = spawnedObject.gridBox;
		if(newBox == oldBox) {
			return;
		}
		if(oldBox != null) {
			Change(oldBox, spawnedObject, false);
		}
		Change(newBox, spawnedObject, true);
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Makes the change now if the box is valid, or once it is valid again.
	/// </summary>
	private void Change(GridBox gridBox, SpawnableGameObject spawnedObject, bool add) {
		if(gridBox.valid) {
			Apply(gridBox, spawnedObject, add);
		}
		else {
			pending.Add(new PendingChange(gridBox, spawnedObject, add));
		}
	}

	//-------------------------------------------------------------------------
	private void Apply(GridBox gridBox, SpawnableGameObject spawnedObject, bool add) {
		if(add) {
			if(!removed.Contains(spawnedObject.key) && !gridBox.HasGameObjectKey(spawnedObject.key)) {
				gridBox.AddGameObject(spawnedObject);
			}
		}
		else {
			gridBox.RemoveGameObject(spawnedObject);
		}
	}

	//-------------------------------------------------------------------------
	private void ApplyPending() {
		for(int i = 0; i < pending.Count; i++) {
			if(pending[i].gridBox.valid) {
				PendingChange change = pending[i];
				pending.RemoveAt(i);
				i--;
				Apply(change.gridBox, change.spawnedObject, change.add);
			}
		}
	}
}
