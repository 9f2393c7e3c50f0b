/*
 * Inspector settings for one named audio clip plus a hidden AudioSource slot.
 */
using UnityEngine;

[System.Serializable]
public class Sound {

	public string Name;
	public AudioClip clip;

	[Range(0f, 1f)]
	public float Volume;
	[Range(0.1f, 3f)]
	public float Pitch;

	public bool loop;

	[HideInInspector]
	public AudioSource source;
}
