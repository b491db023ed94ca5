using UnityEngine;

public class KeepMeAlive : MonoBehaviour 
{
	void Awake()
	{
		// Keeps this object through every scene load, including the arena switches done by the
		// level loader.
		DontDestroyOnLoad (gameObject);
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
