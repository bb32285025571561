/*
 * Keeps a loading overlay alive across scene loads while GamePlay loads. Update cycles a dots
 * suffix and a random loading line, and requests the load on its first frame. Once both SplashDone
 * and DoneSpawning have run, it fades logo, text and background together. When the background is
 * transparent, it removes the component.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	bool runOnce = false;
	public Camera mainCamera;
	public GameObject logo;
	public GameObject funnyText;
	SpriteRenderer spriteRenderer;
	SpriteRenderer logoRenderer;
	TextMesh funnyTextMesh;
	bool fade = false;
	bool splash = false;
	float time;
	float changeTextTime;
	string selectedText;
	string dots = "...";

	//Funny Loading Text
	//string[] to hold list of funny loading
	public string[] funnyLoadingText;
	void Awake ()
	{
		spriteRenderer = GetComponent<SpriteRenderer>(); 
		logoRenderer = logo.GetComponent<SpriteRenderer>();
		funnyTextMesh = funnyText.GetComponent<TextMesh>();

		//Align the text box to the bottom
		Vector3 screenWorldPos = 
			mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.05f));
		funnyText.transform.position = new Vector3(screenWorldPos.x, screenWorldPos.y, funnyText.transform.position.z);

		runOnce = false;
		fade = false;
		splash = false;
		DontDestroyOnLoad(this);
		funnyText.renderer.sortingLayerName = "Loading";
		// funnyLoadingText must hold at least one entry.
		selectedText = funnyLoadingText[0];
	}
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if(time > 0.5f){
			time = 0.0f;
			dots += ".";
			// "...." is cleared, so the suffix shows nothing, then one, two and three dots, each
			// for 0.5 s.
			if(dots.Contains("...."))
				dots = string.Empty;
		}
		changeTextTime += Time.deltaTime;
		if(changeTextTime > 2.5f){
			changeTextTime = 0.0f;
			selectedText = funnyLoadingText[Random.Range(0, funnyLoadingText.Length)];
		}
		funnyTextMesh.text = selectedText + dots;

		if(!runOnce)
		{
			Application.LoadLevel("GamePlay");
			runOnce = true;
		}
		if(fade && splash)
		{
			// Each layer loses 2 alpha per second, so a fully opaque overlay fades in about 0.5 s.
			logoRenderer.SetAlpha(logoRenderer.color.a - Time.deltaTime*2.0f);
			funnyText.renderer.material.color = new Color(funnyText.renderer.material.color.r, funnyText.renderer.material.color.g, funnyText.renderer.material.color.b, funnyText.renderer.material.color.a - Time.deltaTime*2.0f);
			spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, spriteRenderer.color.a - Time.deltaTime*2.0f);
			if(spriteRenderer.color.a<=0)
				Destroy(this);
		}
	}
	public void SplashDone()
	{
		splash = true;
	}
	void DoneSpawning()
	{
		fade = true;
	}
}
