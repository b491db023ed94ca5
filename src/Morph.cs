using UnityEngine;

public class Morph : MonoBehaviour {
	// The prop's models; one shows at a time.
	public GameObject[] models;
	public int idMorph;

	public void MorphMe(int id){
		idMorph = id;
		for(int i = 0; i < models.Length; i++){
			models[i].SetActive(i == id);
		}
	}

	public void ChangeFromOwner(){
		if(GetComponent<PhotonView>().isMine){
			GuiInteraction.instance.ChangeTypeMorph(models[idMorph].name);
		}
	}
}
