/*
 * Plays the object's audio when it moves horizontally, unless sound effects are muted or the clip
 * is already playing.
 */
using UnityEngine;

public class CatcherSE : MonoBehaviour 
{
	private Vector3 Position;

	void Start () 
	{
		Position = transform.position;
	}
	
	void Update ()
	{
		// Copying the current y first means vertical movement alone never counts as movement.
		Position.y = transform.position.y;
		if (Position != transform.position )
		{
			if( SoundManager.getInstance ().isSEMute() == false && audio.isPlaying == false) 
			{
				audio.Play();
			}
			Position = transform.position;
		}
	}
}
