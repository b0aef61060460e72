/*
 * iOS DangLe binding: every hook is empty except enter-game, which sends the login request
 * carrying the player's user id.
 */
using System.Text;
using UnityEngine;

public class IOSDangLePlatform : BasePlat
{
	public override void OpenUserLoad()
    {
    }

	public override void OpenPay()
    {
    }

	public override void SendLoginByOtherPlat()
    {
	}
	
	public override void SendRecharge(string index)
	{
    }

    public override void SwitchAccount()
    {
    }

	public override void OpenPlatUserCenter()
	{

	}

	/// <summary>
	/// Same request as the base, but it passes userid directly rather than through ToString.
	/// </summary>
	public override void SendEnterGameByOtherPlat()
    {
        SessionMgr.Instance().SendLoginRQ(long.Parse(PlayerPrefs.GetString("playerId", "0")),
		                                  PlayerInfo.GetIns().userid, 1,
		                                  Main.platformChannel, (uint)PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId));
    }
}
