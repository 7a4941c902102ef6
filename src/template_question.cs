/*
 * One quiz result row of three labels; SetData fills them from an index, correctness and
 * experience.
 */
using UnityEngine;

public class template_question : MonoBehaviour {

	public UILabel 				  num;
	public UILabel              type;
	public UILabel 				  expText;
	public void SetData(int index, bool right, int exp)
	{
		num.text = "第" + index + "题";
		if(right)
		{
			this.type.text ="回答正确";
		}
		else
		{
			this.type.text = "回答错误";
		}
		this.expText.text = "获得经验" + exp;
	}
}
