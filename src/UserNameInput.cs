using UnityEngine;

/// <summary>
/// Draws the user name text field on the main menu only, sized relative to a 1280-pixel-wide
/// reference screen.
/// </summary>
public class UserNameInput : MonoBehaviour {
	private float scale ;
	
	public GUIStyle myStyle;
	public int font;
	
	public float width, height;
	
	//The default name
	private string _default = "Enter User Name";	
	//The player name
	private string _player_name = string.Empty;
	
	public float Xposition = 0.4f;
	public float Yposition = 0.4f;
	
	void OnEnable(){
		_player_name = GameSaveManager.instance.GetUserName();
	}
	
	void OnGUI() {
		if (MenuController.instance.currentState == MenuController.MenuState.MainMenu) {
			// At 1920 pixels wide this gives 1.5, so a font of 20 becomes size 30.
			scale = Screen.width /1280f;
			myStyle.fontSize = (int)(scale * font);
			//Create a text field:
			GUI.SetNextControlName("player_name");			
			myStyle.fixedWidth = width *scale;
			myStyle.fixedHeight = height *scale;
			
			_player_name = GUI.TextField(new Rect(Screen.width * Xposition, Screen.height * Yposition, 400f*scale, 60f*scale), _player_name, myStyle);
			
			/*
			Check if the name was changed.
			if not, the player name will be the default which is "Enter User Name".
			*/
			if (!_player_name.Equals(_default) && !_player_name.Equals(string.Empty)){
				// The name is stored in lower case, and only when it is neither the placeholder
				// nor empty.
				GameSaveManager.instance.SetUserName(_player_name.ToLower());
			}
			
			//If the character is not focused and the name is the default name,
			//clear it
			if (Event.current.type == EventType.Repaint){
				if (GUI.GetNameOfFocusedControl() == "player_name") {
					if (_player_name == _default)
						_player_name = string.Empty;
				}
				else {
					if (_player_name == string.Empty)
						_player_name = _default;
				}
			}
		}
	}
}
