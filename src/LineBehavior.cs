/*
 * Fades the material's alpha by 4 per second, about 0.25 s from opaque, then destroys the object.
 */
using UnityEngine;

public class LineBehavior : MonoBehaviour {

	public Color myCol;
	void Start()
	{
		myCol = renderer.material.color;
	}
	void Update()
	{
		if(myCol.a > 0){
			myCol.a -= 4.0f * Time.deltaTime;
			renderer.material.color = myCol;
		}else{
			Destroy(gameObject);
		}
	}
}
