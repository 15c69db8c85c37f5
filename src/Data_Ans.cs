/*
 * Plain record pairing an answer string with an integer status; no behavior.
 */
using UnityEngine;

public class Data_Ans {
	public string Answer;
	public int Status;
}
