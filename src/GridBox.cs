/*
 * Holds the spawnable objects of one grid cell, keyed by their key, and switches them between
 * awake and asleep as a group. MakeAwake and MakeSleep are coroutines that spread the work over
 * frames and hold valid at false until they finish, so other code can see that a switch is in
 * progress. AddGameObject puts a new object straight into the box's current state. MakeSleep hands
 * objects that have moved into another cell to GridController instead of putting them to sleep.
 */
using System.Collections;
using System.Collections.Generic;

//-------------------------------------------------------------------------
public class GridBox {
  public enum State {
     Awake,
     Sleep
   };
   
   private Dictionary<int, SpawnableGameObject> objectsInGrid;
   
   private State state;
   
   private GridPosition gridPosition;
   
   public bool valid = true;
   
   /// <summary>
   /// Shared by all boxes, so GridID numbers boxes 0, 1, 2 in construction order.
   /// </summary>
   private static int IdCount;
   
   public int GridID;

	//-------------------------------------------------------------------------
   public GridBox(GridPosition gridPosition) {
     GridID = IdCount++;
     this.gridPosition = gridPosition;
     
     state = State.Sleep;
     objectsInGrid = new Dictionary<int, SpawnableGameObject>();
   }
   
	//-------------------------------------------------------------------------
   public bool isAwake() {
     if(state == State.Awake) {
       return true;
     }
     return false;
   }
   
	//-------------------------------------------------------------------------
   public GridPosition GetGridPosition() {
     return gridPosition;
   }
   
	//-------------------------------------------------------------------------
   public IEnumerator MakeAwake() {
	   valid = false;
	   // The counter reaches 6 after the sixth object and triggers a yield, so objects wake in
	   // batches of six per frame.
	   int coroutineReturnCount = 0;
	   if (state != GridBox.State.Awake) {
		   state = GridBox.State.Awake;
		   foreach(SpawnableGameObject spawnedObject in objectsInGrid.Values) {
			  spawnedObject.MakeAwake();
			  spawnedObject.gridBox = this;
			  coroutineReturnCount++;
			  if(coroutineReturnCount > 5) {
				  coroutineReturnCount = 0;
				  yield return null;
			  }
		   }
	   }
	   valid = true;
   }
   
	//-------------------------------------------------------------------------
   public IEnumerator MakeSleep() {
	   valid = false;
	   
	   if(state != State.Sleep) {
		   state = State.Sleep;
		   
		   foreach(SpawnableGameObject spawnedObject in objectsInGrid.Values) {
			   if(spawnedObject.getGridPosition() == gridPosition) {
				   spawnedObject.MakeSleep();
			   }
			   else {
				   GridController.instance.TransferToFromGrid(spawnedObject);
			   }
			   // Unlike waking, sleeping yields after every object.
			   yield return null;
		   }
	   }
	   valid = true;
   }
   
	//-------------------------------------------------------------------------
   public void AddGameObject(SpawnableGameObject spawnedObject) {
     spawnedObject.gridBox = this;
     switch(state) {
       case State.Awake:
          spawnedObject.MakeAwake();
          break;
       case State.Sleep:
          spawnedObject.MakeSleep();
          break;
     }
     // Keys must be unique within a box; the object is woken or slept before this Add, which
     // throws on a duplicate key.
     objectsInGrid.Add(spawnedObject.key, spawnedObject);
   }
    
	//-------------------------------------------------------------------------
   public void RemoveGameObject(SpawnableGameObject spawnedObject) {
     objectsInGrid.Remove(spawnedObject.key);
   }
   
	//-------------------------------------------------------------------------
   public bool HasGameObjectKey(int key) {
      return objectsInGrid.ContainsKey(key);
   }
}
