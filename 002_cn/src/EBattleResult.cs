/// <summary>
/// Values of DropMgr.battleResult that the client sets itself. The server sends 0-4
/// (FightingInformationWnd: 0-2 victory, 3-4 defeat); REPEATED marks the result of a repeated
/// toggle rush (10191) and is kept apart from those.
/// </summary>
public enum EBattleResult
{
    REPEATED = 5
}
