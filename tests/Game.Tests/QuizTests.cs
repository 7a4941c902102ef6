using NetSocket.Request;
using UnityEngine;
using Xunit;

[FreshGame]
[Collection("online")]
public class QuizTests
{
	// Opening the quiz asks for its state, whose answer draws the first question; join shows it (before,
	// the join page shows no question, answers nor congratulations); an answer button
	// sends the question and the button's answer; the server's mark shows in the results (a wrong
	// one as wrong) with the next question (the join page's awards gone), and stays in the state of
	// the quiz opened again.
	[Fact]
	public void AWrongAnswerIsMarkedWrong()
	{
		using (Online on = new Online("quiz", 12))
		{
			Pad_QA qa = GUIManager.QAPanel;
			qa.ShowPad(true);
			Assert.True(Online.Pump(() => qa.num.text == "1번문제"));
			Assert.False(qa.title.gameObject.activeInHierarchy || qa.child2_1.activeInHierarchy || qa.congratulations.activeInHierarchy);
			UICamera.Tap(qa.child1.transform.Find("btn_join").gameObject);
			// The questions are "n + n = ?" with id n; the right answer is the first.
			Assert.EndsWith("= ?", qa.title.text);
			UICamera.Tap(qa.child2_1.transform.Find("btn_answer2").gameObject);
			Assert.True(Online.Pump(() => qa.num.text == "2번문제"));
			Assert.True(qa.title.gameObject.activeInHierarchy && !qa.congratulations.activeInHierarchy);
			// The join page's award row goes with its page.
			Assert.False(qa.ItemParent.activeInHierarchy);
			Assert.Equal("[ff3838]-오답", qa.resultParent.transform.Find("0").GetComponent<template_question>().type.text);

			qa.ShowPad(false);
			GameDataManager.playerFunData.set_answers(1, null);
			qa.ShowPad(true);
			Assert.True(Online.Pump(() => GameDataManager.playerFunData.answerdata[1].Count == 1));
			Assert.Equal(0u, GameDataManager.playerFunData.answerdata[1][0].flag);
			qa.ShowPad(false);
		}
	}

	// Twenty right answers offer round 2 (next, confirmed): it starts on the server's clock, its
	// first question shows with the time left, round 1's summary and its next button gone.
	[Fact]
	public void RoundTwoAfterARightRoundOne()
	{
		using (Online on = new Online("quin", 12))
		{
			Pad_QA qa = GUIManager.QAPanel;
			qa.ShowPad(true);
			Assert.True(Online.Pump(() => qa.num.text == "1번문제"));
			UICamera.Tap(qa.child1.transform.Find("btn_join").gameObject);
			for (int i = 1; i <= 20; i++)
			{
				UICamera.Tap(qa.child2_1.transform.Find("btn_answer1").gameObject);
				int n = i;
				Assert.True(Online.Pump(() => GameDataManager.playerFunData.answerdata[1].Count == n));
			}
			Assert.True(qa.child2_2_btnnext.gameObject.activeSelf);
			UICamera.Tap(qa.child2_2_btnnext.gameObject);
			UICamera.Tap(UIToolTipManager.Instance.ToolDialogTip.queding);
			Assert.True(Online.Pump(() => GameDataManager.playerFunData.qaleftTime > 0));
			Assert.True(qa.child2_1.activeSelf);
			Assert.True(qa.timeParent.activeSelf);
			Assert.Equal("1번문제", qa.num.text);
			Assert.False(qa.child2_2_text.gameObject.activeInHierarchy || qa.child2_2_btnnext.gameObject.activeInHierarchy);
			qa.ShowPad(false);
		}
	}
}
