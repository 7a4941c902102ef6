/*
 * Holds one olarena challenge opponent. The constructor copies rank, id, the monster flag and
 * combat power from the message.
 */
using NetSocket.Request;
using LuaInterface;
using UnityEngine;

public class ChallengeData
{
    public string name;
    public int sex;
    public int carr;
    public int clothing;
    public int weapon;
    public uint rank;
    public uint id;
    public bool ismon;
    /// <summary>
    /// The constructor always overwrites this default. The name, sex, carr, clothing and weapon
    /// fields are left unset.
    /// </summary>
    public int combpt = -9999999;

    public ChallengeData(msg_olarena_challenge data)
    {
        rank = data.rank;
        id = data.id;
        ismon = (bool)data.ismon;
        combpt = data.combpt;

    }

}
