/// <summary>
/// Two game phases; the player shoots only outside Menu.
/// </summary>
public enum GameState {
    Menu,
    InGame
}
