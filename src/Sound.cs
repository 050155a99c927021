/// <summary>
/// Every sound the scripts play. SoundEffect has a clip for some of them; the others only stop
/// the current clip.
/// </summary>
public enum Sound
{
    click,
    click1,
    bamboo,
    circle,
    character,
    greendragon,
    reddragon,
    whitedragon,
    badtile,
    endgame,
    season,
    wind,
    win1,
    win2,
    fail1,
    fail2,
    sleeping,
    refresh,
    openworld,
    button,
    start1,
    start2,
    start3,
    WIN,
    LOSE,
    menu_tap,
    McClickMenu,
    Whoosh,
    RadioButtonSelected
}

/// <summary>
/// The music tracks; each name is its clip in Resources/Audio.
/// </summary>
public enum Music
{
    menumusic,
    gamemusic
}
