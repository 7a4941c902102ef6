/*
 * Runs a two-round quiz pad. Round 1 is a set of 20 questions without a visible timer; round 2 is
 * a timed retry, offered when round 1 reaches a 60% correct rate. Answers and results live in
 * GameDataManager.playerFunData, whose answerdata[1] and answerdata[2] lists decide what is shown.
 * Showing the pad requests init data, OnClickJoin starts a round, OnClickAnswer sends each choice,
 * and UpdateAnswer chooses between the intro view, the question view and the summary view.
 * ShowQuestion draws a level-appropriate question from the A or B pool, UpdateQuestion paints it
 * with the 20 result markers, and Update counts round 2 down and refreshes when it expires.
 */
using System;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

public class Pad_QA : PadBase {
	
	public UILabel	num;
	public UILabel	title;
	public UILabel	answer1;
	public UILabel	answer2;
	public UILabel	answer3;
	public UILabel	answer4;		
	public UILabel	percent;	
	public UILabel  timelabel;	
	public UILabel  desc1;
	public UILabel  desc2;
	public GameObject timeParent;

	public template_question templateq;
	
	public GameObject resultParent;
	public GameObject resultList;
	
	public GameObject child1;
	public GameObject child2;
		
	public GameObject child2_1;
		
	public GameObject child2_2;
	public UILabel child2_2_text;
	public UIButton child2_2_btnclose;
	public UIButton child2_2_btnnext;
	public UIButton child2_2_btnget;
	
	
	public UIGrid grid;
	public UIScrollView scrollView;
	public UIScrollBar  scrollBar;
	
	public GameObject congratulations;
	
	public GameObject ItemParent;
	public GameObject ItemParent2;
	
	
	/// <summary>
	/// Question currently on screen; null means the next ShowQuestion draws a new one.
	/// </summary>
	private Questions currentQuestion;
	private int       step = 0;
	/// <summary>
	/// Result markers taken from resultList, one per question slot; Awake assumes there are at
	/// least 20.
	/// </summary>
	private UISprite[] results;
	/// <summary>
	/// Ids already drawn by this component, so ShowQuestion never offers the same question twice
	/// while the component lives.
	/// </summary>
	private List<int> readyanswer = new List<int>();
	/// <summary>
	/// ShowQuestion draws from the B pool alone when this is a multiple of 4.
	/// </summary>
	private int index = 1;
	private Dictionary<int,int> answerd = new Dictionary<int, int>();
	/// <summary>
	/// Twenty result rows, one per answer slot, created on the first UpdateAnswer.
	/// </summary>
	private List<template_question>         resultLeft;
	
