/// <summary>
/// Declares click handlers whose bodies are all empty, so any click routed to them has no effect.
/// </summary>
public class LoseEvent : BaseEvent
{
    public void OnDevelopClick()
    {
    }

    public void OnStrengthenClick()
    {
    }

    public void OnUnderstandClick()
    {
    }

    public void OnRecruitClick()
    {
    }

    public void OnCheckBtnClick()
    {
    }

    public void OnCloseBtnClick()
    {
    }

    public void OnReplayBtnClick()
    {
    }
}
