/*
 * Rescales the main menu and the HUD whenever the screen size or the view-scale slider changes,
 * and sizes a box collider to the camera's visible area. The scale is 0.8 plus 0.2 times the
 * slider amount, so an amount of 0 gives 0.8 and an amount of 1 gives 1.0.
 */
using UnityEngine;

public class ResolutionChangeController : MonoBehaviour {
	public MainMenuController mainMenu;
	public HUD hud;
	public BoxCollider2D box;
	private int oldHight;
	private int oldWidth;
	public SeekBar scaleSlider;
	private float scale;

	void OnEnable()
	{
		scale = 0.8f + GameSaveManager.instance.GetPov()*0.2f;
		scaleSlider.SetAmount(GameSaveManager.instance.GetPov());
	}

	void Update()
	{
		// oldHight and oldWidth start at zero, so the first Update always applies the scale and
		// sizes the box.
		if(oldHight != Screen.height || oldWidth != Screen.width)
		{
			mainMenu.AdjustForResolution(scale);
			hud.AdjustForResolution(scale);
			oldHight = Screen.height;
			oldWidth = Screen.width;

			float width  = Vector2.Distance(Camera.main.ViewportToWorldPoint((new Vector2(0,0))),Camera.main.ViewportToWorldPoint((new Vector2(1,0))));
			float height = Vector2.Distance(Camera.main.ViewportToWorldPoint((new Vector2(0,0))),Camera.main.ViewportToWorldPoint((new Vector2(0,1))));
			box.size = new Vector2(width,height);
		}	
		// A slider change is applied at once and also saved through SetPov.
		if(scale != 0.8f + scaleSlider.GetAmount()*0.2f)
		{
			scale = 0.8f + scaleSlider.GetAmount()*0.2f;
			mainMenu.AdjustForResolution(scale);
			hud.AdjustForResolution(scale);
			GameSaveManager.instance.SetPov(scaleSlider.GetAmount());
		}
	}
}
