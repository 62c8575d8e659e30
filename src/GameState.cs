/// <summary>
/// The game's phases: navigation, pre-battle, battle and objective event.
/// </summary>
public enum GameState
{
    Navigation,
    PreBattle,
    Battle,
    ObjectiveEvent
}
