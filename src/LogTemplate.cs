/*
 * Renders one arena battle log row. It shows a win or loss sprite, a message chosen from the
 * attacker and result flags, and the time passed since the fight. SetValue stores the log before
 * UpData because SetMsg reads the field, not a parameter.
 */
using UnityEngine;
using NetSocket.Request;

public class LogTemplate : MonoBehaviour {
    public UISprite win;
    public UISprite lose;
    public UILabel msg;
    public UILabel time;
	private msg_olarena_logs log;
    // Use this for initialization
    void Start() {
    }
    public void SetValue(msg_olarena_logs log) {
        // A null log leaves the row unchanged.
        if (log == null) {
            return;
        }
		this.log = log;

        UpData(log);
    }

    public void UpData(msg_olarena_logs log) {
        SetWin(log.is_win);
        SetMsg();
        SetTime(log.tm);
    }
    public void SetWin(bool bl) {
		win.gameObject.SetActive (bl);
		lose.gameObject.SetActive(!bl);
    }

    public void SetMsg() {

		string t = string.Empty;
		//我挑战了第%s名%s并获胜,排名上升到了第%s名
		//我挑战了第%s名%s但被打败
		//第%s名%s挑战了我并战败了
		//第%s名%s下挑战了我并且获得了胜利,我的排名下降到了%s
		if (log.is_attack == true && log.is_win == true) 
		{
			string en = SystemManager.database.GetLanguagePark("monName", log.enemy.ToString());
		    t = SystemManager.database.GetLanguagePark("activity_colosseum","player_win_logs");
			// rank_new is shown plus one, so a stored 0 displays as first place.
			t = DebugTrace.Printf(t, en, (log.rank_new+1).ToString());
			
		} 
		else if (log.is_attack == true && log.is_win == false) 
		{
			string en = SystemManager.database.GetLanguagePark("monName", log.enemy.ToString());
			 t = SystemManager.database.GetLanguagePark("activity_colosseum","player_fail_logs");
			t = DebugTrace.Printf(t, en);
		}
		else if(log.is_attack == false && log.is_win == true)
		{
			// Here the player defended and is_win is true. The text key used is
			// challenger_fail_logs.
			string en = SystemManager.database.GetLanguagePark("monName", log.enemy.ToString());
			t = SystemManager.database.GetLanguagePark("activity_colosseum","challenger_fail_logs");
			t = DebugTrace.Printf(t, en);
		}
		else if(log.is_attack == false && log.is_win == false)
		{
			string en = SystemManager.database.GetLanguagePark("monName", log.enemy.ToString());
			 t = SystemManager.database.GetLanguagePark("activity_colosseum","challenger_win_logs");
			t = DebugTrace.Printf(t, en, (log.rank_new+1).ToString());
		}
		msg.text = t;
    }


    public void SetTime(uint time) {
		// The server clock is in milliseconds and the log time in seconds. The difference is in
		// whole seconds.
		long nowTime = NetSocket.Connection.cur_server_tm/1000 ;
		int secTimeOffset = (int)(nowTime - time);
		int minTimeOffset = secTimeOffset/60;
		int hourTimeOffset = minTimeOffset/60;
		int dayTimeOffset = hourTimeOffset/24;
        string t = string.Empty;
		// Example: 7500 seconds gives 125 minutes and 2 hours, so the hour form "2" is shown.
		// Under 60 seconds shows the just-now text.
		if (minTimeOffset < 1){
			t = "방금";
		}
		else if (hourTimeOffset < 1){
			t = minTimeOffset + "분 전";
		}
		else if (hourTimeOffset < 24){
			t = hourTimeOffset + "시간 전";
		}
		else {
			t = dayTimeOffset + "일 전";
		}
       this.time.text = t;
    }


}
