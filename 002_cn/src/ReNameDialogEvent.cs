/*
 * Start binds the buttons by name, listens for message 14060 and fills the input with the current
 * name. reMame first makes sure the bag is loaded, requesting it and retrying on NetBagData if
 * needed. It then checks for item 71905, rejects an empty name or the current one, and applies a
 * width rule before sending. The reply stores the name, reconnects chat and closes the dialogs.
 */
using UnityEngine;

/// <summary>
/// 角色改名临时类
/// </summary>
public class ReNameDialogEvent : BaseEvent
{
    UILabel _nameInput;
    GameObject btnRandom;
    bool btnRandomEnable = true; //刷新按钮

    void Start()
    {
        _nameInput = GameTools.GetComponent<UILabel>("ReNameDialog_input_lb", gameObject);
        btnRandom = GameTools.GetGameObject("ReNameDialog_Btn_Random", gameObject);

        GameTools.EventClick("ReNameDialog_Btn_TurnOff", gameObject, "OnCloseBtnClick");
        GameTools.EventClick("ReNameDialog_Btn_Close", gameObject, "OnCloseBtnClick");
        GameTools.EventClick("ReNameDialog_Btn_Random", gameObject, "Randoms");
        GameTools.EventClick("ReNameDialog_Btn_ReName", gameObject, "reMame");
        Messenger.AddListener(14060, onReNameCallBack);   // the rename's reply as HandleReNameEvent broadcasts it
        _nameInput.text = PlayerInfo.GetIns().name;
    }

    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener(14060, onReNameCallBack);
    }

    public void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ReNameDialog);
    }

    /// <summary>
    /// A one-shot handler that removes itself before retrying, so later bag broadcasts do not start
    /// another rename.
    /// </summary>
    private void onLoadBag()
    {
        Messenger.RemoveListener(EventID.NetBagData, onLoadBag);
        reMame();
    }

    private void reMame()
    {
        if (!PackageMgr.GetIns().Loaded)
        {
            Messenger.AddListener(EventID.NetBagData, onLoadBag);
            SessionMgr.Instance().SendGetBagInfoRQ();
            return;
        }

        if (Manager<PackageMgr>.GetIns().GetPropCount(71905) <= 0)
        {
            GameTools.ShowTips(ReflectionData.Reanme_ItemNum);
            return;
        }

        string testStr = _nameInput.text;
        if (string.IsNullOrEmpty(testStr))
        {
            return;
        }

        //相同判定
        if (PlayerInfo.GetIns().name == _nameInput.text)
        {
            GameTools.ShowTips(ReflectionData.Reanme_SameName);
            return;
        }

        // Characters above 127 count as 2 and others as 1; the total must be at most 14 with no
        // space. For example, two Chinese characters plus "abc" make 7 and pass, while eight
        // Chinese characters make 16 and fail.
        int num = 0;
        for (int i = 0; i < _nameInput.text.Length; i++)
        {
            if (_nameInput.text[i] > 127)
            {
                num = num + 2;
            }
            else
            {
                num = num + 1;
            }
        }

        if (num <= 14 && _nameInput.text.IndexOf(" ") == -1)
        {
            SessionMgr.Instance().SendReName(_nameInput.text);
        }
        else
        {
            GameTools.ShowTips(BaseData.GetInst().GetMixData(ReflectionData.Reanme_NameLimit)[GameDataKey.Descri].ToString());
        }
    }

    private void onReNameCallBack()
    {
        // The stored name is read from the input label when the reply arrives.
        PlayerInfo.GetIns().name = _nameInput.text;
        Music.getInit().FadeInBGMusic("Default", 2.5f, 2.5f, true);
        GameTools.ShowTips(ReflectionData.Reanme_SendSuccess);
        ChatReConnected();
    }

    private void ChatReConnected()
    {
        // The server id comes from PlayerPrefs under the key held by LocalData's ChooseSeverId.
        uint _serverId = (uint)PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId);
        SessionMgr.Instance().SendConnectChatServer(PlayerInfo.GetIns().playerId, _serverId, PlayerInfo.GetIns().name, (uint)PlayerInfo.GetIns().viplv);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ReNameDialog);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_LEADERINFO);
    }

    private void Randoms()
    {
        if (btnRandomEnable)
        {
            _nameInput.text = CreateUserNameEvent.GetRandomName();
            iTween.RotateAdd(btnRandom, iTween.Hash("amount", new Vector3(btnRandom.transform.rotation.x, btnRandom.transform.rotation.y, -360), "time", 1f,
                "easetype", "linear", "oncomplete", "onBtnRandomeRotateAddEnd", "oncompletetarget", gameObject));
            // Blocks further rolls until the 1-second rotation calls onBtnRandomeRotateAddEnd.
            btnRandomEnable = false;
        }
    }

    void onBtnRandomeRotateAddEnd()
    {
        btnRandomEnable = true;
    }
}
