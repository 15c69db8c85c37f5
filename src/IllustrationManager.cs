/*
 * Fills the illustration book: three grids of 15 cells, one per block of five PetInfo entries (0
 * to 4, 5 to 9, 10 to 14), each entry listed once for every stage from 1 to 3.
 */
using UnityEngine;

public class IllustrationManager : MonoBehaviour {
	public static IllustrationManager Share;
	
	public UIScrollView mScroll;
	public UIGrid hiraGrid;
	public UIGrid KataGrid;
	public UIGrid vocabGrid;

#region Open Close Assign
	public void mAwake(){
		Share = this;
	}
	
	public  void OpenPanel(){
		gameObject.SetActive(true);
		AssignStart();
	}
	
	public void ClosePanel(){
		gameObject.SetActive(false);
	}
	
	private void AssignStart(){
		int cellIndex = 0;
		for(int a=0; a <3; a++){
			// Cells run stage by stage, so cell 7 is stage 2 with PetInfo[2].
			for(int i=0; i < 5;i++){
				hiraGrid.transform.GetChild(cellIndex).GetComponent<EachIllustrator>().AssignStart(GameDataTable.Share.PetInfo[i].IPET_ID, a+1);
				cellIndex++;
			}
		}
		
		cellIndex = 0;
		for(int b=0; b <3; b++){
			for(int i=5; i < 10;i++){
				KataGrid.transform.GetChild(cellIndex).GetComponent<EachIllustrator>().AssignStart(GameDataTable.Share.PetInfo[i].IPET_ID, b+1);
				cellIndex++;
			}
		}
		
		cellIndex = 0;
		for(int c=0; c <3; c++){
			for(int i=10; i < 15;i++){
				vocabGrid.transform.GetChild(cellIndex).GetComponent<EachIllustrator>().AssignStart(GameDataTable.Share.PetInfo[i].IPET_ID, c+1);
				cellIndex++;
			}
		}
			
		mScroll.ResetPosition();
	}
#endregion
}
