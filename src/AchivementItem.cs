using UnityEngine;

/// <summary>
/// Shows an achievement as unlocked or dimmed, refreshed each time it is enabled.
/// </summary>
public class AchivementItem : MonoBehaviour {
	public TextMesh lockText;
	public SpriteRenderer icon;
	public int index;
	// Use this for initialization
	void OnEnable () {
		if(GameSaveManager.instance.Achievement(index))
		{
			lockText.text = "unlocked";
			icon.color = new Color(1f,1f,1f,1f);
		}else{
			lockText.text = "locked";
			// Locked icons are greyed and half transparent.
			icon.color = new Color(.3f,.3f,.3f,0.5f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
