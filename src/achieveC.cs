/*
 * Message data holding two received lists, ach and curr, both initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

#region  下行协议

#region res_email
public class achieveC
{
	public List<msg_ach> ach = new List<msg_ach>();

	public List<msg_curr> curr = new List<msg_curr>();
} 
#endregion
#endregion
