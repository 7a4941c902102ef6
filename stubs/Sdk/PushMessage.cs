// Stands in for the local push-notification plugin (PushMessageFactory/IPushMessage): a scheduled
// notification is recorded as a log line; nothing is shown.
using UnityEngine;

public interface IPushMessage
{
	void NotificationMessageBySeconds(int id, string title, string content, int seconds);
}

public static class PushMessageFactory
{
	public static IPushMessage CreatePushMessage(string platform)
	{
		return new LocalPushMessage();
	}

	class LocalPushMessage : IPushMessage
	{
		public void NotificationMessageBySeconds(int id, string title, string content, int seconds)
		{
			Debug.Log("push " + id + " in " + seconds + "s: " + title + " " + content);
		}
	}
}
