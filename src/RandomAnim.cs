/*
 * Plays the sprite after a random delay of up to one second.
 */
using UnityEngine;
using System.Collections;

public class RandomAnim : MonoBehaviour
{
	IEnumerator Start()
	{
		yield return new WaitForSeconds(Random.Range(0.0f,1f));
		GetComponent<tk2dAnimatedSprite>().Play();
	}
	void Update () 
	{
	
	}
}
