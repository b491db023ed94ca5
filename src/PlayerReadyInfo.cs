/*
 * Serializable group of UI references showing one player's name and ready sprite.
 */
using UnityEngine;

[System.Serializable]
public class PlayerReadyInfo
{
	public GameObject playerInfoGroupGO;
	public UILabel playerLabelUsername;
	public UISprite playerReadySprite;
}
