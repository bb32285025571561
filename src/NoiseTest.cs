/*
 * Fills a new texture once, at Start, with grayscale Perlin noise and shows it on this object's
 * material. The noise is sampled from the object's world position plus a random per-instance
 * offset.
 */
using UnityEngine;

public class NoiseTest : MonoBehaviour {

	public int pixWidth;
	public int pixHeight;
	public float xOrg;
	public float yOrg;
	public float scale = 1f;
	private Texture2D noiseTex;
	private Color[] pix;
	private Vector2 offset;
	// Use this for initialization
	void Start () {
		// The random offset moves each instance to a different region of the noise field.
		offset = Random.insideUnitCircle*100;
		noiseTex = new Texture2D(pixWidth,pixHeight);
		pix = new Color[noiseTex.width*noiseTex.height];
		renderer.material.mainTexture = noiseTex;
		CalcNoise ();
	}

	void CalcNoise(){
		xOrg = transform.position.x;
		yOrg = transform.position.y;
		for(float y =0; y < noiseTex.height; y++){
			for(float x =0; x < noiseTex.width;x++){
				// Float loop counters keep these divisions fractional; scale is the noise span
				// that the whole texture covers, so with width 256 and scale 1, x = 128 samples at
				// xOrg + 0.5.
				float xCoord = xOrg + x/noiseTex.width * scale;
				float yCoord = yOrg + y/noiseTex.height *scale;

				float sample = getFractalNoise(xCoord,yCoord); 
				// Pixels are stored row by row, which is the order SetPixels reads them in.
				pix[(int)(y*noiseTex.width + x)] = new Color(sample,sample,sample);                  
			}
		}
		noiseTex.SetPixels(pix);
		// Apply uploads the changed pixels so the material shows them.
		noiseTex.Apply();
	}

	private float getFractalNoise(float xCoord, float yCoord){
		return Mathf.PerlinNoise (xCoord + offset.x, yCoord + offset.y);
	}
}
