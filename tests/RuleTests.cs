/*
 * Checks pet question generation and pet status rules with no scene loaded. Before each test, the
 * constructor resets the engine and wakes a fresh VELNOLOR_DataSaving by calling mAwake directly,
 * and Dispose resets again afterwards. Ask builds a pet and splits its question from its answers.
 * AssertFourDistinctWith then checks the answers against a pool drawn from GameDataTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that feeding and the pet's status rest on, without a scene.
public class RuleTests : IDisposable
{
	public RuleTests()
	{
		Engine.Reset();
		new GameObject("Saving").AddComponent<VELNOLOR_DataSaving>().mAwake();
	}

	public void Dispose() { Engine.Reset(); }

	/// <summary>
	/// Builds a pet of the given type and stage and splits the result at ~ into question and answer
	/// text. It checks every answer starts with status 0, then returns the question with the answer
	/// strings.
	/// </summary>
	static (string question, string[] answers) Ask(int petType, int lifeStage)
	{
		Data_Pet pet = new Data_Pet { PET_TypeID = petType, PET_LifeStage = lifeStage };
		string[] qa = Question.QuestionAndAnswer(pet, GameDataTable.Share.GetPetInfo(petType)).Split('~');
		Data_Ans[] answers = Question.ConvertStringToAnswer(qa[1]);
		Assert.All(answers, a => Assert.Equal(0, a.Status));
		return (qa[0], answers.Select(a => a.Answer).ToArray());
	}

	/// <summary>
	/// Requires TotalPetChoice distinct answers, one of them the question and all drawn from the
	/// pool.
	/// </summary>
	static void AssertFourDistinctWith(string question, string[] answers, IEnumerable<string> pool)
	{
		Assert.Equal(GameDataTable.TotalPetChoice, answers.Distinct().Count());
		Assert.Contains(question, answers);
		Assert.All(answers, a => Assert.Contains(a, pool));
	}

	[Fact]
	public void KanaPetAsksItsColumnAndWidensTheAnswersAsItGrows()
	{
		List<dWord> words = GameDataTable.Share.WordData.ToList();
		// Choices vary between calls, so each case is sampled twenty times.
		for (int i = 0; i < 20; i++)
		{
			// Pet 102 at stage 0 draws from hiragana of column i. Pet 202 at stage 1 widens to
			// column i or the asked kana's row, in katakana. Pet 103 at stage 2 draws from all
			// hiragana.
			var baby = Ask(102, 0);
			AssertFourDistinctWith(baby.question, baby.answers, words.Where(w => w.Column == "i").Select(w => w.JAP_H));
			var child = Ask(202, 1);
			dWord asked = Word.GetWord(child.question);
			AssertFourDistinctWith(child.question, child.answers, words.Where(w => w.Column == "i" || w.Row == asked.Row).Select(w => w.JAP_K));
			var adult = Ask(103, 2);
			AssertFourDistinctWith(adult.question, adult.answers, words.Select(w => w.JAP_H));
		}
	}

	[Fact]
	public void WordPetAsksItsCategoryAndWidensTheAnswersAsItGrows()
	{
		List<dVocab> vocab = GameDataTable.Share.VocabData.ToList();
		for (int i = 0; i < 20; i++)
		{
			// Pet 303 draws from type 31 category 1 at stage 0, from all of type 31 at stage 1 and
			// from all vocab at stage 2.
			var baby = Ask(303, 0);
			AssertFourDistinctWith(baby.question, baby.answers, vocab.Where(v => v.TypeNum == 31 && v.Category == 1).Select(v => v.JAP));
			var child = Ask(303, 1);
			AssertFourDistinctWith(child.question, child.answers, vocab.Where(v => v.TypeNum == 31).Select(v => v.JAP));
			var adult = Ask(303, 2);
			AssertFourDistinctWith(adult.question, adult.answers, vocab.Select(v => v.JAP));
		}
	}

	[Fact]
	public void AskedQuestionsAreNotAskedAgainUntilTheColumnIsDone()
	{
		// With nine of the ten column-head kana already recorded, the only one left, わ, must be
		// asked.
		Data_Pet pet = new Data_Pet { PET_TypeID = 101, PET_QuestionRecord = new[] { "あ", "か", "さ", "た", "な", "は", "ま", "や", "ら" } };
		string question = Question.QuestionAndAnswer(pet, GameDataTable.Share.GetPetInfo(101)).Split('~')[0];
		Assert.Equal("わ", question);
	}

	[Fact]
	public void PetStatusFollowsFeedingAndEnergy()
	{
		DateTime now = DateTime.Now;
		// Builds a pet fed the given hours ago, with energy lasting the given hours from now.
		Data_Pet Pet(double fedHoursAgo, double energyHours, bool angry = false)
		{
			return new Data_Pet { PET_LastFeedTime = now.AddHours(-fedHoursAgo), PET_NoEnergy = now.AddHours(energyHours), PET_isAngrying = angry };
		}
		// The cases trace the order of the status rules. Angry comes first, and a default pet or
		// one fed HungryHour ago is Hungry. Recently fed pets then go by energy left: 14 hours
		// Sleepy, 13 Satisfied, 9 Happy. A pet fed 2.5 hours ago with 5 hours left is Normal, and
		// one fed 3 hours ago with 1 hour left is Sad.
		Assert.Equal(PetStatus.Angry, PetStatusManager.thePetStatus(Pet(10, 0, true)));
		Assert.Equal(PetStatus.Hungry, PetStatusManager.thePetStatus(new Data_Pet()));
		Assert.Equal(PetStatus.Hungry, PetStatusManager.thePetStatus(Pet(GameDataTable.HungryHour, 14)));
		Assert.Equal(PetStatus.Sleepy, PetStatusManager.thePetStatus(Pet(1, 14)));
		Assert.Equal(PetStatus.Satisfied, PetStatusManager.thePetStatus(Pet(0.1, 13)));
		Assert.Equal(PetStatus.Happy, PetStatusManager.thePetStatus(Pet(0.1, 9)));
		Assert.Equal(PetStatus.Normal, PetStatusManager.thePetStatus(Pet(2.5, 5)));
		Assert.Equal(PetStatus.Sad, PetStatusManager.thePetStatus(Pet(3, 1)));
	}
}
