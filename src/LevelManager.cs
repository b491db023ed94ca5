/*
 * Loads scenes asynchronously and keeps GameManager's map index in step with the loaded scene,
 * where map n is scene n+1. Start waits three seconds, loads scene 1 as map 0 and shows the main
 * menu; ChangeLevel loads a map only when it differs, then state 1 joins a random room and state 2
 * opens the custom game list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour 
{
	public static LevelManager instance; 	
	public List<string> listLevel = new List<string>();
	
	public int pourcent;
	


	void Start()
	{
		instance = this;
		StartCoroutine(StartLevel());
	}


	IEnumerator StartLevel()
	{
		yield return new WaitForSeconds(3f);
		AsyncOperation async = Application.LoadLevelAsync(1);
		while (!async.isDone)
			yield return 0;
		
		GameManager.instance.map = 0;
		GuiInteraction.instance.HSPanelLoading(false);
		GuiInteraction.instance.HSPanelMainMenu(true);
		yield return 0;
	}

	public void ChangeLevel(int idNewLevel, int state)
	{
		// Requesting the current map skips loading and runs the state action at once.
		if (idNewLevel != GameManager.instance.map)
		{
			GuiInteraction.instance.HSPanelLoadingLevel(true);
			StartCoroutine(LoadNewLevelAsync(idNewLevel, state));
		}
		else
		{
			if (state == 1)
				MatchRandom.instance.JoinRandomRoom();
			else if (state == 2)
			{
				GuiInteraction.instance.HSPanelCustomGame(true);
				GuiInteraction.instance.GetRoomList(0);
			}
		}
	}
	


	IEnumerator LoadNewLevelAsync(int newLevel, int state)
	{
		AsyncOperation async = Application.LoadLevelAsync(newLevel + 1);
		while (!async.isDone)
			yield return 0;
		
		Debug.Log("New level loaded");
		yield return new WaitForSeconds(1);
		// If the loaded scene is not the requested one, the map comes from the actual scene; for
		// example, scene 3 gives map 2.
		if (Application.loadedLevel != newLevel + 1)
		{
			GameManager.instance.map = Application.loadedLevel - 1;
		}
		else
		{
			GameManager.instance.map = newLevel;
		}
		CamSpect.instance.ResetPosCam();
		
		GuiInteraction.instance.HSPanelLoadingLevel(false);
		if (state == 1)
			MatchRandom.instance.JoinRandomRoom();
		else if (state == 2)
		{
			GuiInteraction.instance.HSPanelCustomGame(true);
			GuiInteraction.instance.GetRoomList(0);
		}
		yield return 0;
	}
}
