/*
 * Serializable holder that ties one room entry's UI group to its name and player-count labels.
 */
using System;
using UnityEngine;

[Serializable]
public class CustomRoomInfo
{

	public GameObject roomInfoGroupGo;
	public UILabel roomLabelName;
	public UILabel roomLabelAmountPlayer;
}
