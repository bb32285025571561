/*
 * Scrolls a content transform vertically inside a window when the content, measured TopOfScroll to
 * BottomOfScroll, is taller than the window, measured TopOfWindow to BottomOfWindow; it does
 * nothing while the loading notice is displayed. A touch drags the content from where it stood
 * when the touch began, and after release the last drag speed decays by 4 units per second until
 * it drops below 1 and stops. The mouse wheel also moves it, and an optional SeekBar is kept in
 * step both ways. ApplyScrollLimit keeps local y between -0.4 and the overflow height divided by
 * scale's y scale, minus 0.4.
 */
using UnityEngine;

public class MenuScroll : MonoBehaviour {
	
	public Transform BottomOfScroll;
	public Transform TopOfScroll;
	
	public Transform BottomOfWindow;
	public Transform TopOfWindow;

	public Transform scale;
	
	private Vector2 startingMousePosition;
	private float scrollDistance = 0;
	private float currentScrollDistance = 0;
	private float speed = 0;
	private float time = 0;

	
	
	private Vector2 startingPosition;
	private Vector2 oldPosition;

	public SeekBar seekBar;

	private float distance;
	private Vector2 ScrollTouchOrigin;
	/// <summary>
	/// True means the next touch starts a new drag and records a fresh origin.
	/// </summary>
	private bool touch = true;

	void Start()
	{
	}
	void OnEnable(){
		transform.localPosition = new Vector3(transform.localPosition.x, -0.4f);
	}
	void OnDisable()
	{

	}


	
	// Update is called once per frame
	void Update () {

		if(LoadingNotification.instance.isDisplayed() == false){
			
			distance = Vector2.Distance(TopOfScroll.position, BottomOfScroll.position);
			
			if(distance > Vector2.Distance(TopOfWindow.position, BottomOfWindow.position)){
				
				time += Time.deltaTime;
				
				if(Input.touchCount > 0){
					for(int i = 0; i < Input.touches.Length; i++){
						if(touch){
							startingMousePosition = Camera.main.ScreenToWorldPoint(Input.touches[i].position);
							currentScrollDistance = transform.localPosition.y;
							// The timer restarts at 0.1 for each drag, so speed is distance over
							// elapsed time plus 0.1 and never divides by zero: a 1.2 unit drag
							// over 0.3 seconds gives 1.2 / 0.4 = 3 units per second, which then
							// decays below 1 in 0.5 seconds after release.
							time = .1f;
							touch = false;
						}
						scrollDistance = Camera.main.ScreenToWorldPoint(Input.touches[i].position).y - startingMousePosition.y;
						
						transform.localPosition = new Vector3(transform.localPosition.x, scrollDistance + currentScrollDistance);
						
						ApplyScrollLimit();
						
						if(scrollDistance == 0){
							scrollDistance = .1f;
						}
						speed = scrollDistance/time;
					}
				}else{
					touch = true;
					if(speed != 0){
						if(speed < 0)
						{
							speed += Time.deltaTime * 4;
							if(speed >= 0){
								speed = 0;
							}
						}else{
							
							speed -= Time.deltaTime * 4;
							if(speed <= 0){
								speed = 0;
							}
						}
						
						if((Mathf.Abs(speed) < 1)){
							speed = 0;
						}
						transform.localPosition += new Vector3(0, speed * Time.deltaTime);
						ApplyScrollLimit();
					}
				}


				//Apply scroll if there is a seekbar attach
				if(seekBar != null){
					// If the content moved this frame its position is pushed to the seek bar;
					// otherwise position is taken from the seek bar, so dragging the bar moves the
					// content. With an overflow of 2 and scale 1, y = 0.6 gives (0.6 + 0.4) / 2 =
					// 0.5.
					if(oldPosition != (Vector2)transform.localPosition){
						seekBar.SetAmount((transform.localPosition.y + 0.4f) / ((distance - Vector2.Distance(TopOfWindow.position, BottomOfWindow.position))* (1/scale.localScale.y)));
					}else{
						transform.localPosition = new Vector2(transform.localPosition.x, ((distance - Vector2.Distance(TopOfWindow.position, BottomOfWindow.position))* (1/scale.localScale.y)) * (seekBar.GetAmount()) - .4f);
					}
					oldPosition = transform.localPosition;
				}
				// A positive wheel value moves the content down by 4 units per unit of axis input.
				transform.localPosition -= new Vector3(0, 4 * Input.GetAxis("Mouse ScrollWheel"));
				
				
				ApplyScrollLimit();
			}
		}
	}
	
	private void ApplyScrollLimit(){
		if(transform.localPosition.y < -(0.4f)){
			transform.localPosition = new Vector3(transform.localPosition.x, -(0.4f));
			
		}
		
		// The upper limit is the overflow height converted into local units by dividing by scale's
		// y scale, then shifted by the same 0.4 used as the lower limit.
		if(transform.localPosition.y >= (distance - Vector2.Distance(TopOfWindow.position, BottomOfWindow.position))* (1/scale.localScale.y) - .4f){
			
			transform.localPosition = new Vector3(transform.localPosition.x, (distance - Vector2.Distance(TopOfWindow.position, BottomOfWindow.position))* (1/scale.localScale.y) - .4f);
		} 
	}
}