	private void Awake()
	{
		if(answerd.Count == 0)
		{
			
			for(int i = 1;i < 41;i ++  )
			{
				answerd.Add(i,0);
			}
		}
		// The first 20 markers start on the same sprite name that UpdateQuestion uses for
		// unanswered slots.
		results = resultList.GetComponentsInChildren<UISprite>(true);
		for(int i =0 ;i < 20;i ++)
		{
			results[i].spriteName = "答题底圈";
		}
	}
	private void Start()
	{
		// The same reward list fills both item rows, each icon sized 80; no icons are created when
		// the config returns null.
		List<int> items = LoadConfigManager.clientGeneralConfig.GetFuShiExtraAward();
		if(items != null)
		{
			GuiBagItem[] Icos = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent.transform , items.Count , 80);
			GuiBagItem[] Icos1 = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent2.transform , items.Count , 80);
			for(int i = 0 ;i < items.Count;i ++)
			{
				Icos[i].SetValue(items[i]);
				Icos1[i].SetValue(items[i]);
			}
			ItemParent2.GetComponent<UIGrid>().repositionNow = true;
		}

	}
	public void OnClickGetAward()
	{
		// Requests the award for round 2 through playerFunData.
		GameDataManager.playerFunData.get_answer_game_awd(2);
	}
	[ContextMenu("reset")]
	public void reset()
	{
		GameDataManager.playerFunData.reset_answer_game_time();
	}
	public void UpdateAnswer()
	{
		// Nothing is refreshed while the pad is hidden, including the lazy row creation below.
		if(!IsShow())
		{
			return ;
		}
		// Rows are created once, parented under resultParent and hidden until UpdateQuestion fills
		// them.
		if(resultLeft == null)
		{
			resultLeft = new List<template_question>();
			for(int i = 0 ; i < 20;i ++)
			{
				template_question newbie = GameObject.Instantiate(templateq);
				newbie.gameObject.name = i.ToString();
				newbie.gameObject.SetActive(false);
				newbie.transform.parent = resultParent.transform;
				newbie.transform.localPosition = Vector3.one;
				newbie.transform.localScale = Vector3.one;
				resultLeft.Add(newbie);
			}		
	    }
		// A non-empty round 1 means a round is under way or finished, so the intro view gives way
		// to the question area.
		if (GameDataManager.playerFunData.answerdata[1].Count > 0) {
			child1.SetActive(false);
			child2.SetActive(true);
			child2_2_btnget.gameObject.SetActive(false);
			ItemParent2.SetActive(false);
			if(GameDataManager.playerFunData.answerdata[1].Count == 20)
			{
				// A rate below 60% in round 1 ends the quiz, and the summary shows round 1 totals
				// with only a close button; e.g. 11 of 20 correct gives 0.55.
				if (GameDataManager.playerFunData.ProbOfAnswer(1) < 0.6) {
				
						child1.SetActive(false);
						child2.SetActive(true);
						child2_1.SetActive(false);
						child2_2.SetActive(true);
						child2_2_text.text = "축하합니다,모든 퀴즈를 완료하였습니다.\n\n누적 획득 경험치：" + ExpOfAnswer(1) + "\n\n정답율：" + GameDataManager.playerFunData.ProbOfAnswer(1) * 100 +"%";
						child2_2_btnclose.gameObject.SetActive(true);
						child2_2_btnnext.gameObject.SetActive(false);
						congratulations.SetActive(false);
				}
				else
				{
					// Round 1 passed and round 2 not begun, so qaleftTime decides the view.
					if(GameDataManager.playerFunData.answerdata[2].Count == 0)
					{
						child1.SetActive(false);
						child2.SetActive(true);

						desc1.gameObject.SetActive(false);
						desc2.gameObject.SetActive(true);
						if(GameDataManager.playerFunData.qaleftTime <= 0)
						{
							
							child2_1.SetActive(false);
							child2_2.SetActive(true);
							// A negative qaleftTime, set by Update when the countdown ends, shows
							// round 2 totals with close. Exactly zero shows round 1 totals with
							// the next button and congratulations, so the player can start round
							// 2.
							if(GameDataManager.playerFunData.qaleftTime < 0 )
							{
								child2_2_text.text = "축하합니다,모든 퀴즈를 완료하였습니다.\n\n누적 획득 경험치：" + ExpOfAnswer(2) + "\n\n정답율：" + GameDataManager.playerFunData.ProbOfAnswer(2) * 100 +"%";
								child2_2_btnclose.gameObject.SetActive(true);
								child2_2_btnnext.gameObject.SetActive(false);
								congratulations.SetActive(false);
							}
							else
							{
								child2_2_text.text = "축하합니다,모든 퀴즈를 완료하였습니다.\n\n누적 획득 경험치：" + ExpOfAnswer(1) + "\n\n정답율：" + GameDataManager.playerFunData.ProbOfAnswer(1) * 100 +"%";
								child2_2_btnclose.gameObject.SetActive(false);
								child2_2_btnnext.gameObject.SetActive(true);
				
								congratulations.SetActive(true);
							}
							ShowQuestion();
						}
						else
						{
							// Positive time left means round 2 is running, so the question view
							// stays.
							child2_1.SetActive(true);
							child2_2.SetActive(false);
							child1.SetActive(false);
							child2.SetActive(true);
							congratulations.SetActive(false);
							ShowQuestion();
						}
					}
					else
					{
						ItemParent2.SetActive(false);
							// A full round 2 shows the final summary. The get button appears only
							// while award_flag is 0 and the rate is at least 0.6; otherwise close
							// is shown.
							if(GameDataManager.playerFunData.answerdata[2].Count == 20 )
							{
								ItemParent2.SetActive(true);
								child2_1.SetActive(false);
								child2_2.SetActive(true);
								child2_2_text.text = "축하합니다,모든 퀴즈를 완료하였습니다.\n\n누적 획득 경험치：" + ExpOfAnswer(2) + "\n\n정답율：" + GameDataManager.playerFunData.ProbOfAnswer(2) * 100 +"%";
								child2_2_btnnext.gameObject.SetActive(false);
								if(GameDataManager.playerFunData.award_flag == 0)
								{
									if(GameDataManager.playerFunData.ProbOfAnswer(2) >=0.6)
									{
										child2_2_btnget.gameObject.SetActive(true);
										child2_2_btnclose.gameObject.SetActive(false);
									}
									else
									{
										child2_2_btnget.gameObject.SetActive(false);
										child2_2_btnclose.gameObject.SetActive(true);
										
									}
								}
								else
								{
									child2_2_btnget.gameObject.SetActive(false);
										child2_2_btnclose.gameObject.SetActive(true);
									
								}
									
								congratulations.SetActive(false);
							}
							else
							{
								// Round 2 unfinished: while EndTime is still ahead of server time,
								// questions continue. Otherwise the summary shows with the same
								// award rules, and the reward items appear only for a passing
								// rate.
								if(GameDataManager.playerFunData.EndTime - NetSocket.Connection.cur_server_tm > 0 )
								{
									child2_1.SetActive(true);
									child2_2.SetActive(false);
									ShowQuestion();
								}
								else
								{
									child2_1.SetActive(false);
									child2_2.SetActive(true);
									child2_2_text.text = "축하합니다,모든 퀴즈를 완료하였습니다.\n\n누적 획득 경험치：" + ExpOfAnswer(2) + "\n\n정답율：" + GameDataManager.playerFunData.ProbOfAnswer(2) * 100 +"%";
									if(GameDataManager.playerFunData.ProbOfAnswer(2) >= 0.6)
									{
										
										if(GameDataManager.playerFunData.award_flag == 0)
										{
											child2_2_btnget.gameObject.SetActive(true);
											child2_2_btnclose.gameObject.SetActive(false);
											child2_2_btnnext.gameObject.SetActive(false);
										}
										else
										{
											child2_2_btnget.gameObject.SetActive(false);
											child2_2_btnclose.gameObject.SetActive(true);
											child2_2_btnnext.gameObject.SetActive(false);
										}
										ItemParent2.SetActive(true);
									}
									else
									{
										
										child2_2_btnget.gameObject.SetActive(false);
										child2_2_btnclose.gameObject.SetActive(true);
										child2_2_btnnext.gameObject.SetActive(false);
										ItemParent2.SetActive(false);
										
									}
									congratulations.SetActive(false);
								}
							}
						}
				}
			}
			else
			{
				// Round 1 still in progress (1 to 19 answers) keeps the question view with the
				// first description.
				desc1.gameObject.SetActive(true);
				desc2.gameObject.SetActive(false);
				child2_1.SetActive(true);
				child2_2.SetActive(false);
			}
		}
		else
		{
			// No round 1 answers yet, so the intro view is shown.
			child2_1.SetActive(true);
			child2_2.SetActive(false);
			
			child1.SetActive(true);
			child2.SetActive(false);
			
			
			desc1.gameObject.SetActive(true);
			desc2.gameObject.SetActive(false);
		}
		
		// After a delay, the result list scrolls to the top while few results exist (fewer than 4
		// in round 1, or 1 to 3 in round 2) and to the bottom otherwise. The grid is then
		// repositioned.
		DelayAction(1,delegate(){
		if(GameDataManager.playerFunData.answerdata[1].Count < 4)
		{
			APP.Instance.timer.doOnce(10, delegate() { 
					scrollBar.value = 0;
					scrollView.SetDragAmount(0, 0, false);
				}, true);
		}
		else
		{
		if(GameDataManager.playerFunData.answerdata[2].Count > 0 && GameDataManager.playerFunData.answerdata[2].Count < 4)
		{
			APP.Instance.timer.doOnce(10, delegate() { 
					scrollBar.value = 0;
					scrollView.SetDragAmount(0, 0, false);
				}, true);		
		}
		else
		{
			APP.Instance.timer.doOnce(10, delegate() { 
					scrollBar.value = 1;
					scrollView.SetDragAmount(1, 1, false);
				}, true);	
		}
		}
		grid.repositionNow = true;
			});
	}
	
	public void OnClickNext()
	{
		// Only a completed round 1 offers the retry. Confirming calls OnClickJoin; cancelling
		// restores the intro view and closes the pad.
		if(GameDataManager.playerFunData.answerdata[1].Count == 20)
		{
		UIToolTipManager.Instance.ShowDialogTip("복습20문제，180초의 도전시간，계속하시겠습니까？",delegate(){
				OnClickJoin();
		},delegate(){
					child1.SetActive(true);
					child2.SetActive(false);
					ShowPad(false);
		},false, "확인","취소");
		
		}
	}
	/// <summary>
	/// Sums the exp of every answer in the given round's list, e.g. 20 answers worth 15 each give
	/// 300.
	/// </summary>
	private uint ExpOfAnswer(int type)
	{
		uint exp = 0;
		List<msg_answer_list> items = GameDataManager.playerFunData.answerdata[type];
		for(int i = 0; i < items.Count; i++) {
				exp += (uint)items[i].exp;
			}
		return exp;
	}
	public override void ShowPad (bool isShow)
	{
		base.ShowPad (isShow);
		if(isShow)
        {
            // Each showing asks playerFunData to initialise round 1 data.
            GameDataManager.playerFunData.get_answer_game_init(1);
        }
	}
	private void Update()
	{
		// Counts down only while the pad is shown and qaleftTime is positive.
		if(IsShow() && GameDataManager.playerFunData.qaleftTime > 0)
		{
			// time is cast to uint before the division by 1000, so 65000 remaining is passed to
			// get_time as 65.
			long time = GameDataManager.playerFunData.EndTime - NetSocket.Connection.cur_server_tm;
			if(time > 0)
				timelabel.text = UIUtility.get_time((uint) time / 1000, true);
			else
			{
				// Setting qaleftTime to -1 stops the countdown, since the check above needs a
				// positive value; the mission track and both views are then refreshed.
				GameDataManager.playerFunData.qaleftTime = -1;
				PlayerManager.Instance.mission.RefreshMisTrack("");
				UpdateAnswer();
                ShowQuestion();
			}
		}
	}
	
	public void ShowQuestion()
	{
		if(!IsShow())
			return ;

		// A question is drawn only when none is pending, so repeated calls keep the same one until
		// an answer clears it.
		if(currentQuestion == null)
		{
		
			uint level;
			
				level = PlayerManager.characterInfo.level;
				
			List<Questions> qus = new List<Questions>();
			Questions[] qss;
			
			// Multiples of 4 use the B pool; otherwise Random.Range(0, 1000) < 500 picks A or B
			// with even odds.
			if(index % 4 == 0)
			{
				qss = SystemManager.database.questioinsBs;
			}
			else
			{
				if(UnityEngine.Random.Range(0,1000) < 500)
					qss = SystemManager.database.questioinsAs;
				else
					qss = SystemManager.database.questioinsBs;
			}
			
			
			if(qss != null)
			{
				for(int i = 0; i < qss.Length; i ++)
				{
					Questions tmp = qss[i];
					// Candidates must fit the level (min <= level <= max) and must not have been
					// drawn before; e.g. level 30 accepts a question ranged 25 to 35.
					if(tmp.min <= level && level <= tmp.max && !readyanswer.Contains(tmp.id))
					{
						qus.Add(tmp);
					}
				}
				
				// Integer Random.Range excludes its upper bound, so the index runs from 0 to Count
				// - 1.
				int result = UnityEngine.Random.Range(0,qus.Count);
				
				currentQuestion = qus[result];
				readyanswer.Add(currentQuestion.id);
			}
		}
		UpdateQuestion();
	}
	
	
	
	public void OnClickAnswer()
	{
		// The choice number comes from the pressed button's name, e.g. btn_answer3 yields 3.
		string answer = UIButton.current.name.Replace("btn_answer","");
		
		if(!answer.IsNullOrEmpty())
		{
			if(currentQuestion != null)
			{
				// Answers go to round 1 until it holds 20, then to round 2.
				if(GameDataManager.playerFunData.answerdata[1].Count < 20)
				{
					GameDataManager.playerFunData.test_answer_game((uint)currentQuestion.id,answer.ToUint(),1);
				}
				else
				{
					GameDataManager.playerFunData.test_answer_game((uint)currentQuestion.id,answer.ToUint(),2);
				}
				
				// Clearing the question lets the next ShowQuestion draw a new one.
				currentQuestion = null;
			}
			else
			{
				ShowQuestion();
			}
		}
		
	}
	
	#region [UI DATA]
	public void UpdateIcon()
	{
	}
	public void UpdateQuestion()
	{
		if(!IsShow())
			return ;
		
		float aload = 0;
 		List<msg_answer_list> qali = null;
		int i_ = 0;
		// Round 1 is shown while it has at most 20 answers, qaleftTime is 0 and round 2 is empty.
		// Any other state shows round 2 with the timer visible.
		if(GameDataManager.playerFunData.answerdata[1].Count <= 20 && GameDataManager.playerFunData.qaleftTime == 0 && GameDataManager.playerFunData.answerdata[2].Count == 0)
		{
			// The header numbers the next question, e.g. 5 answered gives 6.
			num.text = (GameDataManager.playerFunData.answerdata[1].Count+1) +"번문제";
			qali = GameDataManager.playerFunData.answerdata[1];
			timeParent.SetActive(false);
			i_ = 1;
		}
		else
		{
			num.text = (GameDataManager.playerFunData.answerdata[2].Count+1) + "번문제";
			qali = GameDataManager.playerFunData.answerdata[2];
			timeParent.SetActive(true);
			i_ = 2;
		}
		
		{

			// Each of the 20 slots shows its answer row and marker, or is reset and hidden when
			// unanswered; aload counts answers whose flag is 1.
			for(int i = 0 ; i < 20; i ++)
			{
				if(i < qali.Count)
				{
					msg_answer_list item = qali[i];
					resultLeft[i].gameObject.SetActive(true);
					resultLeft[i].num.text = (i+1) + "번문제";
					resultLeft[i].type.text = "[ff3838]-오답";
					resultLeft[i].expText.text = "[e9c793]-획득경험치：[-][5bff2f]" + item.exp;
					if(item.flag == 1)
					{
						results[i].spriteName = "答对了";
						resultLeft[i].expText.text = "[e9c793]-획득경험치：[-][5bff2f]" + item.exp;
						resultLeft[i].type.text = "[5bff2f]-정담";
						aload ++;
					}
					else
						results[i].spriteName = "答错了";
				}
				else
				{
					results[i].spriteName = "答题底圈";
					resultLeft[i].gameObject.SetActive(false);
				}
			}
			
		}	
		
		// The question text and rate are only written while a question is drawn.
		if(currentQuestion != null)
		{
			grid.repositionNow = true;
			// The rate is over all 20 slots, not only answered ones, e.g. 12 correct shows 60%.
			percent.text = "정답율：[fff004]" + (float)aload / (float)20 * 100 + "%";
			
			title.text = currentQuestion.title;
			answer1.text = currentQuestion.a1;
			answer2.text = currentQuestion.a2;
			answer3.text = currentQuestion.a3;
			answer4.text = currentQuestion.a4;
		}

	}
	
	#endregion
	
	public void OnClickClose()
	{
		// Asks for the round 2 award before hiding the pad, unlike OnClickClose2, which only hides
		// it.
		GameDataManager.playerFunData.get_answer_game_awd(2);
		ShowPad(false);
		
		
		
	}
	public void OnClickClose2()
	{
		
		ShowPad(false);
		
		
		
	}
	
	public void ShowAwardItems()
	{
		
	}
	
	public void OnClickJoin()
	{
		
		// Any round 1 answers mean round 2 is started; otherwise round 1.
		if(GameDataManager.playerFunData.answerdata[1].Count > 0)
		{
			GameDataManager.playerFunData.start_answer_game(2);
		}
		else
		{
			GameDataManager.playerFunData.start_answer_game(1);
		}
		child1.SetActive(false);
		child2.SetActive(true);
		
		ShowQuestion();
	}
}
