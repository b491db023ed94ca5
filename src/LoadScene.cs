/*
 * Starts an asynchronous load of scene 1 on the first Update and logs when it finishes. Nothing
 * loads if that scene cannot be streamed yet.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour
{

	public bool isLoaded;
	
	private int scene = 1; 


	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (!isLoaded)
        {
            StartCoroutine(LoadLevel()); 
            // Set right after starting, so later frames never launch a second load coroutine.
            isLoaded = true;    
        }
	}
	
	private IEnumerator LoadLevel ()
    {
        //if the scene was found in the project's scenes
        if (Application.CanStreamedLevelBeLoaded(scene))
        {
            //load the level
            AsyncOperation async = Application.LoadLevelAsync(scene);

            //wait for thee level to load
            yield return async;

            //log load completion
            Debug.Log("Loading complete");
        }

        yield return 0;
    }

}
