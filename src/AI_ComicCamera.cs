/*
 * Tilts the camera toward an angle taken from the device accelerometer, clamping x and y to ±1 so
 * target pitch and yaw stay within 12 degrees, with pitch shifted a further -7.
 */
using UnityEngine;

public class AI_ComicCamera : MonoBehaviour {

	private float rotateSpeed = 12.0f ;
	private Vector3 accelerate = Vector3.zero ;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		accelerate = Input.acceleration ;
		accelerate.z = 0.0f ;
		if( accelerate.y > 1 ){
			accelerate.y = 1 ;
		}
		if( accelerate.x > 1 ){
			accelerate.x = 1 ;
		}
		if( accelerate.y < -1 ){
			accelerate.y = -1 ;
		}
		if( accelerate.x < -1 ){
			accelerate.x = -1 ;
		}
		// A factor of 2·deltaTime eases only part of the way to the target each frame instead of
		// snapping.
		transform.rotation = Quaternion.Lerp( transform.rotation , 
			Quaternion.Euler( ( -accelerate.y * rotateSpeed )-7.0f , 
				accelerate.x * rotateSpeed , 
				0.0f ) , 
		2.0f * Time.deltaTime );
	}

}
