/*
 * Shows queued pop-up items one at a time from a coroutine that ticks every 0.15 s, then closes
 * the window once items stop coming.
 */
using UnityEngine;
using System.Collections;

public class GetUpShowEvent: BaseEvent
{
	private GetUpShowWnd guswnd;
    private int timer;

	public GetUpShowEvent()
	{
	}

    public override void Show()
    {
		base.Show();
		guswnd=(GetUpShowWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_GetUpShow);
		StartCoroutine(AddItem());
	}
	IEnumerator AddItem()
	{
        yield return new WaitForSeconds(0.1f);
		while(true)
		{
			// Items are added on every other tick, 0.3 s apart; with none left the timer climbs to
			// 6 and the window closes.
			if(timer == 0 || timer > 1)
			{
				if(guswnd.GetItemsCount () > 0)
				{
                    timer = 0;
					guswnd.AddAndUpShowItem ();
				}
			}
			if(timer >= 6)
			{
				CloseWnd ();
				break;
			}
            timer++;
			
			yield return new WaitForSeconds (0.15f);
		}
	}

	void CloseWnd()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_GetUpShow);
	}

	void EndUpShow(GameObject _item)
	{
		NGUITools.Destroy (_item);
	}
}
