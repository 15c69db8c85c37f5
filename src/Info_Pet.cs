/*
 * A PetInfo table row; GameDataTable fills its fields by header name.
 */
using UnityEngine;

public class Info_Pet {
	public int IPET_ID;
	public int IPET_Type;
	public int IPET_QuestionType;
	public int IPET_Grow;
}
