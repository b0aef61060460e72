/// <summary>
/// Tip ids Main handles itself: server error codes (ids in the Prompt table, compared in
/// Main.OnError) and the quit-dialog text. EXIT_GAME is the id SettingEvent uses for the same
/// dialog; the error codes have no literal anywhere in the code and were picked in the unused
/// range 201901-201999.
/// </summary>
public static class DisplayId
{
    public const int EXIT_GAME = 201364;                                   // quit-game dialog text
    public const int DIRTY_WORD_ERROR = 201909;                            // chosen
    public const int NOT_ENOUGH_INVENTORY = 201910;                        // chosen: bag full, dialog offers selling equipment
    public const int CANNOT_BUY_SALE_PROPS = 201911;                       // chosen: dialog offers the skill screen
    public const int AUTO_ASSIGN_DICTIONARY_FULL_NOT_ENOUGH = 201912;      // chosen
    public const int AUTO_ASSIGN_DICTIONARY_FULL_NOT_ENOUGH_DUST = 201913; // chosen
    public const int CREATE_ID_ERROR = 201914;                             // chosen: reopens the platform login
}
