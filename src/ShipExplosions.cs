/*
 * Breaks the ship apart in three tiers of pieces as it is damaged, and restores them as it heals.
 * Awake caches each piece's local rotation and an outward direction from shipCenter. Explode takes
 * a stage from 0 to 3: it hides the active pieces in the tiers that stage removes, spawns a pooled
 * particle in each one's place, and reactivates the rest. Heal and OnEnable bring tiers back with
 * their starting rotations. OnDisable spawns a whole-ship particle when health is under 10
 * percent.
 */
using UnityEngine;


public class ShipExplosions : MonoBehaviour {

    // Used as the point that the ship explosions explode out from
    public GameObject shipCenter;

    private Vector3 direction;
    private Vector3[] _25startingPositions, _50startingPositions, _75startingPositions;
    /// <summary>
    /// Each piece's local rotation from Awake, reapplied whenever its tier is restored.
    /// </summary>
    private Quaternion[] _25startingRotations, _50startingRotations, _75startingRotations;
    /// <summary>
    /// Unit vectors in the XY plane from shipCenter to each piece, matched by index to the piece
    /// arrays; Awake fills them from local positions and UpdateDirections refreshes them from world
    /// positions.
    /// </summary>
    private Vector3[] _25explosionDirections, _50explosionDirections, _75explosionDirections;
    // Objects which make up the ship and are 25% of the ship to remove
    public GameObject[] _25PercentObjects;
    // Objects which make up the ship and are 50% of the ship to remove
    public GameObject[] _50PercentObjects;
    // Objects which make up the ship and are 75% of the ship to remove
    public GameObject[] _75PercentObjects;
    private ShipPiece[] _25PercentScript;
    private ShipPiece[] _50PercentScript;
    private ShipPiece[] _75PercentScript;
    public GameObject parent;

    public float forwardSpeed;
    public float distance;

    void Awake() {
        // Initialize arrays with correct sizes
        _25explosionDirections = new Vector3[_25PercentObjects.Length];
        _50explosionDirections = new Vector3[_50PercentObjects.Length];
        _75explosionDirections = new Vector3[_75PercentObjects.Length];
        _25startingPositions = new Vector3[_25PercentObjects.Length];
        _50startingPositions = new Vector3[_50PercentObjects.Length];
        _75startingPositions = new Vector3[_75PercentObjects.Length];
        _25startingRotations = new Quaternion[_25PercentObjects.Length];
        _50startingRotations = new Quaternion[_50PercentObjects.Length];
        _75startingRotations = new Quaternion[_75PercentObjects.Length];
        _25PercentScript = new ShipPiece[_25PercentObjects.Length];
        _50PercentScript = new ShipPiece[_50PercentObjects.Length];
        _75PercentScript = new ShipPiece[_75PercentObjects.Length];       
        for(int i = 0; i < _25PercentObjects.Length; i++) {
            _25startingPositions[i] = _25PercentObjects[i].transform.localPosition;
            _25startingRotations[i] = _25PercentObjects[i].transform.localRotation;          
            // Zeroing z keeps the direction flat; a piece sitting exactly on shipCenter gives a
            // zero vector, which Normalize leaves at zero.
            _25explosionDirections[i] = _25PercentObjects[i].transform.localPosition - shipCenter.transform.localPosition;
            _25explosionDirections[i] = new Vector3(_25explosionDirections[i].x, _25explosionDirections[i].y, 0);
            _25explosionDirections[i].Normalize();
        }
        for(int i = 0; i < _50PercentObjects.Length; i++) {
            _50startingPositions[i] = _50PercentObjects[i].transform.localPosition;
            _50startingRotations[i] = _50PercentObjects[i].transform.localRotation;
            _50explosionDirections[i] = _50PercentObjects[i].transform.localPosition - shipCenter.transform.localPosition;
            _50explosionDirections[i] = new Vector3(_50explosionDirections[i].x, _50explosionDirections[i].y, 0);
            _50explosionDirections[i].Normalize();
        }
        for(int i = 0; i < _75PercentObjects.Length; i++) {
            _75startingPositions[i] = _75PercentObjects[i].transform.localPosition;
            _75startingRotations[i] = _75PercentObjects[i].transform.localRotation;
            _75explosionDirections[i] = _75PercentObjects[i].transform.localPosition - shipCenter.transform.localPosition;
            _75explosionDirections[i] = new Vector3(_75explosionDirections[i].x, _75explosionDirections[i].y, 0);
            _75explosionDirections[i].Normalize();
        }
    }

    /// <summary>
    /// A re-enabled ship starts whole, with every tier active at its starting rotation.
    /// </summary>
    void OnEnable() {
        _25Percent(false);
        _50Percent(false);
        _75Percent(false);
    }

