/*
 * Plain data holder for two parallel arrays of dialog strings, with no behavior.
 */
using UnityEngine;

public class Class_StatusDialog
{
	public string[] CHI_Dialog;
	public string[] ENG_Dialog;
}
