/*
 * Grows an effect that follows the ship from its starting scale to that scale times m_ScaleFactor,
 * then hides it.
 */
using UnityEngine;

public class EmpExplosion : MonoBehaviour 
{
	Vector3 m_StartScale;
    public float m_ScaleFactor ;
	public float acceleration;
	private float currentTime;

    void OnEnable()
    {
        if (m_StartScale == Vector3.zero)
        {
            m_StartScale = transform.localScale;
        }
        else
        {
            transform.localScale = m_StartScale;
        }		
		currentTime = 0;
	}	
	
	// Update is called once per frame
	void Update () 
	{
		if(ShipController.instance != null)
		{
			transform.position = ShipController.instance.shipPosition;
			// Progress rises by acceleration per second, so 2 finishes in about half a second; it
			// pauses while there is no ship.
			currentTime += Time.deltaTime*acceleration;
			transform.localScale = Vector3.Lerp(m_StartScale,m_StartScale*m_ScaleFactor,currentTime);
			if(currentTime>1)
			{
				gameObject.SetActive(false);	
			}
		}
	}
	
}
