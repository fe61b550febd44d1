//Enums shared by the game's scripts

public enum eGameState
{
    None,
    Menu,
    ThemeSelection,
    Settings,
    LevelSelection,
    GamePlay
}

public enum eDEVICEQUALITY
{
    Low
}

public enum eADS_STATE
{
    Menu,
    LevelSelection
}

public enum eBUTTON_CALL_STATE
{
    ShowLeaderboard,
    ShowAchievement,
    SignIn,
    CoinVideoAds,
    MoreGames,
    Rate,
    GiftBox,
    PromoCode,
    UnlockAllLevels
}

/// <summary>
/// Menu and GamePlay index SoundsHandler._BGSounds, so their order must match that array.
/// </summary>
public enum eBGSoundSource
{
    Menu,
    GamePlay,
    NOSound
}

public enum eEffectSoundSource
{
    Button,
    LevelComplete,
    Dot,
    Reset,
    Hint,
    ExtraHint
}
