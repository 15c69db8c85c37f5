/*
 * Chooses a pet's texture from Resources and records an illustration entry along the way. The
 * Data_Pet overload maps the stored life stage into the range 1–3. It takes the status from
 * PetStatusManager, registers that combination with PlayerInfo, and then calls the int overload.
 * That overload builds the resource path from the pet info's type number.
 */
using UnityEngine;

public class VELNOLOR_Cache :  MonoBehaviour {
	public static VELNOLOR_Cache Share;
	
	int tempLifeStage = 0;
	int tempPetStatus = 0;
	string tempPathString;
	
	#region Common
	public void mAwake()
	{
		Share = this;
	}
	#endregion

	public Texture GetPetTexture(Data_Pet _pet)
	{
		// Stage 0 becomes 1, 1 becomes 2, and anything from 2 upward becomes 3, so a stage outside
		// the asset range still finds a texture.
		tempLifeStage = Mathf.Clamp(_pet.PET_LifeStage + 1, 1, 3);
		tempPetStatus = (int)PetStatusManager.thePetStatus(_pet);
		PlayerInfo.Share.AddIllustrator(_pet.PET_TypeID, tempLifeStage, tempPetStatus);
		return GetPetTexture(_pet.PET_TypeID, tempLifeStage, tempPetStatus);
	}

	public Texture GetPetTexture(int _petID, int _lifeStage, int _status)
	{
		Info_Pet tempInfo = GameDataTable.Share.GetPetInfo(_petID);
		// A type other than 1, 2 or 3 falls back to one fixed rabbit texture, whatever the stage
		// and status.
		if (tempInfo.IPET_Type == 1)
			return Resources.Load<Texture>("Textures/Pet/rabbit_"+_lifeStage+"_"+_status);
		else if (tempInfo.IPET_Type == 2)
			return Resources.Load<Texture>("Textures/Pet/penguin_"+_lifeStage+"_" + _status);
		else if (tempInfo.IPET_Type == 3)
		    return Resources.Load<Texture>("Textures/Pet/polarbear_"+_lifeStage+"_" + _status);
		else
			return Resources.Load<Texture>("Textures/Pet/rabbit_1_1");
	}
}