    private void UpdateDirections() {
        // Compute a direction of explosion for the pieces
        for(int i = 0; i < _25PercentObjects.Length; i++) {
            _25explosionDirections[i] = _25PercentObjects[i].transform.position - shipCenter.transform.position;
            _25explosionDirections[i] = new Vector3(_25explosionDirections[i].x, _25explosionDirections[i].y, 0);
            _25explosionDirections[i].Normalize();
        }
        for(int i = 0; i < _50PercentObjects.Length; i++) {
            _50explosionDirections[i] = _50PercentObjects[i].transform.position - shipCenter.transform.position;
            _50explosionDirections[i] = new Vector3(_50explosionDirections[i].x, _50explosionDirections[i].y, 0);
            _50explosionDirections[i].Normalize();
        }
        for(int i = 0; i < _75PercentObjects.Length; i++) {
            _75explosionDirections[i] = _75PercentObjects[i].transform.position - shipCenter.transform.position;
            _75explosionDirections[i] = new Vector3(_75explosionDirections[i].x, _75explosionDirections[i].y, 0);
            _75explosionDirections[i].Normalize();
        }
    }

    /// <summary>
    /// Lower values remove more: 0 removes all three tiers; 1 restores the 25 percent tier and
    /// removes the other two; 2 restores the first two and removes the 75 percent tier; 3 restores
    /// every tier. Other values do nothing.
    /// </summary>
    public void Explode(int percent) {
        switch(percent) {
            case 0:
                UpdateDirections();
                _25Percent(true);
                _50Percent(true);
                _75Percent(true);
                break;
            case 1:
                UpdateDirections();
                _25Percent(false);
                _50Percent(true);
                _75Percent(true);
                break;
            case 2:
                UpdateDirections();
                _25Percent(false);
                _50Percent(false);
                _75Percent(true);
                break;
            case 3:
                _25Percent(false);
                _50Percent(false);
                _75Percent(false);
                break;
        }
    }

    private void _25Percent(bool explode) {
        for(int i = 0; i < _25PercentObjects.Length; i++) {
            if(explode) {
                // Only pieces still active spawn a particle, so repeating the same stage spawns no
                // duplicates.
                if(_25PercentObjects[i].activeInHierarchy) {
                    FlyAway(_25PercentObjects[i], _25explosionDirections[i]);
                    _25PercentObjects[i].SetActive(false);
                }
            } else {
                // Restoring resets rotation and reactivates the piece even if it is already
                // active.
                _25PercentObjects[i].transform.localRotation = _25startingRotations[i];
                _25PercentObjects[i].SetActive(true);
            }
        }
    }

    private void _50Percent(bool explode) {
        for(int i = 0; i < _50PercentObjects.Length; i++) {
            if(explode) {            
                if(_50PercentObjects[i].activeInHierarchy) {
                    FlyAway(_50PercentObjects[i], _50explosionDirections[i]);
                    _50PercentObjects[i].SetActive(false);
                }
            } else {
                _50PercentObjects[i].transform.localRotation = _50startingRotations[i];
                _50PercentObjects[i].SetActive(true);
            }
        }
    }

    private void _75Percent(bool explode) {
        for(int i = 0; i < _75PercentObjects.Length; i++) {
            if(explode) {
                if(_75PercentObjects[i].activeInHierarchy) {
                    FlyAway(_75PercentObjects[i], _75explosionDirections[i]);
                    _75PercentObjects[i].SetActive(false);

                }
            } else {
                _75PercentObjects[i].transform.localRotation = _75startingRotations[i];
                _75PercentObjects[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// 0 and 3 restore every tier, 1 restores the 50 and 75 percent tiers, and 2 only the 75
    /// percent tier. The 25 percent tier is left as is for 1 and 2, and other values do nothing.
    /// </summary>
    public void Heal(int percent) {
        switch(percent) {
            case 0:
                _25Percent(false);
                _50Percent(false);
                _75Percent(false);
                break;
            case 1:
                _50Percent(false);
                _75Percent(false);
                break;
            case 2:
                _75Percent(false);
                break;
            case 3:
                _25Percent(false);
                _50Percent(false);
                _75Percent(false);
                break;
        }
    }
    
    /// <summary>
    /// Fetches a pooled particle by the piece's name and places it at the piece's world position
    /// and rotation, so the pool needs an entry under every piece's name.
    /// </summary>
    private void FlyAway(GameObject piece, Vector3 pieceDirection) {

        GameObject spawnedObject = SpawnPool.instance.GetParticle(piece.name);
        spawnedObject.SetActive(true);
        spawnedObject.transform.position = piece.transform.position;
        spawnedObject.transform.rotation = piece.transform.rotation;

    }

	/// <summary>
	/// If health is below 0.1 when this object is disabled, a particle found under this object's
	/// name is spawned in its place; this is skipped when no Stats instance exists.
	/// </summary>
	void OnDisable () {
        if(Stats.instance != null) {
            if(Stats.instance.GetHealthPercentage() < 0.1f) {
                GameObject explosion = SpawnPool.instance.GetParticle((transform.name));
                explosion.SetActive(true);
                explosion.transform.position = transform.position;
                explosion.transform.rotation = transform.rotation;
            }
        }
	}
}
