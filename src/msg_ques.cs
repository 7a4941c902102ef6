/// <summary>
/// A feedback question. No caller reads a field of it yet.
/// </summary>
public class msg_ques
{
}
