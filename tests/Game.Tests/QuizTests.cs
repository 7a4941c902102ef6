using NetSocket.Request;
using Xunit;

[Collection("play")]
public class QuizTests
{
	// Opening the quiz asks for its state; an answer button sends the question and the button's
	// answer; the server's mark shows in the results (a wrong one as wrong) with the next question.
	[Fact]
	public void AWrongAnswerIsMarkedWrong()
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		PlayerManager.characterInfo.level_ = 12;
		Pad_QA qa = GUIManager.QAPanel;
		qa.ShowPad(true);
		Assert.IsType<c2s_answer_game>(PlayScene.Sent().FindLast(r => r is c2s_answer_game));
		// The init request has no answer from the stand-in yet: the screen is shown as its answer
		// would show it (no answers so far).
		qa.UpdateAnswer();
		qa.ShowQuestion();
		// The questions are "n + n = ?" with id n, drawn at random.
		uint qid = uint.Parse(qa.title.text.Substring(0, 1));
		PlayScene.Click(qa.child1.transform.Find("btn_answer2").gameObject);
		c2s_answer sent = Assert.IsType<c2s_answer>(PlayScene.Sent().FindLast(r => r is c2s_answer));
		Assert.Equal(qid, sent.qid);
		Assert.Equal(2u, sent.answer);

		PlayScene.Receive(new s2c_answer_res { type = 1, ans = new msg_answer_list { flag = 0, exp = 0 } });
		Assert.Equal("[ff3838]-오답", qa.resultParent.transform.Find("0").GetComponent<template_question>().type.text);
		Assert.Equal("2번문제", qa.num.text);
		qa.ShowPad(false);
	}
}
