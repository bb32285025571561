/*
 * On/off switch for the hints setting. Two child objects show the state; a click flips it and
 * saves it through GameSaveManager, and OnEnable reloads it from the save. GetState and SetState
 * let OptionsMenu read and set it.
 */
using UnityEngine;

public class Toggle : MonoBehaviour {

    public MouseClicked mouseclick;
    public GameObject on;
    public GameObject off;
    
    private bool isOn;


    void OnEnable()
    {
        this.isOn = GameSaveManager.instance.GetHints();

        if (isOn)
        {
            this.off.SetActive(false);
            this.on.SetActive(true);
        }
        else
        {
            this.off.SetActive(true);
            this.on.SetActive(false);
        }
    }

    void Update()
    {
        if (mouseclick.IsMouseDown())
        {
            this.isOn = !this.isOn;

            if (this.isOn)
            {
                this.off.SetActive(false);
                this.on.SetActive(true);

                GameSaveManager.instance.SetHints(true);

                print("Toggle: ON");
            }
            else
            {
                this.off.SetActive(true);
                this.on.SetActive(false);

                GameSaveManager.instance.SetHints(false);

                print("Toggle: OFF");
            }
        }
    }

    public bool GetState()
    {
        return this.isOn;
    }

    /// <summary>
    /// Updates only isOn and the shown objects, without saving; OptionsMenu's Update writes
    /// GetState back every frame.
    /// </summary>
    public void SetState(bool state)
    {
        this.isOn = state;

        if (this.isOn)
        {
            this.off.SetActive(false);
            this.on.SetActive(true);
        }
        else
        {
            this.off.SetActive(true);
            this.on.SetActive(false);
        }
    }
}
