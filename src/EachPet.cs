/*
 * Drives the home screen's single pet view. AssignStart loads a Data_Pet and its Info_Pet.
 * ClickPet either shows the pet's mood while it is still fed or, once the pet is hungry, opens a
 * question with answer buttons. ReceiveClickAnswer and ReceiveClickAnswer_Angry take the player's
 * pick and route through the UpdatePet_by methods, which change the pet's timers, counters and
 * life stage and save it through PlayerInfo. Hunger is measured from PET_LastFeedTime plus
 * GameDataTable.HungryHour, and the energy deadline PET_NoEnergy is mirrored in EnergyBar, so the
 * two are moved together.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EachPet : MonoBehaviour {
	/// <summary>
	/// Set in Awake and read by other screens, such as the shop, to reach the pet view.
	/// </summary>
	public static EachPet Share;
	
	private Data_Pet mPet;
	private Info_Pet mPetDetails;
	
	public UILabel mTempLifeStgLb;
	public UITexture mPetTxt;
	public UILabel mPetNameLb;
	public EnergyBar mEnergyBar;
	public UILabel nextHungryTimeLb;
	
	public GameObject QuestionObj;
	private LifeStagePosition questionObjPos;
	public GameObject AnsObj;
	private LifeStagePosition ansObjPos;
	
	public UILabel mQuestionLb;
	public Transform AnsTrans;
	/// <summary>
	/// Holds one entry per child of AnsTrans, filled in Awake; its length sets how many answers are
	/// assigned.
	/// </summary>
	private EachAnsBtn[] eachAns;
	
	/// <summary>
	/// Answers of the open question, parsed from the pet's saved answer string. ReceiveClickAnswer
	/// marks the picked one and serialises the whole array back into PET_lastAns.
	/// </summary>
	public Data_Ans[] allAnsData;
	
	private bool isVocab;
	private dWord tempWord;
	private dVocab tempVocab;
	
	string pathBegin = "Sounds/pronounce/";
	string wordPath = "word/";
	
#region awake and assign
	void Awake(){
		Share = this;
		
		questionObjPos = QuestionObj.GetComponent<LifeStagePosition>();
		ansObjPos = AnsObj.GetComponent<LifeStagePosition>();
	
		// Both panels stay hidden until ClickPet opens them.
		QuestionObj.SetActive(false);
		AnsObj.SetActive(false);
		
		// Every child of AnsTrans needs an EachAnsBtn, since GetComponent gives null for a child
		// without one.
		eachAns = new EachAnsBtn[AnsTrans.childCount];
		for(int i = 0; i < eachAns.Length; i++){
			eachAns[i] = AnsTrans.GetChild(i).GetComponent<EachAnsBtn>();
		}
	}
	
	public void AssignStart(Data_Pet _pet){
		mPet = _pet;
		mPetDetails = GameDataTable.Share.GetPetInfo(mPet.PET_TypeID);
			
		mTempLifeStgLb.text = mPet.PET_LifeStage + ":" + mPet.PET_CorrectAnsCount;
		mPetTxt.mainTexture = VELNOLOR_Cache.Share.GetPetTexture(mPet);
		mPetNameLb.text = mPet.PET_Name;
		
		// Gives the bar its own copy of the no-energy deadline; later changes reach the bar only
		// through UpdateBar.
		mEnergyBar.SetUpBar(mPet.PET_NoEnergy);
		
		// The stage is passed as stage + 1, so stage 0 asks for position 1.
		QuestionObj.transform.localPosition = questionObjPos.GetLocalPosition(mPet.PET_LifeStage+1);
		AnsObj.transform.localPosition = ansObjPos.GetLocalPosition(mPet.PET_LifeStage+1);
	}
	
	public void HideQuesAnsStatus(){
		QuestionObj.SetActive(false);
		AnsObj.SetActive(false);
		
		PetStatusManager.Share.ForceCloseStatus();
	}
#endregion
	
	private void GenerateQuestion(){			// Only for ask something
		// The generated string holds the question before '~' and the serialised answers after it.
		// The answers part is both parsed here and saved as PET_lastAns.
		string[] QandAAnswers = Question.QuestionAndAnswer(mPet, mPetDetails).Split('~');
		allAnsData = Question.ConvertStringToAnswer(QandAAnswers[1]);
		
		// Saving comes first because AssignCurrentQuestion reads PET_lastQuestion and PET_lastAns
		// back from the pet.
		UpdatePet_byAsk(QandAAnswers[0], QandAAnswers[1]);
		
		AssignCurrentQuestion();
	}
	
	private void AssignCurrentQuestion(){			// Only for assign again if not correctanswer
		// Pet type IDs up to 300 ask a word and show its ENG text; higher IDs ask a vocab and show
		// its Meaning_CHI. isVocab tells the buttons which kind they show.
		if(mPet.PET_TypeID <= 300){	// Q is word
			tempWord = Word.GetWord(mPet.PET_lastQuestion);
			mQuestionLb.text = tempWord.ENG;
			isVocab = false;
		}else{		// Q is vocab
			tempVocab = Vocab.GetVocab(mPet.PET_lastQuestion);
			mQuestionLb.text = tempVocab.Meaning_CHI;
			isVocab = true;
		}
		AudioManager.share.playSoundOneShot("Sounds/btn_click2");
		
		// Re-parsing the saved string restores the answers already marked as clicked when an old
		// question is shown again.
		allAnsData = Question.ConvertStringToAnswer(mPet.PET_lastAns);
		
		for(int i=0; i <eachAns.Length;i++){
			eachAns[i].AssignStart(i, isVocab);
		}
	}
	
	private void AssignAngry(){
		mQuestionLb.text = Word.GetWord("ん").ENG;
		for(int i=0; i< eachAns.Length;i++){
			eachAns[i].AssignAngry(i);
		}
		AudioManager.share.playSoundOneShot(pathBegin+wordPath+"n");
	}
	
#region Click Func
	public void ClickPet(){
		// The pet is not hungry yet, so each click here moves all of its timers 15 seconds earlier
		// before showing its mood.
		if(System.DateTime.Now < mPet.PET_LastFeedTime.AddHours(GameDataTable.HungryHour)){	// show pet _feeling
			UpdatePet_byClickReduceTime();
			
			PetStatusManager.Share.ShowStatus(mPet);
			Debug.Log("Show Pet Feeling Status");
						
			if(mPet.PET_TypeID > 300){
				AudioManager.share.playSoundOneShot("Sounds/btn_click2");
			}else{
				AudioManager.share.playSoundOneShot(pathBegin + wordPath + BGMManager.Share.IDToEng(mPet.PET_TypeID));
			}
			
		}else{																				// new question or old question
			
			// While the answer panel is open, a click closes it and shows the mood instead.
			if(AnsObj.activeSelf){			// close question
				PetStatusManager.Share.ShowStatus(mPet);
				QuestionObj.SetActive(false);
				AnsObj.SetActive(false);
							
				if(mPet.PET_TypeID > 300){
					AudioManager.share.playSoundOneShot("Sounds/btn_click2");
				}else{
					AudioManager.share.playSoundOneShot(pathBegin + wordPath + BGMManager.Share.IDToEng(mPet.PET_TypeID));
				}
				
			}else{
				if(mPet.PET_isAngrying){
					Debug.Log("Angry Question");
					AssignAngry();
				}else if(mPet.PET_AskQuestionTime < mPet.PET_LastFeedTime.AddHours(GameDataTable.HungryHour)){
					Debug.Log("Generate New Question");
					GenerateQuestion();
				}else{
					Debug.Log("Show Old Question");
					AssignCurrentQuestion();
				}
				
				PetStatusManager.Share.ForceCloseStatus();
				
				QuestionObj.SetActive(true);
				AnsObj.SetActive(true);
			}
		}
		
		// The remaining-time label and the texture are refreshed on every click, because the
		// timers or the mood may have changed.
		nextHungryTimeLb.text = TimeConverter.NextHungryTimeRemainStr(mPet.PET_LastFeedTime.AddHours(GameDataTable.HungryHour));
		mPetTxt.mainTexture = VELNOLOR_Cache.Share.GetPetTexture(mPet);
	}
	
	public void ForceClosePetQuestionOrStatus(){
		PetStatusManager.Share.ShowStatus(mPet);
		
		QuestionObj.SetActive(false);
		AnsObj.SetActive(false);
	}
	
	public bool ReceiveClickAnswer(int _index){
		// Marking the pick before it is serialised below stores it in PET_lastAns, so it stays
		// marked if the question is shown again.
		allAnsData[_index].Status = 1;
		
		bool ifCorrect = false;
		bool forAngry = false;
		if(allAnsData[_index].Answer == mPet.PET_lastQuestion){		// really correct
			ifCorrect = true;
		}else if(VELNOLOR_DataSaving.Share.WrongAnsRecord.Contains(allAnsData[_index].Answer)){	// chance to cheat as correct at this pet, only if the wrong ans exist in record
			int cheatPer = UnityEngine.Random.Range(0,100);
			if(cheatPer >= 25 && cheatPer < 50){
				forAngry = true;
			}
		}
		
		// The pick is recorded and one of that item is taken from the player's stock, whether the
		// answer is right or wrong.
		VELNOLOR_DataSaving.Share.Answer_RightWrongAns(allAnsData[_index].Answer, ifCorrect);
		PlayerInfo.Share.UpdateItem(allAnsData[_index].Answer, -1, true);
		
		UpdatePet_byFeed(ifCorrect, Question.ConvertAnswerToString(allAnsData), forAngry);
		
		// Only a correct or angry outcome closes the question; a plain wrong pick leaves it open
		// for another try.
		if(ifCorrect || forAngry){
			PetStatusManager.Share.ShowStatus(mPet);
			
			QuestionObj.SetActive(false);
			AnsObj.SetActive(false);
		}
		
		nextHungryTimeLb.text = TimeConverter.NextHungryTimeRemainStr(mPet.PET_LastFeedTime.AddHours(GameDataTable.HungryHour));
		mPetTxt.mainTexture = VELNOLOR_Cache.Share.GetPetTexture(mPet);
		
		return ifCorrect;
	}
	
	/// <summary>
	/// Spends one of the given item, clears the angry flag and shows the post-angry dialog instead
	/// of a normal mood.
	/// </summary>
	public void ReceiveClickAnswer_Angry(string _itemWord){
		PlayerInfo.Share.UpdateItem(_itemWord, -1, true);
		UpdatePet_byFeedAtAngry();
		
		PetStatusManager.Share.ShowStatus(mPet, SpecialStatus.PostAngry);
		
		QuestionObj.SetActive(false);
		AnsObj.SetActive(false);
	}
#endregion
	
	
	/// <summary>
	/// Runs only when the life stage changes, and moves the question and answer panels to the new
	/// stage's positions.
	/// </summary>
	private void GrowUp(){
		mTempLifeStgLb.text = mPet.PET_LifeStage.ToString();
		mPetTxt.mainTexture = VELNOLOR_Cache.Share.GetPetTexture(mPet);
		
		QuestionObj.transform.localPosition = questionObjPos.GetLocalPosition(mPet.PET_LifeStage+1);
		AnsObj.transform.localPosition = ansObjPos.GetLocalPosition(mPet.PET_LifeStage+1);
	}
	
	
	private void UpdatePet_byFeed(bool _isCorrect, string _ans, bool _isAngry = false){
		// Any feed clears anger, unless this pick is the one that caused it.
		mPet.PET_isAngrying = _isAngry;
		
		if(_isCorrect){
			mPet.PET_CorrectAnsCount++;
			mPet.PET_ContinCorrectCount++;
			mPet.PET_LastFeedTime = DateTime.Now;
			// An expired deadline is first raised to now, so the added hours count from the
			// present rather than from a past time.
			if(mPet.PET_NoEnergy < DateTime.Now){
				mPet.PET_NoEnergy = DateTime.Now;
			}
			// The bonus uses the player's streak from before this answer adds to it: a streak of 0
			// gives 1.0, 3 gives 1.5, and 6 or more gives 2.0.
			float feedHourMultiply = 1 + (Mathf.Clamp(PlayerInfo.Share.plyInfo.PLY_ContinCorrectCount,0,6)/6.0f);
			mPet.PET_NoEnergy = mPet.PET_NoEnergy.AddHours(GameDataTable.FeedAddHour * feedHourMultiply);
			
			// Energy never reaches past now plus NoEnergyHour; EnergyBar.UpdateBar applies the
			// same cap to its own copy.
			if(mPet.PET_NoEnergy > DateTime.Now.AddHours(GameDataTable.NoEnergyHour)){
				mPet.PET_NoEnergy = DateTime.Now.AddHours(GameDataTable.NoEnergyHour);
			}
			
			mEnergyBar.UpdateBar(GameDataTable.FeedAddHour * feedHourMultiply); 
			
			int preLifeStage = mPet.PET_LifeStage;
			// The stage is correct answers divided by the pet's IPET_Grow, floored and kept in 0
			// to 3. With IPET_Grow 5, 11 correct answers give stage 2.
			mPet.PET_LifeStage = Mathf.Clamp(Mathf.FloorToInt(mPet.PET_CorrectAnsCount / (float)mPetDetails.IPET_Grow), 0,3);
			
			if(preLifeStage != mPet.PET_LifeStage){
				GrowUp();
			}
			
			PlayerInfo.Share.plyInfo.PLY_ContinCorrectCount++;
			PlayerInfo.Share.plyInfo.PLY_TotalCorrectCount++;
			
			// Experience grows with each '0' in the serialised answers: one '0' gives twice
			// Exp_CorrectFeed, and none gives it once.
			int ansQuestionCount = 1;
			for(int i=0; i < _ans.Length; i++){
				if(_ans[i] == '0')
					ansQuestionCount ++;
			}
			PlayerInfo.Share.UpdateExp(GameDataTable.Exp_CorrectFeed * ansQuestionCount, 0.1f);
		}else{
			PlayerInfo.Share.plyInfo.PLY_ContinCorrectCount = 0;
			mPet.PET_ContinCorrectCount = 0;
			
			PlayerInfo.Share.UpdateExp(GameDataTable.Exp_WrongFeed, 0.1f); 
		}
		
		// Saved for both outcomes, so marked answers survive a wrong pick.
		mPet.PET_lastAns = _ans;
			 
		Debug.Log("Pet - Answered");
		
		PlayerInfo.Share.UpdatePet(mPet);
		
		// Replaces the pending reminder with id 10 by one due HungryHour later; hours times
		// 3,600,000 gives milliseconds.
		LocalNotification.CancelNotification(10);
		LocalNotification.SendNotification(10, GameDataTable.HungryHour*3600000, mPet.PET_Name + "餓了", "快點進入雪國日文之家餵養牠們吧！"
			, new Color32( 255, 68, 68, 255 ), true, true, true, "app_icon");
	}
	
	private void UpdatePet_byAsk(string _question, string _ans){	
		
		var questionRecord = mPet.PET_QuestionRecord;		// for some reason, PET_QuestionRecord cannot assign as a List
		
		List<string> templist;		
		if(questionRecord != null){									// if the question record is not first time, otherwise first time will generate NullException
			templist = new List<string>(questionRecord);		// convert to List<string>
		}else{
			templist = new List<string>();
		}
		
		// Each question is recorded once, however often it is asked.
		if(!templist.Contains(_question)){
			templist.Add(_question);										// add the question player encounter
		}
		mPet.PET_QuestionRecord = templist.ToArray();		// save the record
		
		mPet.PET_AskQuestionTime = DateTime.Now;
		mPet.PET_lastQuestion = _question;
		mPet.PET_lastAns = _ans;
		
		Debug.Log("Pet - Asked");
		
		PlayerInfo.Share.UpdatePet(mPet);
	}
	
	private void UpdatePet_byFeedAtAngry(){
		mPet.PET_isAngrying = false;
		
		PlayerInfo.Share.UpdateExp(GameDataTable.Exp_WrongFeed, 0.1f);
		
		Debug.Log("Pet - After Angry");
		
		PlayerInfo.Share.UpdatePet(mPet);
	}
	
	private void UpdatePet_byClickReduceTime(){
		// All three times move together, so hunger, energy and question age keep their spacing.
		// The bar is moved by the same 15 seconds, expressed in hours.
		mPet.PET_NoEnergy = mPet.PET_NoEnergy.AddSeconds(-15);
		mPet.PET_LastFeedTime = mPet.PET_LastFeedTime.AddSeconds(-15);
		mPet.PET_AskQuestionTime = mPet.PET_AskQuestionTime.AddSeconds(-15);
		
		PlayerInfo.Share.UpdatePet(mPet);
		
		mEnergyBar.UpdateBar(-(15/3600.0));
		
		Debug.Log("Reducing Time: " + mPet.PET_NoEnergy.ToLongTimeString());
	}
}
